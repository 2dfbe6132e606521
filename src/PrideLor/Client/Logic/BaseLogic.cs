using PrideLor.Client.Network;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// Base of the feature logics: keeps the observer on which a logic registers the server
    /// messages of its feature in RegistNetMessage.
    /// </summary>
    public class BaseLogic
    {
        private NetMsgObserver m_NetObserver;

        protected NetMsgObserver NetObserver
        {
            get { return m_NetObserver; }
        }

        public BaseLogic(NetMsgObserver netObserver)
        {
            m_NetObserver = netObserver;
        }

        public virtual void RegistNetMessage()
        {
        }
    }
}
