/*
 * Holds a player's side and whether it is human or computer, and maps a side to the brush used to
 * fill its pieces.
 */
using System.Windows.Media;

namespace StopGame
{
    public class Player
    {
        public enum Side { RED, WHITE, BLUE, NONE }
        public enum PType { HUMAN, COMPUTER }
        public Side Owner { get; set; }
        public PType PlayerType { get; set; }

        public Player()
        {
            Owner = Side.NONE;
            PlayerType = PType.HUMAN; //default
        }

        public Player(Side aPColor, PType aPType)
        {
            Owner= aPColor;
            PlayerType = aPType;
        }

        /// <summary>
        /// NONE and any other unlisted value get gray.
        /// </summary>
        public static Brush GetSideColor(Side aOwner)
        {
            switch (aOwner)
            {
                case Side.BLUE:
                    return Brushes.Blue;
                case Side.RED:
                    return Brushes.Red;
                case Side.WHITE:
                    return Brushes.White;
                default:
                    return Brushes.Gray;
            }

        }
    }
}
