// Stand-in for the media player's position. MonoGame DesktopGL's MediaPlayer.PlayPosition moves in 0.5 s steps
// (its decoded stream buffers), too coarse for the game's quarter-beat clock. The game's own MediaPlayer calls
// reach this class, which hands everything on to MonoGame's MediaPlayer and reports as PlayPosition the time
// the current song has been playing, kept through Play, Pause, Resume and Stop.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Media;

namespace BeatBlox
{
    public static class MediaPlayer
    {
        static readonly Stopwatch playing = new Stopwatch();

        public static TimeSpan PlayPosition
        {
            get { return playing.Elapsed; }
        }

        public static MediaState State
        {
            get { return Microsoft.Xna.Framework.Media.MediaPlayer.State; }
        }

        public static float Volume
        {
            get { return Microsoft.Xna.Framework.Media.MediaPlayer.Volume; }
            set { Microsoft.Xna.Framework.Media.MediaPlayer.Volume = value; }
        }

        public static void Play(Song song)
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Play(song);
            playing.Restart();
        }

        public static void Pause()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Pause();
            playing.Stop();
        }

        public static void Resume()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Resume();
            playing.Start();
        }

        public static void Stop()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            playing.Reset();
        }
    }
}
