namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// Missing from the first commit and written from its callers: how the lamp plays one kind of
    /// announcement, by skin, play mode and priority.
    /// </summary>
    public class HorseRaceLampConfig
    {
        public byte m_Skin;
        public byte m_PlayMode;
        public int m_Priority;
    }
}
