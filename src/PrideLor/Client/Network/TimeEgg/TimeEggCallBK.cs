namespace PrideLor.Client.Network.TimeEgg
{
    /// <summary>
    /// Called when a time egg's time is up.
    /// </summary>
    public delegate void TimeEggCallBK();
}
