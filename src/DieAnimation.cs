/*
 * Plays a three-stage blink on a die image: it shows one face, then a second face, then the
 * image's original source, and finally runs a caller's callback. The stages are queued on a
 * StoryBoardManagerList. The end callbacks of the first two stages swap the Source of the image
 * given to the constructor. Because the swaps change saveShape and not the image passed to
 * BlinkDie, they show on that image only when both are the same object.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace StopGame
{
    public class DieAnimation
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private Image saveShape;
        private ImageSource saveImg;
        ImageSource die1Source;
        ImageSource die2Source;
        /// <summary>
        /// Captured from the image's Source at construction, so EndStage2 can restore what the
        /// image showed before BlinkDie put die1Source on it.
        /// </summary>
        ImageSource saveSource;

        /// <summary>
        /// Leaves every field null. The stage callbacks write through saveShape, so BlinkDie relies
        /// on the four-argument constructor.
        /// </summary>
        public DieAnimation()
        {
            saveShape = null;
            saveSource = null;
            saveImg = null;
            die1Source = null;
            die2Source = null;
        }

        public DieAnimation(Image aSaveShape, ImageSource aSaveImg, ImageSource aDie1Source, ImageSource aDie2Source)
        {
            saveShape = aSaveShape;
            saveSource = aSaveShape.Source;
            saveImg = aSaveImg;
            die1Source = aDie1Source;    
            die2Source = aDie2Source;
        }

        public void BlinkDie(Window aWindow, Image aShape, string aName, PropertyPath aProperty, Object aFinalArg, Action<Object> aFinalAction)
        {
            logger.Info("Animations.BlinkDie: start for Name '" + aName + "'");

            StoryBoardManagerList storyList = new StoryBoardManagerList();

            // Half-cycles of 0.1, 0.2 and 0.3 seconds, each auto-reversed and repeated twice, give
            // stages of 0.4, 0.8 and 1.2 seconds. Together that is 2.4 seconds.
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = 0.0;
            myDoubleAnimation1.To = 1.0;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.1));
            myDoubleAnimation1.AutoReverse = true;
            myDoubleAnimation1.RepeatBehavior = new RepeatBehavior(2);
            myDoubleAnimation1.FillBehavior = FillBehavior.Stop;

            DoubleAnimation myDoubleAnimation2 = new DoubleAnimation();
            myDoubleAnimation2.From = 0.0;
            myDoubleAnimation2.To = 1.0;
            myDoubleAnimation2.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            myDoubleAnimation2.AutoReverse = true;
            myDoubleAnimation2.RepeatBehavior = new RepeatBehavior(2);
            myDoubleAnimation2.FillBehavior = FillBehavior.Stop;

            DoubleAnimation myDoubleAnimation3 = new DoubleAnimation();
            myDoubleAnimation3.From = 0.0;
            myDoubleAnimation3.To = 1.0;
            myDoubleAnimation3.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            myDoubleAnimation3.AutoReverse = true;
            myDoubleAnimation3.RepeatBehavior = new RepeatBehavior(2);
            myDoubleAnimation3.FillBehavior = FillBehavior.Stop;

            // The first face is set before any stage is queued, so it is what blinks during stage
            // one.
            aShape.Source = die1Source;
            storyList.AddStoryboardSequence(aWindow, aShape, myDoubleAnimation1, "die1", null, EndStage1, aProperty );
            storyList.AddStoryboardSequence(aWindow, aShape, myDoubleAnimation2, "die2", null, EndStage2, aProperty);
            // Only the last stage carries the caller's name. It has no end callback of its own,
            // and the final action added next comes after it.
            storyList.AddStoryboardSequence(aWindow, aShape, myDoubleAnimation3, aName, null, null, aProperty);

            storyList.AddFinalAction(aFinalArg, aFinalAction);

            storyList.BeginSequence();
        }

        private void EndStage1(Object aArg)
        {
            // Switches to the second face once stage one ends.
            saveShape.Source = die2Source;
        }

        private void EndStage2(Object aArg)
        {
            // Puts back the source the image had at construction.
            saveShape.Source = saveSource;
        }
    }
}
