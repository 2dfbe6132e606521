/*
 * Starts or stops the message-wait state by broadcasting MSGWAIT_START with the awaited message
 * types and an optional timeout callback, or by broadcasting MSGWAIT_STOP. Every overload ends in
 * the array-and-callback form, passing null when no callback is given, and both broadcasts require
 * a listener.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Logic.Loading
{
    public class MsgWaitMgr
    {
        public static void StartWaiting(GameMsgType msgWaiting)
        {
            StartWaiting(new GameMsgType[] { msgWaiting });
        }

        public static void StartWaiting(GameMsgType msgWaiting, Callback timeOutCB)
        {
            StartWaiting(new GameMsgType[] { msgWaiting }, timeOutCB);
        }

        public static void StartWaiting(params GameMsgType[] msgWaiting)
        {
            StartWaiting(msgWaiting, null);
        }

        public static void StartWaiting(GameMsgType[] arMsgWaiting, Callback timeOutCB)
        {
            Messenger<GameMsgType[], Callback>.Broadcast("MSGWAIT_START", arMsgWaiting, timeOutCB, MessengerMode.REQUIRE_LISTENER);
        }

        public static void StopWaiting()
        {
            Messenger.Broadcast("MSGWAIT_STOP", MessengerMode.REQUIRE_LISTENER);
        }

    }
}
