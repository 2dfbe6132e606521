/*
 * Routes two server replies into BusinessCardData: the card list to SetConfigs and the player's
 * unlocked and worn cards to SetCardInfo, each of which works the unlock tips out again, so the
 * replies may come in either order.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.BusinessCard;

namespace PrideLor.Client.Logic.BusinessCard
{
    /// <summary>
    /// 名片: the cards of the game and the main player's cards into BusinessCardData. The card
    /// editor takes the unlock and equip replies itself.
    /// </summary>
    public class BusinessCardLogic : BaseLogic
    {
        public BusinessCardLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BusinessCardConfig, OnBusinessCardConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BusinessCardRequireCardInfo, OnRequireCardInfo);
        }

        private void OnBusinessCardConfig(GameMsgBase msg)
        {
            // A message of another type casts to null and is then ignored.
            GameMsg_S2C_BusinessCardConfig res = msg as GameMsg_S2C_BusinessCardConfig;
            if (res != null)
            {
                BusinessCardData.SetConfigs(res.m_Configs);
            }
        }

        private void OnRequireCardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_BusinessCardRequireInfo res = msg as GameMsg_S2C_BusinessCardRequireInfo;
            if (res != null)
            {
                // Replaces the unlocked list and worn cards whole; a null equip becomes an empty
                // one.
                BusinessCardData.SetCardInfo(res.m_UnLockIndex, res.m_CurEquip);
            }
        }
    }
}
