namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Where a GameMsg_C2S_RequestMyDanceGroup comes from (its m_ClickPlace): 1 the personal board,
    /// 3 the catwalk, 4 the catwalk room; the world map is the one left.
    /// </summary>
    public enum eDanceGroupPlace : byte
    {
        eDGP_World = 2,
    }
}
