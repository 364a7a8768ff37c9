/*
 * Builds opacity blink animations for shapes and images and hands each one to a
 * StoryBoardManagerItem, which starts it. It also creates a drawn circle image. Each blink fades
 * from 0 to 1 and back, repeats the requested number of times, and then releases its hold. The
 * element therefore returns to its base opacity when the blink ends.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace StopGame
{
    public static class Animations
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Passes straight through to BlinkShape, so the ellipse's Name becomes the storyboard item
        /// name.
        /// </summary>
        public static void BlinkTest(Window aWindow, Ellipse aEllipse, int aCount)
        {
            BlinkShape(aWindow, aEllipse, aCount);
        }

        /// <summary>
        /// Unlike BlinkShape, this takes an explicit name plus an end callback and its argument,
        /// and passes both on to the item. Each half-cycle lasts 0.2 seconds, so a count of 3 runs
        /// 3 × 0.4 = 1.2 seconds.
        /// </summary>
        public static void BlinkImage(Window aWindow, Image aShape, string aName, int aCount, Object aEndDieArg, Action<Object> aEndDie1)
        {
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = 0.0;
            myDoubleAnimation.To = 1.0;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            myDoubleAnimation.AutoReverse = true;
            myDoubleAnimation.RepeatBehavior = new RepeatBehavior(aCount);
            myDoubleAnimation.FillBehavior = FillBehavior.Stop;

            PropertyPath saveProperty = new PropertyPath(UIElement.OpacityProperty);

            StoryBoardManagerItem item = new StoryBoardManagerItem(aWindow, aShape, myDoubleAnimation, aName, StoryBoardManagerItem.StoryType.Opacity, 1, aEndDieArg, aEndDie1, saveProperty);
            item.BeginStory(false);
        }

        /// <summary>
        /// Each half-cycle lasts 0.5 seconds, so one repeat is a full second and a count of 2 lasts
        /// 2 seconds. No end callback is passed.
        /// </summary>
        public static void BlinkShape(Window aWindow, Shape aShape, int aCount)
        {
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = 0.0;
            myDoubleAnimation.To = 1.0;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            myDoubleAnimation.AutoReverse = true;
            myDoubleAnimation.RepeatBehavior = new RepeatBehavior(aCount);
            myDoubleAnimation.FillBehavior = FillBehavior.Stop;

            PropertyPath saveProperty = new PropertyPath(UIElement.OpacityProperty);

            StoryBoardManagerItem item = new StoryBoardManagerItem(aWindow, aShape, myDoubleAnimation, aShape.Name, StoryBoardManagerItem.StoryType.Opacity, 1, null, null, saveProperty);
            item.BeginStory(false);
        }

        /// <summary>
        /// Draws a blue circle of radius 50 centred at (50, 50) with a red outline 10 wide, wrapped
        /// as the Source of a new Image.
        /// </summary>
        public static System.Windows.Controls.Image CreateWpfImpage()
        {
            DrawingImage myDrawingImage = new DrawingImage(
                new GeometryDrawing()
                {
                    Geometry = new EllipseGeometry(new Point(50, 50), 50, 50),
                    Pen = new Pen(Brushes.Red, 10),
                    Brush = Brushes.Blue,
                }
            );

            return new System.Windows.Controls.Image() { Source = myDrawingImage };
        }
    }
}
