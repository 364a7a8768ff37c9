/*
 * Plays one computer turn as a chain of callbacks. It rolls four dice, lets the dice roller show
 * them, has the choice list filled and scores each entry. After a delay it selects the best entry,
 * then either rolls again or runs the bottom button action. The dice and the move count live in
 * instance fields across these callbacks, so each turn uses its own instance, which the static
 * DoTurn creates. The move count and the board's bordered columns decide when the turn stops.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace StopGame
{
    public class ComputerPlayerTurn
    {
        private DieRollerUc mDieRollerUc;
        /// <summary>
        /// Counts the moves chosen this turn. Only DecideToGoOn raises it, and it starts at 0 for
        /// each new instance.
        /// </summary>
        private int mRollNumber;

        private Action<int, int, int, int> mSetSelectionChoice;
        private ListBox mLbDice;
        private Action mBottomButtonAction;
        private GameBoard mBoard;
        private Player.Side mCurSide;

        /// <summary>
        /// The dice are held from RollDice until UpdateSelectionBox hands them to the selection
        /// callback.
        /// </summary>
        private int mDie1;
        private int mDie2;
        private int mDie3;
        private int mDie4;

        public ComputerPlayerTurn(Player.Side aCurSide, DieRollerUc aDieRollerUc, ListBox aLbDice,
            Action<int, int, int, int> aSetSelectionChoice, Action aBottomButtonAction, GameBoard aBoard)
        {
            mCurSide = aCurSide;
            mDieRollerUc = aDieRollerUc;
            mRollNumber = 0;

            mLbDice = aLbDice;
            mSetSelectionChoice = aSetSelectionChoice;
            mBottomButtonAction = aBottomButtonAction;
            mBoard = aBoard;
        }

        public void DoTurn()
        {
            RollDice();
        }

        public void RollDice()
        {
            mDie1 = Utility.Utility.RollDie();
            mDie2 = Utility.Utility.RollDie();
            mDie3 = Utility.Utility.RollDie();
            mDie4 = Utility.Utility.RollDie();

            // EndRollAction is handed to the roller as its callback, and it is what fills and
            // scores the choice list.
            mDieRollerUc.Set4Dice(mDie1, mDie2, mDie3, mDie4, EndRollAction);
        }

        private void EndRollAction(Object aArg1)
        {
            UpdateSelectionBox();
        }

        private void UpdateSelectionBox()
        {
            mSetSelectionChoice(mDie1, mDie2, mDie3, mDie4);

            // Scoring reads the entries the selection callback has just put in the list, so it
            // must come after that call.
            int bestIndex = SetWeights();
            DelayedAction.DelayedCall(ChooseMove, bestIndex, 1000);
        }

        /// <summary>
        /// Each entry earns 100 for doubles, 100 per die on a column this side already borders, and
        /// 100 per die on a column with a piece in this side's slots. Dice 7 and 7 on a bordered
        /// column 7 that holds pieces score 5 × 100 = 500. Equal scores have no fixed order, since
        /// List.Sort is not stable.
        /// </summary>
        private int SetWeights()
        {
            List<Tuple<int, int>> selectionList = new List<Tuple<int, int>>();

            for (int index = 0; index < mLbDice.Items.Count; index++)
            {
                DieEntry entry = mLbDice.Items[index] as DieEntry;
                entry.Weight = 0;

                if (entry.Die1 == entry.Die2)
                {
                    entry.Weight += 100;
                }

                // Passing 0 as the taken column adds nothing, because columns are numbered 2 to
                // 12.
                List<int> borderedInts = mBoard.GetBorderedColumns(mCurSide, 0);
                if (borderedInts.Contains(entry.Die1))
                {
                    entry.Weight += 100;
                }

                if (borderedInts.Contains(entry.Die2))
                {
                    entry.Weight += 100;
                }

                if (mBoard.DoesColumnHaveAtLeastOnePiece(entry.Die1, mCurSide))
                {
                    entry.Weight += 100;
                }

                if (mBoard.DoesColumnHaveAtLeastOnePiece(entry.Die2, mCurSide))
                {
                    entry.Weight += 100;
                }

                selectionList.Add(new Tuple<int, int>(index, entry.Weight));
            }

            selectionList.Sort(WeightDescending);

            // After the descending sort, index 0 holds the top score. The list must have at least
            // one entry here.
            return selectionList[0].Item1;
        }

        private int WeightDescending(Tuple<int, int> x, Tuple<int, int> y)
        {
            return y.Item2 - x.Item2;
        }

        private void ChooseMove(Object aArg)
        {
            // The index arrives boxed, and anything that is not an int falls back to entry 0.
            int theindex = (aArg is int?) ? (int)aArg : 0;

            mDieRollerUc.SetButtonVisibility(Visibility.Hidden);
            DieEntry entry = mLbDice.Items[theindex] as DieEntry;
            if (entry == null)
            {
                MessageBox.Show("Cannot convert selection to die entry");
                return;
            }

            mLbDice.SelectedItem = mLbDice.Items[theindex];

            // A fatal entry ends the chain here, and nothing further is scheduled from this class.
            if (!entry.IsFatalEntry())
            {
                DelayedAction.DelayedCall(DecideToGoOn, null, 1000);
            }
        }

        private void DecideToGoOn(Object aArg)
        {
            int maxrolls = GetMaxRolls();
            mRollNumber++;
            // Two extra rolls are allowed while fewer than 3 columns are bordered and the move
            // count is under maxrolls + 3; -1 adds no taken column. Example: with borders on 4 and
            // 7, maxrolls is 4. On move 5 the count is 5 < 7 and only 2 columns are bordered, so
            // the extra is 2 and the limit becomes 6.
            int extrarolls = (mBoard.GetBorderedColumns(mCurSide, -1).Count < 3) && (mRollNumber < maxrolls + 3) ? 2 : 0;

            // The turn ends once the move count passes the limit or a bordered column's temporary
            // pieces reach its top. Otherwise the dice are rolled again.
            if ((mRollNumber > maxrolls + extrarolls) || mBoard.TempAtTopOfColumn(mCurSide))
            {
                mBottomButtonAction();
            }
            else
            {
                RollDice();
            }
        }

        /// <summary>
        /// Starts at 2 and adds 1 for each bordered column among 5, 6, 8 and 9, and 2 for column 7.
        /// Other columns add nothing. Borders on 4, 7 and 9 give 2 + 2 + 1 = 5.
        /// </summary>
        private int GetMaxRolls()
        {
            List<int> borderedInts = mBoard.GetBorderedColumns(mCurSide, 0);

            int totalDice = 2;
            foreach (int i in borderedInts) 
            {
                switch (i)
                {
                    case 5:
                        totalDice++;
                        break;
                    case 6:
                        totalDice++;
                        break;
                    case 7:
                        totalDice+=2;
                        break;
                    case 8:
                        totalDice++;
                        break;
                    case 9:
                        totalDice++;
                        break;
                }
            }

            return totalDice;
        }

        /// <summary>
        /// Creates a fresh instance, so the move count and dice start clean for every turn.
        /// </summary>
        public static void DoTurn(Player.Side aCurSide, DieRollerUc aDieRollerUc, ListBox aLbDice, 
            Action<int, int, int, int> aSetSelectionChoice, Action aBottomButtonAction, GameBoard aBoard)
        {
            ComputerPlayerTurn cpt = new ComputerPlayerTurn(aCurSide, aDieRollerUc, aLbDice, aSetSelectionChoice, aBottomButtonAction, aBoard);
            cpt.DoTurn();
        }
    }
}
