using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团. MainLogic takes the replies about the player's own group; the group list, search and
    /// create replies have no screen or data class in the tree to take them yet.
    /// </summary>
    public class DanceGroupLogic : BaseLogic
    {
        public DanceGroupLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
