/*
 * Represents one row of a column: a black line plus up to three pieces, one slot per side, each
 * drawn above the line at its side's horizontal offset. Slots are filled through AddPiece, cleared
 * through RemovePiece, and read through GetPieceBySide and HasSide. These map RED, WHITE and BLUE
 * to the three properties and treat any other side as empty. Draw adds the line to the canvas once
 * and draws whatever pieces the slots hold.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace StopGame
{
    public class GameElement
    {
        public GamePiece RedPiece { get; set; }
        public GamePiece WhitePiece { get; set; }
        public GamePiece BluePiece { get; set; }

        private Rectangle mLine;
        private int mLineX;
        private int mLineY;

        /// <summary>
        /// The line spans the three slot offsets 0, 25 and 50.
        /// </summary>
        private const int LINE_WIDTH = 70;
        private const int LINE_HEIGHT = 5;

        public GameElement()
        {
            RedPiece = null;
            WhitePiece = null;
            BluePiece = null;
            // Named line0_0 and given no Fill, unlike the positioned line.
            mLine = new Rectangle() { Name = "line" + 0 + "_" + 0, Width = LINE_WIDTH, Height = LINE_HEIGHT };
            mLineX = 0;
            mLineY = 0;
        }

        public GameElement(GamePiece aRedPiece, GamePiece aWhitePiece, GamePiece aBluePiece, int aX, int aY)
        {
            RedPiece = aRedPiece;
            WhitePiece = aWhitePiece;
            BluePiece = aBluePiece;
            // The name carries the position, such as line100_230 for x 100 and y 230.
            mLine = new Rectangle() { Name = "line" + aX + "_" + aY, Width = LINE_WIDTH, Height = LINE_HEIGHT, Fill = Brushes.Black };
            mLineX = aX;
            mLineY = aY;
        }

        /// <summary>
        /// Places a TEMP piece owned by the side in that side's own slot.
        /// </summary>
        public bool AddPiece(Player.Side aSide, out string aErrmsg, out GamePiece aEl)
        {  
            return AddPiece(aSide, aSide, GamePiece.State.TEMP, out aErrmsg, out aEl);
        }

        /// <summary>
        /// aPositionSide chooses the slot and offset, while aSide sets the piece's owner and name;
        /// FillColumn passes a losing side with the filling owner. An occupied slot returns false
        /// and changes nothing.
        /// </summary>
        public bool AddPiece(Player.Side aPositionSide, Player.Side aSide, GamePiece.State aState, out string aErrmsg, out GamePiece aEl)
        {
            aErrmsg = null;

            GamePiece piece = GetPieceBySide(aPositionSide);
            if (piece != null)
            {
                aErrmsg = "Already a piece there for side " + aSide;
                aEl = null;
                return false;
            }

            // RED and any other side keep offset 0, WHITE shifts 25 and BLUE shifts 50. On a line
            // at (100, 230), a BLUE-slot piece sits at (150, 210).
            int xoffset = 0;
            switch (aPositionSide)
            {
                case Player.Side.WHITE:
                    xoffset = 25;
                    break;

                case Player.Side.BLUE:
                    xoffset = 50;
                    break;
            }

            // The piece is created before the slot switch. For a side other than the three, aEl
            // still holds it while false is returned and no slot changes.
            piece = new GamePiece(aSide.ToString() + mLineX + "_" + mLineY, aSide, mLineX + xoffset, mLineY - 20, aState);
            aEl = piece;

            switch (aPositionSide)
            {
                case Player.Side.RED:
                    RedPiece = piece;
                    break;

                case Player.Side.WHITE:
                    WhitePiece = piece;
                    break;

                case Player.Side.BLUE:
                    BluePiece = piece;
                    break;

                default:
                    aErrmsg = "Unowned piece skipped";
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Removes the piece only when its state matches aState, or for any state when aState is
        /// ALL. The slot is cleared before the piece leaves the canvas.
        /// </summary>
        public void RemovePiece(Player.Side aSide, GamePiece.State aState, Canvas aCanvas)
        {
            GamePiece piece = GetPieceBySide(aSide);
            if (piece == null)
            {
                return;
            }

            if (piece.St != aState && aState != GamePiece.State.ALL)
            {
                return;
            }

            SetPieceToValueBySide(aSide, null);
            piece.RemoveFromCanvas(aCanvas);
        }

        /// <summary>
        /// Sides other than the three leave every slot unchanged.
        /// </summary>
        private void SetPieceToValueBySide(Player.Side aSide, GamePiece aValue)
        {
            switch (aSide)
            {
                case Player.Side.RED:
                    RedPiece = aValue;
                    break;

                case Player.Side.WHITE:
                    WhitePiece = aValue;
                    break;

                case Player.Side.BLUE:
                    BluePiece = aValue;
                    break;

                default:
                    break;
            }
        }

        public GamePiece GetPieceBySide(Player.Side aSide)
        {
            switch (aSide)
            {
                case Player.Side.RED:
                    return RedPiece;
                case Player.Side.WHITE:
                    return WhitePiece;
                case Player.Side.BLUE:
                    return BluePiece;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Any empty slot or missing line prints as null.
        /// </summary>
        public override string ToString()
        {
            string redStr = (RedPiece != null) ? RedPiece.ToString() : "null";
            string whiteStr = (WhitePiece != null) ? WhitePiece.ToString() : "null";
            string blueStr = (BluePiece != null) ? BluePiece.ToString() : "null";
            string lineStr = (mLine != null) ? Utility.Utility.WhRectToString(mLine) : "null";

            return "Red=" + redStr + ", White=" + whiteStr + ", Blue=" + blueStr + ", Line=" + lineStr;
        }

        /// <summary>
        /// The line is added and positioned only when FindObject does not find it on the canvas.
        /// Pieces are handed to their own Draw on every call.
        /// </summary>
        public void Draw(Canvas aCanvas)
        {
            if (Utility.Utility.FindObject(aCanvas, mLine) == null)
            {
                aCanvas.Children.Add(mLine);
                Canvas.SetLeft(mLine, mLineX);
                Canvas.SetTop(mLine, mLineY);
            }

            if (RedPiece != null)
            {
                RedPiece.Draw(aCanvas);
            }

            if (WhitePiece != null)
            {
                WhitePiece.Draw(aCanvas);
            }

            if (BluePiece != null)
            {
                BluePiece.Draw(aCanvas);
            }
        }

        /// <summary>
        /// Tests only whether the slot is filled, not the piece's owner or state.
        /// </summary>
        public bool HasSide(Player.Side aSide)
        {
            switch (aSide)
            {
                case Player.Side.RED:
                    return RedPiece != null;
                case Player.Side.WHITE:
                    return WhitePiece != null;
                case Player.Side.BLUE:
                    return BluePiece != null;
                default:
                    break;
            }

            return false;
        }
    }
}
