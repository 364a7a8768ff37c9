/*
 * Chains opacity stories so each begins only when the one before it completes. Every added story's
 * end action is wrapped to run the caller's action and then BeginNext, which starts the story at
 * the next index or, once past the last, invokes the final action. BeginSequence resets the index,
 * so the chain can be replayed from its first story.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace StopGame
{
    /// <summary>
    /// Runs its stories one after another, each one's end action as it ends, then the final action.
    /// </summary>
    public class StoryBoardManagerList
    {
        private List<StoryBoardManagerItem> mItems = new List<StoryBoardManagerItem>();
        private int mNextIdx;
        private object mFinalArg;
        private Action<object> mFinalAction;

        public void AddStoryboardSequence(Window aWindow, Image aImage, DoubleAnimation aAnimation, string aName,
            object aEndArg, Action<object> aEndAction, PropertyPath aProperty)
        {
            // Count + 1 gives the story's 1-based place: the third one added gets 3.
            mItems.Add(new StoryBoardManagerItem(aWindow, aImage, aAnimation, aName, StoryBoardManagerItem.StoryType.Opacity,
                mItems.Count + 1, aEndArg, arg => { aEndAction?.Invoke(arg); BeginNext(); }, aProperty));
        }

        public void AddFinalAction(object aFinalArg, Action<object> aFinalAction)
        {
            mFinalArg = aFinalArg;
            mFinalAction = aFinalAction;
        }

        public void BeginSequence()
        {
            mNextIdx = 0;
            BeginNext();
        }

        private void BeginNext()
        {
            if (mNextIdx < mItems.Count)
            {
                // The index moves past this story before it begins, so its completion starts the
                // following one.
                mItems[mNextIdx++].BeginStory(false);
            }
            else
            {
                // With no stories added, this runs at once inside BeginSequence.
                mFinalAction?.Invoke(mFinalArg);
            }
        }
    }
}
