using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Utility
{
    /// <summary>
    /// MainWindow and DieRollerUc name the same states differently: INIT is MENU, ROLL is SELECT
    /// and BUSY is DO_DETAILS.
    /// </summary>
    public enum GameState
    {
        MENU,
        SELECT,
        DO_MOVE,
        DO_DETAILS,
        INIT = MENU,
        ROLL = SELECT,
        BUSY = DO_DETAILS
    }

    public delegate void ButtonAction();
    public delegate void Arg1Action(object aArg);
    public delegate void Arg2Action(object aArg1, object aArg2);

    public static class Utility
    {
        private static Random mRandom = new Random();

        /// <summary>
        /// A fair die: 1 to 6.
        /// </summary>
        public static int RollDie()
        {
            return mRandom.Next(1, 7);
        }

        /// <summary>
        /// Returns aElement when it is already a child of aCanvas, else null. The match is by
        /// reference, because names repeat once a column is claimed.
        /// </summary>
        public static UIElement FindObject(Canvas aCanvas, UIElement aElement)
        {
            return aCanvas.Children.Contains(aElement) ? aElement : null;
        }

        public static string WhRectToString(Rectangle aRect)
        {
            return aRect.Name + " W=" + aRect.Width + ", H=" + aRect.Height;
        }
    }
}
