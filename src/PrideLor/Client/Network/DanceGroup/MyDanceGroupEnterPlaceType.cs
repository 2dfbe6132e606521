namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The places (m_ClickPlace) whose reply to GameMsg_C2S_RequestMyDanceGroup leads on to another
    /// scene: 3 is sent from the catwalk's message box, 4 from the catwalk quick entry.
    /// </summary>
    public enum MyDanceGroupEnterPlaceType : byte
    {
        CUTE_FAN_RUN_WAY = 3,
        ROOM = 4,
    }
}
