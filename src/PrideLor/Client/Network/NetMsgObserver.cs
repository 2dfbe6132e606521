using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The processors one owner (a NetMonoBehaviour and the logics it hands the observer to) has
    /// registered. NetworkMgr gives each message to the observers that are enabled, and an observer
    /// calls every processor registered for the message's type, in the order they were added.
    /// </summary>
    public class NetMsgObserver
    {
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
            NetworkMgr.AddObserver(this);
        }

        public void Disable()
        {
            NetworkMgr.RemoveObserver(this);
        }

        internal void ProcessMsg(GameMsgBase Msg)
        {
            // A copy, so a processor may add processors while the message is handed out.
            NetMsgProcessorPair[] pairs = m_Processors.ToArray();
            for (int i = 0; i < pairs.Length; i++)
            {
                if (pairs[i].getMsgType() == Msg.MsgType)
                {
                    pairs[i].getProcessor()(Msg);
                }
            }
        }
    }
}
