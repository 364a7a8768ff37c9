/*
 * Models one board piece: its name, owning side, canvas position, and a state that controls a
 * small text mark drawn over it. The five-argument constructor builds a 20 by 20 ellipse filled
 * with the owner's color, plus a bold Arial TextBlock whose symbol, font size and offset come from
 * the state. SetState recomputes the mark. Draw adds the shape and mark to a canvas when they are
 * not already there, and RemoveFromCanvas takes both off.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace StopGame
{
    public class GamePiece
    {
        /// <summary>
        /// In Draw, NONE keeps the mark off the canvas; ALL and NONE both fall to the "?" symbol in
        /// GetStateSymbol.
        /// </summary>
        public enum State {TEMP, COMMITED, LOCKED, NONE, ALL};
        public Ellipse mPieceShape;
        private TextBlock mInnerText;
        /// <summary>
        /// Canvas position of the mark, computed from X, Y and St only by the constructor and
        /// SetState, so changing X or Y afterwards leaves the mark where it was.
        /// </summary>
        private int mInnerX, mInnerY;

        public string Name { get; set; }
        public Player.Side Owner { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public State St { get; set; }

        /// <summary>
        /// Leaves mPieceShape and mInnerText null, so SetState, which writes to mInnerText, needs a
        /// piece built with the five-argument constructor.
        /// </summary>
        public GamePiece()
        {
            Name = "";
            Owner = Player.Side.NONE;
            mPieceShape = null;
            X = 0;
            Y = 0;
            mInnerText = null;
            mInnerX = 0;
            mInnerY = 0;
            St = State.NONE;
        }

        public GamePiece(string aName, Player.Side aOwner, int aX, int aY, State aState)
        {
            Name = aName;
            Owner = aOwner;
            X = aX;
            Y = aY;

            Brush brush = Player.GetSideColor(aOwner);

            mPieceShape = new Ellipse() { Name = aName, Width = 20, Height = 20, Fill = brush, Stroke = Brushes.Black, StrokeThickness = 1};

            // St is assigned before the TextBlock is made because GetStateSymbol, GetStateFontSize
            // and both offset methods read it.
            St = aState;
            mInnerText = new TextBlock() { Text = GetStateSymbol(), FontFamily = new System.Windows.Media.FontFamily("Arial"), FontSize = GetStateFontSize(), FontWeight = FontWeights.Bold };
            mInnerX = GetInnerX();
            mInnerY = GetInnerY();
        }

        public override string ToString()
        {
            return "Name=" + Name + ", Owner=" + Owner + ", X=" + X + ", Y=" + Y;
        }

        private string GetStateSymbol()
        {
            switch (St)
            {
                case State.LOCKED:
                    return "*";
                case State.TEMP:
                    return "";
                case State.COMMITED:
                    return ".";
                default:
                    return "?";
            }
        }

        private int GetInnerX()
        {
            switch (St)
            {
                case State.LOCKED:
                    return X + 6;
                case State.TEMP:
                    return X + 6;
                case State.COMMITED:
                    return X + 6;
                default:
                    return X;
            }
        }

        /// <summary>
        /// Example for a piece at (100, 200): LOCKED or TEMP puts the mark at (106, 204) in
        /// 12-point type, COMMITED puts the 32-point dot at (106, 183), and NONE or ALL leave it at
        /// (100, 200).
        /// </summary>
        private int GetInnerY()
        {
            switch (St)
            {
                case State.LOCKED:
                    return Y + 4;
                case State.TEMP:
                    return Y + 4;
                case State.COMMITED:
                    return Y -17;
                default:
                    return Y;
            }
        }

        private int GetStateFontSize()
        {
            switch (St)
            {
                case State.LOCKED:
                    return 12;
                case State.TEMP:
                    return 12;
                case State.COMMITED:
                    return 32;
                default:
                    return 12;
            }
        }
        internal void RemoveFromCanvas(Canvas aCanvas)
        {
            if (mInnerText != null)
            {
                aCanvas.Children.Remove(mInnerText);
            }
            if (mPieceShape != null)
            {
                aCanvas.Children.Remove(mPieceShape);
            }
        }

        /// <summary>
        /// Canvas.SetLeft and SetTop store attached values on the TextBlock, so they take effect
        /// whether or not it is on a canvas yet.
        /// </summary>
        public void SetState(State aState)
        {
            St = aState;
            mInnerText.Text = GetStateSymbol();
            mInnerText.FontSize = GetStateFontSize();
            mInnerX = GetInnerX();
            mInnerY = GetInnerY();
            Canvas.SetLeft(mInnerText, mInnerX);
            Canvas.SetTop(mInnerText, mInnerY);
        }

        /// <summary>
        /// Positions are set only when an element is first added, so later changes to X or Y do not
        /// move a piece already on the canvas. The mark is added only when St is not NONE, so a
        /// piece moved from NONE to another state by SetState shows its mark on the next Draw.
        /// </summary>
        public void Draw(Canvas aCanvas)
        {
            if (Utility.Utility.FindObject(aCanvas, mPieceShape) == null)
            {
                aCanvas.Children.Add(mPieceShape);
                Canvas.SetLeft(mPieceShape, X);
                Canvas.SetTop(mPieceShape, Y);
            }

            if (Utility.Utility.FindObject(aCanvas, mInnerText) == null && St != State.NONE) //only add the inner text if a state is set
            {
                aCanvas.Children.Add(mInnerText);
                Canvas.SetLeft(mInnerText, mInnerX);
                Canvas.SetTop(mInnerText, mInnerY);
            }
        }
    }
}
