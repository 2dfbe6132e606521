using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The special mall's logic. The limited-edition, group-buying and auction replies carry no
    /// content the client can read yet, so it registers nothing of its own; MallSpecialData keeps
    /// the sale state the special mall's pages read and counts its countdown down.
    /// </summary>
    public class MallSpecialLogic : BaseLogic
    {
        public MallSpecialLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MallSpecialLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MallSpecialLogic(netObserver);
        }
    }
}
