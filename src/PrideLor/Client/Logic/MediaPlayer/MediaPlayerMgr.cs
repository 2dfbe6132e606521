using UnityEngine;

namespace PrideLor.Client.Logic.MediaPlayer
{
    /// <summary>
    /// The background music player: the screen it is docked in, whether the music plays or is
    /// paused, and its volume. Nothing is heard, since the engine stand-in has no sound.
    /// </summary>
    public class MediaPlayerMgr
    {
        private static Transform s_Dock = null;
        private static bool s_bPlaying = false;
        private static bool s_bPaused = false;
        private static float s_fVolume = 1f;

        /// <summary>
        /// Docks the player in a screen; null leaves it docked nowhere.
        /// </summary>
        public static void AttachMedia(Transform dock)
        {
            s_Dock = dock;
        }

        public static void DettachMedia()
        {
            s_Dock = null;
        }

        public static void StartMusic()
        {
            s_bPlaying = true;
            s_bPaused = false;
        }

        public static void StopMusic()
        {
            s_bPlaying = false;
            s_bPaused = false;
        }

        public static void Pause()
        {
            s_bPaused = true;
        }

        public static void Resume()
        {
            s_bPaused = false;
        }

        public static void SetVolume(float volume)
        {
            s_fVolume = volume;
        }
    }
}
