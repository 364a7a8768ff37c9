using System;
using System.Windows.Threading;

namespace StopGame
{
    public static class DelayedAction
    {
        /// <summary>
        /// Runs aAction once, with aArg, on the calling (UI) thread after aMilliseconds.
        /// </summary>
        public static void DelayedCall(Action<object> aAction, object aArg, int aMilliseconds)
        {
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(aMilliseconds) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                aAction(aArg);
            };
            timer.Start();
        }
    }
}
