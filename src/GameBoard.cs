/*
 * Holds the eleven columns for the sums 2 to 12 and passes board-wide requests to them. These
 * include checking and placing a die's piece, removing or committing pieces, clearing borders, and
 * querying borders, fills and wins. Columns are looked up by die number, so a die outside 2 to 12
 * gives an error message instead of a piece. Border state lives in each column's rectangle, and
 * GetBorderedColumns turns it into the column-number list that the placement limit and the
 * computer player read.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace StopGame
{
    public class GameBoard
    {
        /// <summary>
        /// Horizontal step between columns: column 2 starts at x 100 and column 12 at 100 + 10 ×
        /// 120 = 1300.
        /// </summary>
        private const int COL_SEP_WIDTH = 120;

        private List<GameColumn> mColumns;

        public GameBoard()
        {
            mColumns = new List<GameColumn>();

            int x = 100;
            int y = 50;
            FontFamily ff = new FontFamily("Consolas");
            // Columns are added in order 2 to 12, all starting at y 50. Each column then shifts
            // its own rows down to centre them.
            for (int iCol = 2; iCol <= 12; iCol++)
            {
                GameColumn col = new GameColumn(iCol, x, y, ff);
                mColumns.Add(col);
                x += COL_SEP_WIDTH;
            }
        }

        public void Draw(Canvas aCanvas)
        {
            foreach (GameColumn col in mColumns)
            {
                col.Draw(aCanvas);
            }
        }

        /// <summary>
        /// colTaken remembers a column newly chosen during this roll. That way a second die on
        /// another column counts it toward the limit of 3 bordered columns, while a second die on
        /// the same column passes as if it were bordered. It is set only while still below 1, and
        /// never for a column this side already borders. With 4 and 7 bordered and colTaken 9, a
        /// die of 10 is refused and a die of 9 passes.
        /// </summary>
        internal bool CheckPiece(int aDie, Player.Side curSide, ref int colTaken, out string aErrmsg)
        {
            aErrmsg = null;
            GameColumn col = GameColumn.GetColumnByDieNumber(aDie, mColumns);
            if (col == null)
            {
                aErrmsg = "Board.CheckPiece: die=" + aDie + " is out of range";
                return false;
            }

            // When the die equals colTaken, -1 matches no column, so only real borders are
            // counted. Otherwise the taken column joins the count.
            int borderCount = GetBorderedColumns(curSide, (colTaken == aDie) ? -1 : colTaken).Count;
            bool answer = col.CheckPiece(curSide, borderCount, out aErrmsg);

            if ((answer == true) && col.IsBordered(curSide) == false && colTaken < 1)
            {
                colTaken = aDie;
            }

            return answer;
        }

        internal bool AddPiece(int aDie, Player.Side curSide, out string aErrmsg, out GamePiece aEl)
        {
            aErrmsg = null;
            aEl = null;
            GameColumn col = GameColumn.GetColumnByDieNumber(aDie, mColumns);
            if (col == null)
            {
                aErrmsg = "Board.AddPiece: die=" + aDie + " is out of range";
                return false;
            }

            // The column places a TEMP piece for this side and shows this side's border on it.
            return col.AddPiece(curSide, out aErrmsg, out aEl);
        }

        public void RemovePieces(Player.Side aSide, GamePiece.State aState, Canvas aCanvas)
        {
            foreach (GameColumn col in mColumns)
            {
                col.RemovePieces(aSide, aState, aCanvas);
            }
        }

        public void SetTempToCommited(Player.Side aSide, Canvas aCanvas)
        {
            foreach (GameColumn col in mColumns)
            {
                col.SetTempToCommited(aSide, aCanvas);
            }
        }

        public void ClearAllBorders()
        {
            foreach (GameColumn col in mColumns)
            {
                col.ClearBorder();
            }
        }

        /// <summary>
        /// True when any column bordered for this side has its temporary and committed pieces
        /// together filling every row.
        /// </summary>
        public bool TempAtTopOfColumn(Player.Side aSide)
        {
            foreach (GameColumn col in mColumns)
            {
                if ((col.IsBordered(aSide) == true) && (col.IsColumnTempFull(aSide) == true))
                {
                    return true;
                }
            }

            return false;
        }

        public bool DoesColumnHaveAtLeastOnePiece(int aDie, Player.Side aSide)
        {
            GameColumn col = GameColumn.GetColumnByDieNumber(aDie, mColumns);
            if (col == null)
            {
                return false;
            }

            return col.GetSideCount(aSide) > 0;
        }

        /// <summary>
        /// aColTaken lists that column even when it is unbordered. Values 0 or -1 add nothing. A
        /// column that is both bordered and taken still appears only once.
        /// </summary>
        public List<int> GetBorderedColumns(Player.Side aSide, int aColTaken)
        {
            List<int> borderColumnList = new List<int>();

            foreach (GameColumn col in mColumns)
            {
                if (col.IsBordered(aSide) || aColTaken == col.DieNumber)
                {
                    borderColumnList.Add(col.DieNumber);
                }
            }

            return borderColumnList;
        }

        /// <summary>
        /// Two or more locked columns make a winner; a single locked column does not.
        /// </summary>
        internal bool IsWinner(Player.Side aSide)
        {
            int lockCount = 0;
            foreach (GameColumn col in mColumns)
            {
                lockCount += col.IsLockedBy(aSide) ? 1 : 0;
            }

            return lockCount >= 2;
        }
    }
}
