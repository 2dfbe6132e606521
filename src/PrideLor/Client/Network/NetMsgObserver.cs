using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The processors one owner (a NetMonoBehaviour and the logics it hands the observer to) has
    /// registered. Each message NetworkMgr takes goes to the observers that are enabled, in the
    /// order they were enabled, and an observer calls every processor registered for the
    /// message's type, in the order they were added.
    /// </summary>
    public class NetMsgObserver
    {
        private static List<NetMsgObserver> s_Enabled = new List<NetMsgObserver>();

        private List<NetMsgProcessorPair> m_Processors = new List<NetMsgProcessorPair>();

        public void AddNetMsgProcessor(GameMsgType MsgType, NetMsgProcessor processor)
        {
            m_Processors.Add(new NetMsgProcessorPair(MsgType, processor));
        }

        public void ClearNetMsgProcessor()
        {
            m_Processors.Clear();
        }

        public void Enable()
        {
            if (!s_Enabled.Contains(this))
            {
                s_Enabled.Add(this);
            }
        }

        public void Disable()
        {
            s_Enabled.Remove(this);
        }

        /// <summary>
        /// Copies are walked, so a processor may enable, disable or add processors meanwhile.
        /// </summary>
        internal static void ProcessMsg(GameMsgBase Msg)
        {
            NetMsgObserver[] observers = s_Enabled.ToArray();
            for (int i = 0; i < observers.Length; i++)
            {
                NetMsgProcessorPair[] pairs = observers[i].m_Processors.ToArray();
                for (int j = 0; j < pairs.Length; j++)
                {
                    if (pairs[j].getMsgType() == Msg.MsgType)
                    {
                        pairs[j].getProcessor()(Msg);
                    }
                }
            }
        }
    }
}
