/*
 * Has two handlers: the refresh writes the server's fashion value into the main player's RoleAttr,
 * and the old-player notice sets a flag in FashionValueData.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Logic.FashionValue
{
    /// <summary>
    /// Puts the fashion value the server recomputes into the main player's attributes.
    /// </summary>
    public class FashionValueLogic : BaseLogic
    {
        public FashionValueLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static FashionValueLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FashionValueLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshFashionValue, OnRefreshFashionValue);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OldPlayerFashionTips, OnOldPlayerFashionTips);
        }

        /// <summary>
        /// The message's content is never read; its type alone sets the flag, and nothing here
        /// clears it.
        /// </summary>
        private void OnOldPlayerFashionTips(GameMsgBase msg)
        {
            FashionValueData.NeedFirstFashionTips = true;
        }

        private void OnRefreshFashionValue(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshFashionValue res = msg as GameMsg_S2C_RefreshFashionValue;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // With no main player or no RoleAttr yet, the value is dropped, not kept for later.
            if (res != null && mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                mainPlayer.RoleAttr.FashionValue = res.m_nFashionValue;
            }
        }
    }
}
