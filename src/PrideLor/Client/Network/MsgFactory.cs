using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Builds an empty message for a message type, from the creators MsgFactoryBuilder.BuilderFactory
    /// registers. A type with no creator gives null; a type registered twice keeps the later
    /// creator and logs an error.
    /// </summary>
    public static class MsgFactory
    {
        private static Dictionary<GameMsgType, CallbackReturn<GameMsgBase>> m_FactoryDic = new Dictionary<GameMsgType, CallbackReturn<GameMsgBase>>();

        public static void AddProductLine(CallbackReturn<GameMsgBase> creator, GameMsgType type)
        {
            if (m_FactoryDic.ContainsKey(type))
            {
                Debug.LogError("register repeat message create func, msg type: " + type);
            }
            m_FactoryDic[type] = creator;
        }

        public static GameMsgBase CreateMsg(GameMsgType type)
        {
            CallbackReturn<GameMsgBase> creator = null;
            if (m_FactoryDic.TryGetValue(type, out creator))
            {
                return creator();
            }
            return null;
        }
    }
}
