/*
 * Models one board column: a stack of rows, each a GameElement with one slot per side, plus a
 * header and a rectangle whose visibility and stroke colour record which side holds the border.
 * The row count depends on the column number, and each side fills its slots from the bottom up.
 * When a side's committed pieces fill the column, the other two sides are cleared and their slots
 * are refilled with pieces owned by that side, which locks the column. Draw adds the header,
 * border and lines to a canvas once, then draws the current pieces.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace StopGame
{
    public class GameColumn
    {
        /// <summary>
        /// Index 0 is the top row and the last index the bottom row, since rows are laid out with y
        /// rising.
        /// </summary>
        private List<GameElement> mRows;
        private TextBlock mColumnHeader;
        private int mHeaderX;
        private int mHeaderY;
        private Rectangle mBorder;
        private int mBorderX;
        private int mBorderY;

        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// Set only by the numbered constructor. With the default constructor it stays 0, so a
        /// lookup for a die from 2 to 12 never finds such a column.
        /// </summary>
        public int DieNumber { get;  }

        private const int ROW_SEP_HEIGHT = 30;
        /// <summary>
        /// Besides capping the centring, this also serves as the border's 15-pixel left offset from
        /// X.
        /// </summary>
        private const int ROW_MAX = 15;

        public GameColumn()
        {
            mRows = new List<GameElement>();
            mHeaderX = 0;
            mHeaderY = 0;
            mColumnHeader = null;
            mBorderX = 0;
            mBorderY = 0;
            mBorder = null;
            X = 0;
            Y = 0;
        }

        public GameColumn(int aColumnNumber, int aX, int aY, FontFamily aFf)
        {
            mRows = new List<GameElement>();
            X = aX;
            Y = aY;
            DieNumber = aColumnNumber;
            mColumnHeader = new TextBlock() { Text = aColumnNumber.ToString(), FontFamily = aFf, FontWeight = FontWeights.Bold, FontSize = 32 };
            mHeaderX = X + 20;
            int rows = GetNumberOfRowsInColumn(aColumnNumber);

            // Three extra row heights leave room for the header above the rows. Column 7's 12 rows
            // give (12 + 3) × 30 = 450.
            int borderHeight = (rows + 3) * ROW_SEP_HEIGHT;
            mBorder = new Rectangle() { Width = 100, Height = borderHeight, Stroke = Brushes.Black };
            mBorderX = X - ROW_MAX;
            // Shorter columns start lower so they sit centred. Column 2 has 2 rows, so it starts
            // (15 - 2) / 2 = 6 rows down, at y 50 + 6 × 30 = 230. Column 7 has 12 rows and starts
            // 1 row down, at y 80.
            int y = GetStartingY((ROW_MAX - rows) / 2, aY);
            // The header sits 60 above the first row, and the border's top edge is 20 above the
            // header.
            mHeaderY = y - 60;
            mBorderY = mHeaderY - 20;
            for (int iRow = 0; iRow < rows; iRow++)
            {
                GameElement element = new GameElement(null, null, null, X, y);
                mRows.Add(element);
                y += ROW_SEP_HEIGHT;
            }
        }

        /// <summary>
        /// Commits this side's temporary pieces. The column is filled for this side only when at
        /// least one piece was committed and some side now occupies every row.
        /// </summary>
        public void SetTempToCommited(Player.Side aSide, Canvas aCanvas)
        {
            bool found = false;
            foreach (GameElement element in mRows)
            {
                GamePiece piece = element.GetPieceBySide(aSide);
                if (piece != null && piece.St == GamePiece.State.TEMP)
                {
                    piece.SetState(GamePiece.State.COMMITED);
                    found = true;
                }
            }

            if (found && IsColumnFull())
            {
                FillWithPieces(aSide, aCanvas);
            }
        }

        /// <summary>
        /// For each of the other two sides, this removes all their pieces from the canvas and puts
        /// a committed piece owned by aSide in every one of their slots, then redraws. For NONE no
        /// side is listed, so only the sound plays.
        /// </summary>
        public void FillWithPieces(Player.Side aSide, Canvas aCanvas)
        {
            List<Player.Side> losingSides = new List<Player.Side>();

            if (aSide == Player.Side.RED)
            {
                losingSides.Add(Player.Side.WHITE);
                losingSides.Add(Player.Side.BLUE);
            }
            else if (aSide == Player.Side.WHITE)
            {
                losingSides.Add(Player.Side.RED);
                losingSides.Add(Player.Side.BLUE);
            }
            else if (aSide == Player.Side.BLUE)
            {
                losingSides.Add(Player.Side.WHITE);
                losingSides.Add(Player.Side.RED);
            }

            Utility.SoundManager.StartSound("register");
            foreach(Player.Side side in losingSides)
            {
                RemovePieces(side, GamePiece.State.ALL, aCanvas);
                FillColumn(side, aSide, aCanvas);
                Draw(aCanvas);
            }
        }

        /// <summary>
        /// A full column counts as locked by a side when that side's slot in the top row holds a
        /// piece it owns. After a fill only the filling side passes, because the other sides' slots
        /// hold its pieces.
        /// </summary>
        internal bool IsLockedBy(Player.Side aSide)
        {
            if (IsColumnFull() == false)
            {
                return false;
            }

            return mRows[0].GetPieceBySide(aSide).Owner == aSide;
        }

        private void FillColumn(Player.Side aLosingSide, Player.Side aSide, Canvas aCanvas)
        {
            string errMsg;
            GamePiece piece;
            foreach (GameElement element in mRows)
            {
                // aLosingSide picks the slot and offset, while aSide is the owner. The refilled
                // slots therefore show the filler's pieces at the other sides' positions.
                if (element.AddPiece(aLosingSide, aSide, GamePiece.State.COMMITED, out errMsg, out piece) == false)
                {
                    MessageBox.Show("FillColumn: got err: " + errMsg);
                    return;
                }
            }
        }

        public void RemovePieces(Player.Side aSide, GamePiece.State aState, Canvas aCanvas)
        {
            foreach (GameElement element in mRows)
            {
                element.RemovePiece(aSide, aState, aCanvas);
            }
        }

        /// <summary>
        /// Stroke is compared by reference with GetSideColor's result. A hidden border never
        /// counts, whatever its colour.
        /// </summary>
        public bool IsBordered(Player.Side aSide)
        {
            return ((mBorder.Visibility == Visibility.Visible) && (mBorder.Stroke == Player.GetSideColor(aSide)));
        }

        public static GameColumn GetColumnByDieNumber(int aDie, List<GameColumn> aColumns)
        {
            return aColumns.Find(x => x.DieNumber == aDie);
        }

        //
        // returns true if OK
        //
        public bool CheckPiece(Player.Side aSide, int aBorderCount, out string aErrmsg)
        {
            aErrmsg = null;
            if (IsColumnFull() == true)
            {
                aErrmsg = "Column is full";
                return false;
            }

            if (IsBordered(aSide) == false && aBorderCount >= 3)
            {
                aErrmsg= "All Borders are already selected";
                return false;
            }

            return true;
        }

        /// <summary>
        /// The side's next piece goes in the lowest empty slot counted from the bottom. With 2
        /// pieces in a 6-row column, the index is 6 - 2 - 1 = 3. A count equal to the row count
        /// would give -1, which CheckPiece's full-column test rules out. The border changes before
        /// the slot is filled.
        /// </summary>
        public bool AddPiece(Player.Side aSide, out string aErrmsg, out GamePiece aEl)
        {
            int count = GetSideCount(aSide);
            int index = (mRows.Count - count -1);
            GameElement element = mRows[index];
            SetBorder(aSide);

            return element.AddPiece(aSide, out aErrmsg, out aEl);
        }

        /// <summary>
        /// NONE clears the border. Any other side shows it in that side's colour, taking it over
        /// from whichever side held it.
        /// </summary>
        private void SetBorder(Player.Side aSide)
        {
            if (aSide == Player.Side.NONE)
            {
                ClearBorder();
                return;
            }

            mBorder.Visibility = Visibility.Visible;
            mBorder.Stroke = Player.GetSideColor(aSide);
            return;
        }

        public void ClearBorder()
        {
            mBorder.Visibility = Visibility.Hidden;
            mBorder.Stroke = Brushes.Black;
        }

        /// <summary>
        /// Full once any single side occupies every row. Pieces of different sides in the same rows
        /// do not add up.
        /// </summary>
        public bool IsColumnFull()
        {
            int redCount = GetSideCount(Player.Side.RED);
            int whiteCount = GetSideCount(Player.Side.WHITE);
            int blueCount = GetSideCount(Player.Side.BLUE);
            return (redCount >= mRows.Count || whiteCount >= mRows.Count || blueCount >= mRows.Count);
        }

        /// <summary>
        /// At least one temporary piece is required, so a column filled by earlier commits alone
        /// does not count. Two committed plus four temporary pieces fill a 6-row column.
        /// </summary>
        public bool IsColumnTempFull(Player.Side aSide)
        {
            int tempCount = GetTempCount(aSide);
            int commitCount = GetCommitedCount(aSide);
            return (tempCount > 0 && (tempCount + commitCount) >= mRows.Count);
        }

        public int GetTempCount(Player.Side aSide)
        {
            int count = 0;

            foreach (GameElement element in mRows)
            {
                GamePiece piece = element.GetPieceBySide(aSide);

                if (piece != null && piece.St == GamePiece.State.TEMP)
                {
                    count++;
                }
            }

            return count;
        }

        public int GetCommitedCount(Player.Side aSide)
        {
            int count = 0;

            foreach (GameElement element in mRows)
            {
                GamePiece piece = element.GetPieceBySide(aSide);

                if (piece != null && piece.St == GamePiece.State.COMMITED)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Counts occupied slots for the side whatever their state or owner, so slots refilled by
        /// FillColumn count too.
        /// </summary>
        public int GetSideCount(Player.Side aSide)
        {
            int count = 0;

            foreach (GameElement element in mRows)
            {
                if (element.HasSide(aSide) == true)
                {
                    count++;
                }
            }

            return count;
        }

        private int GetStartingY(int aCnt, int aY)
        {
            return aY + (aCnt * ROW_SEP_HEIGHT);
        }

        /// <summary>
        /// Rows grow by 2 from column 2 up to 12 rows at column 7, then shrink by 2 down to column
        /// 12. Any other number gets 2 rows.
        /// </summary>
        private int GetNumberOfRowsInColumn(int aColumnNumber)
        {
            switch (aColumnNumber)
            {
                case 2:
                    return 2;

                case 3:
                    return 4;

                case 4:
                    return 6;

                case 5:
                    return 8;

                case 6:
                    return 10;

                case 7:
                    return 12;

                case 8:
                    return 10;

                case 9:
                    return 8;

                case 10:
                    return 6;

                case 11:
                    return 4;

                case 12:
                    return 2;

                default:
                    return 2;
            }
        }

        /// <summary>
        /// The header lookup guards a one-time add of the header and border, so repeated calls do
        /// not add them twice. The border is hidden only on that first add.
        /// </summary>
        public void Draw(Canvas aCanvas)
        {
            if (Utility.Utility.FindObject(aCanvas, mColumnHeader) == null)
            {
                aCanvas.Children.Add(mColumnHeader);
                Canvas.SetLeft(mColumnHeader, mHeaderX);
                Canvas.SetTop(mColumnHeader, mHeaderY);
                mBorder.Visibility = Visibility.Hidden;
                aCanvas.Children.Add(mBorder);
                Canvas.SetLeft(mBorder, mBorderX);
                Canvas.SetTop(mBorder, mBorderY);
            }

            foreach (GameElement element in mRows)
            {
                element.Draw(aCanvas);
            }
        }
    }
}
