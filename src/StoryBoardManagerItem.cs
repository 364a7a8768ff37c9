using NLog;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace StopGame
{
    /// <summary>
    /// One animation on one element's property, begun within the window. When it completes, the
    /// end action, if any, gets the end argument.
    /// </summary>
    public class StoryBoardManagerItem
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public enum StoryType { Opacity }

        private Window mWindow;
        private Storyboard mStoryboard;
        private string mName;
        private StoryType mType;
        private int mNumber;
        private object mEndArg;
        private Action<object> mEndAction;

        /// <summary>
        /// aNumber is the story's place in its sequence, 1 for a story on its own.
        /// </summary>
        public StoryBoardManagerItem(Window aWindow, DependencyObject aElement, DoubleAnimation aAnimation, string aName,
            StoryType aType, int aNumber, object aEndArg, Action<object> aEndAction, PropertyPath aProperty)
        {
            mWindow = aWindow;
            mName = aName;
            mType = aType;
            mNumber = aNumber;
            mEndArg = aEndArg;
            mEndAction = aEndAction;

            Storyboard.SetTarget(aAnimation, aElement);
            Storyboard.SetTargetProperty(aAnimation, aProperty);
            mStoryboard = new Storyboard();
            mStoryboard.Children.Add(aAnimation);
            mStoryboard.Completed += Story_Completed;
        }

        public void BeginStory(bool aIsControllable)
        {
            logger.Info("StoryBoardManagerItem.BeginStory: " + mType + " story " + mNumber + " '" + mName + "'");
            mStoryboard.Begin(mWindow, aIsControllable);
        }

        private void Story_Completed(object sender, EventArgs e)
        {
            mEndAction?.Invoke(mEndArg);
        }
    }
}
