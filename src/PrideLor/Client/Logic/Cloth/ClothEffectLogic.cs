using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// The cloth effect feature's logic: keeps the main player's cloth effect suits, as the server
    /// syncs them, for the theme room checks. Its other replies are taken by the screens that sent
    /// the requests.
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

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo, OnSyncClothEffectTransformInfo);
        }

        private void OnSyncClothEffectTransformInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncClothEffectTransformInfo res = msg as GameMsg_S2C_SyncClothEffectTransformInfo;
            if (res != null)
            {
                ThemeCheckBase.SuitList = res.mListSuitInfo;
            }
        }
    }
}
