using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Utility;
using System.Diagnostics;
using NLog;

namespace StopGame
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // NLog logger object
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        //--------------------------------------------
        //------------- MEMBER VARIABLES -------------
        //--------------------------------------------
        private GameState mState;
        private List<Player> mPlayers;
        private int mCurPlayerIdx;
        private GameBoard mBoard;
        private ObservableCollection<DieEntry> diceSelects = new
                                    ObservableCollection<DieEntry>();

        //--------------------------------------------
        //---------------- CONSTRUCTORS --------------
        //--------------------------------------------
        #region Constructors
		public MainWindow()
		{
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Start with the main panel, not the messages Child
            MainPanel.Children.Clear();
            // The XAML declares the two message panels and MainGrid side by side. Only MainGrid
            // stays attached at start, and the named fields keep the others so they can be swapped
            // back in.
            MainPanel.Children.Add(MainGrid);

            // NaN width and height let WPF size the panels to their content.
            bdrBzztMessage.Width = double.NaN;
            bdrBzztMessage.Height = double.NaN;

            WinGameMessage.Width = double.NaN;
            WinGameMessage.Height = double.NaN;

            // Set-up functions for when user-clicks DieSection
            roller.Init(TopButtonAction, BottomButtonAction);

            // Setting ItemsSource can raise SelectionChanged, and the guard stops that from being
            // taken as a move.
            IgnoreEvents = true;

            lbDice.ItemsSource = diceSelects;

            IgnoreEvents = false;

            // Set-up roller, cyclic dependency
            roller.SetWindow(this);

            // Out of the box is Menu
            EndGame();
        }
        #endregion

        //--------------------------------------------
        //------------- EVENT CALLBACKS --------------
        //--------------------------------------------
        #region Callbacks
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // At startup mBoard is null because the constructor ends in EndGame, so nothing is
            // drawn until a game starts.
            DrawGameArea();
        }

        private void DrawGameArea()
        {
            if (mBoard != null)
                mBoard.Draw(GameArea);
        }

        //--------------------
        // Bzzt button in canvas
        //--------------------
        private void btnContinueBzzt_Click(object sender, RoutedEventArgs e)
        {
            WinCommon.ButtonActionExceptionLogging(
                new ButtonAction(BzztContinueAction),
                "btnContinueBzzt_Click",
                "Bzzt Button");
        }
        private void BzztContinueAction()
        {
            // The side is read before EndTurn advances the player, so the failed player's temp
            // pieces are the ones removed.
            Player.Side curSide = GetCurrentSide();

            // Clear the Panel
            MainPanel.Children.Clear();

            // Switch to the main panel
            MainPanel.Children.Add(MainGrid);

            // Delete Temporary pieces
            RemovePieces(curSide, GamePiece.State.TEMP);

            // This handles the board insertion and setup for next turn
            EndTurn();
        }
        //--------------------
        // Win Game button in canvas
        //--------------------
        private void btnWinGame_Click(object sender, RoutedEventArgs e)
        {
            WinCommon.ButtonActionExceptionLogging(
                new ButtonAction(WinGameAction),
                "btnWinGame_Click",
                "Win Game");
        }
        private void WinGameAction()
        {
            // Clear the Panel
            MainPanel.Children.Clear();

            // Switch to the main panel
            MainPanel.Children.Add(MainGrid);

            EndGame();
        }

        //--------------------
        // Listbox item selected
        //--------------------
        private bool IgnoreEvents = false;
        private void lbDice_SelectionChanged(
            object                  sender,
            SelectionChangedEventArgs      e)
        {
            if (IgnoreEvents) return;

            ListBox      lbox  = e.Source      as ListBox;

            if (lbox == null)
            {
                MessageBox.Show("SelectionChangedAction: Invalid caller");
                return;
            }

            // SelectedItem is null when nothing is selected, and SelectionChangedAction reports
            // that case.
            DieEntry  selItem  = lbox.SelectedItem as DieEntry;

            WinCommon.Arg1ExceptionLogging(
                new Arg1Action(SelectionChangedAction),
                selItem,
                "lbDice_SelectionChanged",
                "ListBox item selected");
        }

        private void SelectionChangedAction(object arg1)
        {
            // The ListBox item that was picked
            DieEntry selItem = arg1 as DieEntry;
            if (selItem == null)
            {
                MessageBox.Show("lbUsers_SelectionChanged: Invalid DieEntry");
                return;
            }

            PerformMove(selItem);
        }

        //--------------------
        // MAIN MENU OPTIONS
        //--------------------
        private void mnuHvH_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            // Arguments are the number of human players, then the number of computer players.
            WinCommon.Arg2ExceptionLogging(
                new Arg2Action(MenuGameAction),
                2,
                0,
                "mnuHvH_Click",
                "menu game start");
        }

        private void mnuHvHvH_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            WinCommon.Arg2ExceptionLogging(
                new Arg2Action(MenuGameAction),
                3,
                0,
                "mnuHvHvH_Click",
                "menu game start");
        }

        private void mnuHvC_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            WinCommon.Arg2ExceptionLogging(
                new Arg2Action(MenuGameAction),
                1,
                1,
                "mnuHvC_Click",
                "menu game start");
        }

        private void mnuHvHvC_Click(
            object                  sender,
            RoutedEventArgs         e)
        {
            WinCommon.Arg2ExceptionLogging(
                new Arg2Action(MenuGameAction),
                2,
                1,
                "mnuHvHvC_Click",
                "menu game start");
        }
        private void mnuHvCvC_Click(
            object                    sender,
            RoutedEventArgs         e)
        {
            WinCommon.Arg2ExceptionLogging(
                new Arg2Action(MenuGameAction),
                1,
                2,
                "mnuHvCvC_Click",
                "menu game start");
        }

        private void MenuGameAction(object arg1, object arg2)
        {
            // The counts arrive boxed, so "as int?" gives null for anything that is not an int.
            int? numHuman = arg1 as int?;

            if (numHuman == null)
            {
                MessageBox.Show("MenuGameAction: Invalid human player argument");
                return;
            }

            int? numComputer = arg2 as int?;

            if (numComputer == null)
            {
                MessageBox.Show("MenuGameAction: Invalid computer player argument");
                return;
            }

            StartFirstTurn((int)numHuman, (int)numComputer);
        }
        //--------------------
        // About
        //--------------------
        private void mnuAbout_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            WinCommon.ButtonActionExceptionLogging(
                new ButtonAction(AboutAction),
                "mnuAbout_Click",
                "About Menu");
        }
        private void AboutAction()
        {
            AboutWindow wind = new AboutWindow();
            wind.ShowDialog();
        }

        //--------------------
        // Instructions
        //--------------------
        private void mnuInstructions_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            WinCommon.ButtonActionExceptionLogging(
                new ButtonAction(InstructionsAction),
                "mnuInstructions_Click",
                "Instructions Menu");
        }
        private void InstructionsAction()
        {
            // A relative path resolves against the current working directory and opens with the
            // shell's handler for .htm.
            Process.Start("Web\\instructions.htm");
        }
        #endregion

        //--------------------
        // Perform Move 
        //--------------------
        #region Move Action
        //--------------------
        // Perform Move (Generic)
        //--------------------
        private void PerformMove(DieEntry de)
        {
            // Update state
            SetState(GameState.DO_MOVE);

            Player.Side curSide = GetCurrentSide();

            // Add in temp color and show move
            FailReason moveRslt = AddPieces(de.Die1, de.Die2, curSide);

            // Handle failed move
            if (moveRslt != FailReason.SUCCESS)
            {
                FailMove(moveRslt);
                return;
            }

            //--------------------
            // success
            //--------------------
            SuccessMove();
        }

        private bool IsCurrentlyComputerPlayer()
        {
            return (mPlayers[mCurPlayerIdx].PlayerType == Player.PType.COMPUTER);
        }

        private void SuccessMove()
        {
            // Draw board (to show move)
            mBoard.Draw(GameArea);

            // With no arguments the dice display is reset, and SELECT lets the player roll again
            // or stop.
            roller.Set4Dice();

            // Give current player the die selection
            SetState(GameState.SELECT);
        }

        //--------------------
        // End the game and return to the menu
        //--------------------
        private void EndGame()
        {
            GameArea.Children.Clear();
            // A null board makes DrawGameArea a no-op.
            mBoard = null;
            mPlayers = new List<Player>();
            // An index of -1 makes GetCurrentSide return NONE and the title show "STOP".
            mCurPlayerIdx = -1;
            SetState(GameState.MENU);
        }

        //--------------------
        // Handle Failed move
        //--------------------
        private void FailMove(FailReason rslt)
        {
            // Play bzzt sound
            SoundManager.StartSound("bzzt");

            // SHOW THE BZZT MESSAGE INSTEAD OF THE NORMAL GAME CONSOLE
            MainPanel.Children.Clear();
            // The temp pieces stay on the board until Continue is pressed, which removes them and
            // ends the turn.
            MainPanel.Children.Add(bdrBzztMessage);
        }

        /// <summary>
        /// Removes only this side's pieces that are in the given state. The Bzzt path passes TEMP.
        /// </summary>
        private void RemovePieces(Player.Side curSide, GamePiece.State aState)
        {
            // Remove committed pieces and all croaks
            // for the specified player
            mBoard.RemovePieces(curSide, aState, GameArea);
        }

        private FailReason AddPieces(int aDie1, int aDie2, Player.Side aSide)
        {
            GamePiece p1, p2;

            FailReason res1 = AddPiece(aDie1, aSide, out p1);
            if ( res1 == FailReason.SUCCESS)
            {
                // Each placed piece blinks three times to show the move.
                Animations.BlinkShape(this, p1.mPieceShape, 3);
            }

            FailReason res2 = AddPiece(aDie2, aSide, out p2);
            if (res2 == FailReason.SUCCESS)
            {
                Animations.BlinkShape(this, p2.mPieceShape, 3);
            }

            FailReason ret;

            // Either piece landing makes the move count; the turn fails only when both placements
            // fail. In that case the first die's reason is what gets returned.
            if (res1 == FailReason.SUCCESS || res2 == FailReason.SUCCESS)
            {
                SoundManager.StartSound("atone");

                ret = FailReason.SUCCESS;
            }
            else if (res1 != FailReason.SUCCESS)
            {
                ret = res1;
            }
            else
                ret = res2;

            return ret;
        }

        public enum FailReason
        {
            PROGRAM_ERROR,
            LOCKED_COLUMN,
            MAX_SELECTED,
            SUCCESS
        };
        /// <summary>
        /// out aEl is null unless SUCCESS is returned.
        /// </summary>
        private FailReason AddPiece(int aDie, Player.Side aSide, out GamePiece aEl)
        {
            aEl = null;

            // Check if the die's piece is free to move
            string reason;
            // -1 is passed in by ref, and GameBoard may change it.
            int colTaken = -1;
            if (!mBoard.CheckPiece(aDie, aSide, ref colTaken, out reason))
            {
                // These compare the exact text GameBoard reports, so any change to its wording
                // turns that case into PROGRAM_ERROR.
                if (reason == "All Borders are already selected")
                    return FailReason.MAX_SELECTED;
                else if (reason == "Column is full")
                    return FailReason.LOCKED_COLUMN;

                return FailReason.PROGRAM_ERROR;
            }

            // Add this piece
            if (!mBoard.AddPiece(aDie, aSide, out reason, out aEl))
            {
                return FailReason.PROGRAM_ERROR;
            }

            return FailReason.SUCCESS;
        }
        #endregion

        //--------------------
        // Handle Button Presses
        //--------------------
        #region Button Callbacks
        public void TopButtonAction()
        {
            // ROLL DICE   <OR>    START NEW GAME
            switch (mState)
            {
                //------------------
                // Game not started yet
                //------------------
                case GameState.MENU:
                    // The roll button in the menu state starts a two-human game.
                    StartFirstTurn(2, 0);

                    break;

                //------------------
                // Current player is rolling
                //------------------
                case GameState.SELECT:
                    RollDice(EndOfDieRoll);
                    break;

                default:
                    MessageBox.Show("TopButtonAction: Invalid state '" + mState + "'");
                    break;
            }
        }

        //--------------------
        // Call sequences enabled by buttons
        //--------------------
        public void EndOfDieRoll(object aArg)
        {
            var colArgs =
                          aArg as Tuple<int, int, int, int>;

            if (colArgs == null)
            {
                MessageBox.Show("EndOfDieRoll: Can't convert aArg to Tuple");
                return;
            }

            // Use the values from the Roll
            SetSelectionChoice(colArgs.Item1, colArgs.Item2, colArgs.Item3, colArgs.Item4);
        }

        private void SetSelectionChoice(
            int aDie1, int aDie2, int aDie3, int aDie4)
        {
            // Create a list of board completeness strings
            List<DieEntry> possStringList = new List<DieEntry>();

            Player.Side curSide = GetCurrentSide();

            // Add the strings to the list
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie1 + aDie2, aDie3 + aDie4);
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie1 + aDie3, aDie2 + aDie4);
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie1 + aDie4, aDie2 + aDie3);
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie2 + aDie3, aDie1 + aDie4);
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie2 + aDie4, aDie1 + aDie3);
            DieEntry.AddIfNotPresent(mBoard, curSide, possStringList, aDie3 + aDie4, aDie1 + aDie2);

            // All remaining possilities are valid, but there may be 1, 2, 3 or none
            // Also remove fatal ones (there will still be 1-3 left even so)
            DieEntry.RemoveFatalEntries(possStringList);

            // Set possibilities in listbox
            IgnoreEvents = true;
            diceSelects.Clear();
            foreach (DieEntry sd in possStringList)
            {
                diceSelects.Add(sd);
            }
            IgnoreEvents = false;

            // Switch to selection state
            SetState(GameState.DO_DETAILS);
        }
        private void RollDice(Action<object> aEndDie1)
        {
            // Roll dice
            int die1 = Utility.Utility.RollDie();
            int die2 = Utility.Utility.RollDie();
            int die3 = Utility.Utility.RollDie();
            int die4 = Utility.Utility.RollDie();

            // The roller calls back once the dice are shown, and EndOfDieRoll requires the
            // argument to be a Tuple of four ints.
            roller.Set4Dice(die1, die2, die3, die4, aEndDie1);
        }
        private void StartFirstTurn(int aNumHumanPlayers, int aNumComputerPlayers)
        {
            // End any game in progress
            if (mState != GameState.MENU)
                EndGame();

            // StartGame leaves the index at -1, so GoNextPlayer makes RED, at index 0, move first.
            StartGame(aNumHumanPlayers, aNumComputerPlayers);
            GoNextPlayer();

            // Set roller and scoreboard text
            roller.Set4Dice();

            // Switch to select state
            SetState(GameState.SELECT);
        }

        private void StartGame(int aNumHumanPlayers, int aNumComputerPlayers)
        {
            // Initialize things
            mPlayers = new List<Player>();

            // Set number of human players and computer players.
            // NOTE!!!! The order does matter!!!!!  RED must be first!!
            int numPlayers = aNumHumanPlayers + aNumComputerPlayers;
            for (int i = 0; i < numPlayers; i++)
            {
                // At most three players are created. Sides go RED, WHITE, BLUE by position, and
                // humans take the first slots, so a computer is never RED while any human plays.
                if (i > 2)
                    break;

                // This code is generic for more than 1 computer player if ever needed
                Player.PType pType = (i < aNumHumanPlayers ? Player.PType.HUMAN : Player.PType.COMPUTER);
                mPlayers.Add(new Player((i == 0 ? Player.Side.RED : (i == 1 ? Player.Side.WHITE : Player.Side.BLUE)), pType));
            }

            // Set the game to first in the list.
            mCurPlayerIdx = -1;

            // Create the game board
            mBoard = new GameBoard();

            // Draw the player area
            mBoard.Draw(GameArea);
        }
        //--------------------
        // Bottom button pressed
        //--------------------
        public void BottomButtonAction()
        {
            Player.Side curSide = GetCurrentSide();

            switch (mState)
            {
                //------------------
                // Curr player done with their turn
                //------------------
                case GameState.SELECT:
                    // Commit this move
                    mBoard.SetTempToCommited(GetCurrentSide(), GameArea);

                    // Check for win
                    if (mBoard.IsWinner(curSide))
                    {
                        // Stop previous sounds
                        SoundManager.StopAllSounds();

                        // Play winner sound
                        SoundManager.StartSound("applause");

                        // Do win stuff after 4 seconds
                        DelayedAction.DelayedCall(EndShowWinnerAction, curSide, 4000);
                    }
                    // Else, go do the next player
                    else
                        EndTurn();

                    break;

                //------------------
                // Continue for game
                //------------------
                default:
                    MessageBox.Show("BottomButtonAction: Invalid state '" + mState + "'");
                    break;
            }
        }
        private void EndShowWinnerAction(object obj)
        {
            Player.Side? possSide = obj as Player.Side?;

            // A missing or non-Side argument is shown as NONE.
            Player.Side winSide = (possSide == null ? Player.Side.NONE : (Player.Side)possSide);

            // Get that message textblock
            TextBlock txt = WinGameMessage.Children[3] as TextBlock;

            if (txt == null)
            {
                MessageBox.Show(winSide.ToString() + " has won!");
                EndGame();
                return;
            }

            // Set the text
            txt.Text = winSide.ToString() + " has won!";

            // SHOW THE WIN GAME MESSAGE INSTEAD OF THE NORMAL GAME CONSOLE
            MainPanel.Children.Clear();
            MainPanel.Children.Add(WinGameMessage);
        }

        #endregion
        //--------------------
        // End current turn and begin next turn
        //--------------------
        public void EndTurn()
        {
            // Set the next player
            GoNextPlayer();

            // Clear all border selections
            mBoard.ClearAllBorders();

            // Get the new player
            Player      player      = mPlayers[mCurPlayerIdx];

            // Set the title and roller text
            SetState(GameState.SELECT);

            // If the player is computer, then let the computer do a move!
            if (player.PlayerType == Player.PType.COMPUTER)
            {
                ComputerPlayerTurn.DoTurn(player.Owner, roller, lbDice, SetSelectionChoice, BottomButtonAction, mBoard);
            }
        }
        private void GoNextPlayer()
        {
            // Go to the next player
            if ((mCurPlayerIdx + 1) >= mPlayers.Count)
                mCurPlayerIdx = 0;
            else
                ++mCurPlayerIdx;
        }

        //--------------------
        // Set the current state
        //--------------------
        private void SetState(GameState aState)
        {
            // The field is set before the roller, list and title read it.
            mState = aState;

            roller.SetButtons(mState);

            // Set listbox visibility
            SetListBox(mState);

            // Update the Title
            SetTitle();
        }
        private void SetTitle()
        {
            // This covers the menu state, an index of -1, and an empty player list.
            if (mCurPlayerIdx < 0 || mPlayers == null || mPlayers.Count < 1 ||
                mPlayers.Count <= mCurPlayerIdx)
            {
                TitleLbl.Content = "STOP";
                return;
            }

            // Display the current player's color
            TitleLbl.Content = mPlayers[mCurPlayerIdx].Owner.ToString() + " TURN";
        }
        private void SetListBox(GameState aState)
        {
            // Set visibility of listbox 
            if (aState == GameState.DO_DETAILS)
            {
                // Move choices are visible only in DO_DETAILS. Hidden, unlike Collapsed, keeps
                // their layout space.
                lbDice.Visibility = Visibility.Visible;
                selectLbl.Visibility = Visibility.Visible;
            }
            else
            {
                // Ready for colors and creation
                lbDice.Visibility = Visibility.Hidden;
                selectLbl.Visibility = Visibility.Hidden;
            }
        }

        //--------------------
        // Player Info functions
        //--------------------
        public Player.Side GetCurrentSide()
        {
            // Returns NONE when no player is active, e.g. before the first turn or after EndGame.
            if (mCurPlayerIdx < 0 || mCurPlayerIdx >= mPlayers.Count)
                return Player.Side.NONE;

            return mPlayers[mCurPlayerIdx].Owner;
        }
    }
}
