using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.MediaPlayer
{
    /// <summary>
    /// The player's background-music setting, sent in the "BGM" block of the create-role message as
    /// a bool (play or not); kept until the connection closes.
    /// </summary>
    public static class MediaPlayerData
    {
        public static bool PlayMusic { get; private set; }

        public static void SerializeMedia(NetReadBuffer dataIn)
        {
            PlayMusic = dataIn != null && dataIn.GetBool();
        }

        public static void DestroyMediaData()
        {
            PlayMusic = false;
        }
    }
}
