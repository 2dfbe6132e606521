using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// The cloth effect feature's logic. Its replies are taken by the screens that sent the
    /// requests, so it registers nothing of its own yet.
    /// </summary>
    public class ClothEffectLogic : BaseLogic
    {
        public ClothEffectLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ClothEffectLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothEffectLogic(netObserver);
        }
    }
}
