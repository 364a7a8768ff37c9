using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;

namespace Utility
{
    /// <summary>
    /// Plays NAME.wav from the Sounds folder beside the exe. Each sound has its own player, so
    /// several may sound at once, and the list keeps each one until it ends or is stopped.
    /// </summary>
    public static class SoundManager
    {
        private static List<MediaPlayer> mPlayers = new List<MediaPlayer>();

        public static void StartSound(string aName)
        {
            MediaPlayer player = new MediaPlayer();
            player.MediaEnded += (sender, e) =>
            {
                player.Close();
                mPlayers.Remove(player);
            };
            player.Open(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sounds", aName + ".wav")));
            mPlayers.Add(player);
            player.Play();
        }

        public static void StopAllSounds()
        {
            foreach (MediaPlayer player in mPlayers)
            {
                player.Stop();
                player.Close();
            }
            mPlayers.Clear();
        }
    }
}
