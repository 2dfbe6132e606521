using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;

/// <summary>
/// Sends a request in one call: makes the message, lets the caller fill it, sends it, and waits
/// (the wait UI) for the answers named.
/// </summary>
public static class MsgSender
{
    public static void SendMsg<T>(Callback<T> fill = null, params GameMsgType[] waitFor) where T : GameMsgBase, new()
    {
        T msg = new T();
        if (fill != null)
        {
            fill(msg);
        }
        NetworkMgr.SendMsg(msg);
        if (waitFor != null && waitFor.Length > 0)
        {
            MsgWaitMgr.StartWaiting(waitFor);
        }
    }

    /// <summary>
    /// As above; timeOutCB runs when the answers do not come in time.
    /// </summary>
    public static void SendMsg<T>(Callback<T> fill, Callback timeOutCB, params GameMsgType[] waitFor) where T : GameMsgBase, new()
    {
        T msg = new T();
        if (fill != null)
        {
            fill(msg);
        }
        NetworkMgr.SendMsg(msg);
        if (waitFor != null && waitFor.Length > 0)
        {
            MsgWaitMgr.StartWaiting(waitFor, timeOutCB);
        }
    }
}
