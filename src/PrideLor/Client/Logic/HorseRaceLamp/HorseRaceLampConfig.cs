namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// How the lamp plays one kind of announcement, by skin, play mode and priority.
    /// </summary>
    public class HorseRaceLampConfig
    {
        public byte m_Skin;
        public byte m_PlayMode;
        public int m_Priority;
    }
}
