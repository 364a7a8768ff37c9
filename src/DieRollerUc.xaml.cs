/*
 * Drives a user control that shows four dice and two buttons. The host gives it a window with
 * SetWindow and two callbacks with Init. SetButtons then shows or hides the buttons and dice for a
 * game state. Set4Dice puts a face image on each die and starts a blink on it, or shows a circle
 * placeholder when the value is not positive. The six face bitmaps and the placeholder drawing are
 * built once in the constructor and reused for every roll, and resetting clears all four dice to
 * the placeholder before running the reset callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using NLog;

namespace StopGame
{
    /// <summary>
    /// Interaction logic for DieRollerUc.xaml
    /// </summary>
    public partial class DieRollerUc : UserControl
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set only through Init; btnAddUser_Click runs mSetCmd and ResetDiceAndSelection runs
        /// mResetCmd.
        /// </summary>
        Action mSetCmd;
        Action mResetCmd;
        /// <summary>
        /// Face bitmaps for values 1 to 6, loaded once by InitImages and picked by GetDieImg.
        /// </summary>
        System.Windows.Media.Imaging.BitmapImage mDieImg1, mDieImg2, mDieImg3, mDieImg4, mDieImg5, mDieImg6;
        /// <summary>
        /// Holds the circle from CreateWpfImage; only its Source is used, as the first die's
        /// placeholder.
        /// </summary>
        Image mWpfImage; //placeholder image
        private DrawingImage mWpfDrawingImage;
        /// <summary>
        /// Passed unchanged to every blink started in Set4Dice.
        /// </summary>
        private Window mWindow;

        public DieRollerUc()
        {
            InitializeComponent();

            InitImages(); //put images in memory for easy access with no memory delays
        }

        public void SetWindow(Window aWindow)
        {
            mWindow = aWindow;
        }
        /// <summary>
        /// Each state sets the roll button text and the visibility of both buttons and all four
        /// dice. INIT and any unlisted state hide everything, and ROLL shows everything. BUSY keeps
        /// the dice on screen but hides both buttons.
        /// </summary>
        public void SetButtons(Utility.GameState aState)
        {
            switch (aState)
            {
                case Utility.GameState.INIT:
                    RollButton.Content = "Start Game";
                    RollButton.Visibility = Visibility.Hidden;
                    StopButton.Visibility = Visibility.Hidden;
                    SetDiceVisibility(Visibility.Hidden);
                    break;
                case Utility.GameState.ROLL:
                    RollButton.Content = "Roll Dice";
                    RollButton.Visibility = Visibility.Visible;
                    StopButton.Visibility = Visibility.Visible;
                    SetDiceVisibility(Visibility.Visible);
                    break;
                case Utility.GameState.BUSY:
                    RollButton.Content = "Error";
                    SetButtonVisibility(Visibility.Hidden);
                    SetDiceVisibility(Visibility.Visible);
                    break;
                default:
                    RollButton.Content = "Error";
                    RollButton.Visibility = Visibility.Hidden;
                    StopButton.Visibility = Visibility.Hidden;
                    SetDiceVisibility(Visibility.Hidden);
                    break;
            }
        }
        private void SetDiceVisibility(Visibility aVis)
        {
                image1.Visibility = aVis;
                image2.Visibility = aVis;
                image3.Visibility = aVis;
                image4.Visibility = aVis;
        }
        private void InitImages()
        {
            mDieImg1 = BitmapImageFromSource("/Images/ds1.png");
            mDieImg2 = BitmapImageFromSource("/Images/ds2.png");
            mDieImg3 = BitmapImageFromSource("/Images/ds3.png");
            mDieImg4 = BitmapImageFromSource("/Images/ds4.png");
            mDieImg5 = BitmapImageFromSource("/Images/ds5.png");
            mDieImg6 = BitmapImageFromSource("/Images/ds6.png");
            mWpfImage = CreateWpfImage();
            mWpfDrawingImage = CreateWpfDrawingImage();
        }

        /// <summary>
        /// mSetCmd is called directly by btnAddUser_Click, so it has to be set before that button
        /// is used; mResetCmd is called only if it has been set.
        /// </summary>
        internal void Init(Action setAction, Action resetAction)
        {
            mSetCmd = setAction;
            mResetCmd = resetAction;
        }
        private void btnAddUser_Click(object sender, RoutedEventArgs e)
        {
            mSetCmd();
        }

        private void btnChangeUser_Click(object sender, RoutedEventArgs e)
        {
            ResetDiceAndSelection();
        }

        /// <summary>
        /// Clears the dice first and then runs the reset callback, which is skipped when Init was
        /// never called.
        /// </summary>
        public void ResetDiceAndSelection()
        {
            Set4Dice(); //reset the dice
            mResetCmd?.Invoke();
        }

        /// <summary>
        /// Builds a blue circle with center (50, 50), radius 50 and a red outline 10 wide.
        /// CreateWpfDrawingImage draws the same shape but returns the DrawingImage itself instead
        /// of wrapping it in an Image.
        /// </summary>
        public Image CreateWpfImage()
        {
           
                var drawing = new GeometryDrawing();
                drawing.Geometry = new EllipseGeometry(
                    new Point(50, 50),
                    50.0,
                    50.0
                );
                drawing.Pen = new Pen(Brushes.Red, 10.0);
                drawing.Brush = Brushes.Blue;

                var img = new DrawingImage(drawing);
                return new Image { Source = img };
            
        }

        public DrawingImage CreateWpfDrawingImage()
        {
            var drawing = new GeometryDrawing();
            drawing.Geometry = new EllipseGeometry(
                new Point(50, 50),
                50.0,
                50.0
            );
            drawing.Pen = new Pen(Brushes.Red, 10.0);
            drawing.Brush = Brushes.Blue;

            DrawingImage img = new DrawingImage(drawing);
            return img;

        }


        private Image ImageFromBitmap(System.Windows.Media.Imaging.BitmapImage aBi)
        {
            Image bi = new Image();
            bi.Stretch = Stretch.None;
            bi.Source = aBi;
            return bi;
        }

        /// <summary>
        /// Stretch.Fill scales the bitmap to the Image's layout size, whereas ImageFromBitmap keeps
        /// the native size with Stretch.None.
        /// </summary>
        private Image ImageFromSource(string aRelPath)
        {
            Image i1 = new Image();
            System.Windows.Media.Imaging.BitmapImage logo = new System.Windows.Media.Imaging.BitmapImage();
            logo.BeginInit();
            logo.UriSource = new Uri(aRelPath, UriKind.Relative);
            logo.EndInit();
            i1.Stretch = Stretch.Fill;
            i1.Source = logo;
            return i1;
        }
        /// <summary>
        /// A BitmapImage takes its UriSource only between BeginInit and EndInit; the property
        /// cannot be changed after EndInit.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage BitmapImageFromSource(string aRelPath)
        {
            System.Windows.Media.Imaging.BitmapImage logo = new System.Windows.Media.Imaging.BitmapImage();
            logo.BeginInit();
            logo.UriSource = new Uri(aRelPath, UriKind.Relative);
            logo.EndInit();
            return logo;
        }

        public void SetButtonVisibility(Visibility aVis)
        {

                RollButton.Visibility = aVis; 
                StopButton.Visibility = aVis; 
        }
        /// <summary>
        /// All four values are -1, so every die gets the placeholder circle, no blink starts and no
        /// callback is passed.
        /// </summary>
        internal void Set4Dice() //blank image
        {
            Set4Dice(-1, -1, -1, -1, null);

        }
        /// <summary>
        /// A value above 0 picks a face image and starts a blink with the same count of 5, while
        /// zero or a negative value shows the placeholder. Only the first die's blink receives the
        /// tuple of all four values and aEndDie1; the other three pass null for both. Example:
        /// Set4Dice(3, 0, 6, 9, cb) shows faces 3 and 6 on the first and third dice, the
        /// placeholder on the second, and the six face on the fourth.
        /// </summary>
        public void Set4Dice(int v1, int v2, int v3, int v4, Action<object> aEndDie1)
        {
            Tuple<int, int, int, int> lValue = new Tuple<int, int, int, int>(v1, v2, v3, v4);

            if (v1 > 0)
            {
                image1.Source = GetDieImg(v1);
                Animations.BlinkImage(mWindow, image1, "image1",5,lValue,aEndDie1);
            }
            else
            {
                image1.Source = mWpfImage.Source; //for easy debug
            }

            if (v2 > 0)
            {
                image2.Source = GetDieImg(v2);
                Animations.BlinkImage(mWindow, image2, "image2", 5, null, null);
            }
            else
            {
                image2.Source = mWpfDrawingImage;
            }

            if (v3 > 0)
            {
                image3.Source = GetDieImg(v3);
                Animations.BlinkImage(mWindow, image3, "image3", 5, null, null);
            }
            else
            {
                image3.Source = mWpfDrawingImage;
            }
            if (v4 > 0)
            {
                image4.Source = GetDieImg(v4);
                Animations.BlinkImage(mWindow, image4, "image4", 5, null, null);
            }
            else
            {
                image4.Source = mWpfDrawingImage;
            }
        }
        /// <summary>
        /// Only writes an info log line and changes no state.
        /// </summary>
        public void BlinkDieCompleted()
        {
            logger.Info("DieRoller.BlinkDieCompleted: 1:"); 
        }

        public void BlinkDieFinal()
        {
            logger.Info("DieRoller.BlinkDieFinal: 1:"); 
            //nothing to do for now
        }

        /// <summary>
        /// Values outside 1 to 6 fall to the default and return the six face, so 9 shows six.
        /// Set4Dice calls this only for values above 0.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage GetDieImg(int aValue)
        {

            switch (aValue)
            {
                case 1:
                    return mDieImg1;
                case 2:
                    return mDieImg2;
                case 3:
                    return mDieImg3;
                case 4:
                    return mDieImg4;
                case 5:
                    return mDieImg5;
                case 6:
                    return mDieImg6;
                default:
                    return mDieImg6;
            }
        }
    }
}
