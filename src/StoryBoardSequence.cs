/*
 * Builds two opacity storyboards for a named ellipse: one fades it in and out repeatedly, and the
 * other fades it in once.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace StopGame
{
    class StoryBoardSequence
    {
        private Storyboard powerDownSboard = new Storyboard();
        private Storyboard powerUpSboard = new Storyboard();
        public void AnimTest()
        {
        }

        /// <summary>
        /// Targets are set by the ellipse's Name, so that name has to resolve in the name scope
        /// where a storyboard is begun. The first animation runs 0.5 s up and 0.5 s back, repeated
        /// 5 times, for 5 s in all; the second goes from 0 to 1 in 1 s. Each call adds two more
        /// children to the same two storyboards.
        /// </summary>
        public void EllipseFadeInSetup(Ellipse aEllipse)
        {

            DoubleAnimation myAnimation = new DoubleAnimation();
            myAnimation.From = 0.0;
            myAnimation.To = 1.0;
            myAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            myAnimation.AutoReverse = true;
            myAnimation.RepeatBehavior = new RepeatBehavior(5);
            myAnimation.Completed += new System.EventHandler(myanim_Completed);
 
            powerDownSboard.Children.Add(myAnimation);
            Storyboard.SetTargetName(myAnimation, aEllipse.Name);
            Storyboard.SetTargetProperty(myAnimation, new PropertyPath(UIElement.OpacityProperty));

            DoubleAnimation myAnimation2 = new DoubleAnimation();
            myAnimation2.From = 0.0;
            myAnimation2.To = 1.0;
            myAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1));
            myAnimation2.Completed += new System.EventHandler(myanim2_Completed);

            powerUpSboard.Children.Add(myAnimation2);
            Storyboard.SetTargetName(myAnimation2, aEllipse.Name);
            Storyboard.SetTargetProperty(myAnimation2, new PropertyPath(UIElement.OpacityProperty));
        }
        /// <summary>
        /// Stops the storyboard that holds the repeating fade once that animation finishes.
        /// </summary>
        private void myanim_Completed(object sender, EventArgs e)
        {
            powerDownSboard.Stop();
        }
        private void myanim2_Completed(object sender, EventArgs e)
        {
           
        }
    }
}
