/*
 * Registers handlers for four amusement replies. Each one casts with as, drops messages of other
 * types and passes the result to AmusementData. A failed seat change instead has its error string
 * looked up through SystemTips.GetTipsContent and shown in an OK tips box.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// 游乐园: the amusement replies that the amusement screens do not take themselves.
    /// </summary>
    public class AmusementLogic : BaseLogic
    {
        public AmusementLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static AmusementLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new AmusementLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            // These are added after the base registration.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateFail, OnChangeRoomPosStateFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PickUpItemRes, OnPickUpItemRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CollisionConfig, OnCollisionConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusementRecommendInteractResult, OnRecommendInteractResult);
        }

        /// <summary>
        /// The interactions recommended for the amusement room's interaction menu (the room's own
        /// are RoomLogic's).
        /// </summary>
        private void OnRecommendInteractResult(GameMsgBase msg)
        {
            GameMsg_S2C_AmusementRecommendInteractResult res = msg as GameMsg_S2C_AmusementRecommendInteractResult;
            if (res != null)
            {
                // Only the list of interaction infos is passed on.
                AmusementData.SyncInteractRecommend(res.m_listInteractActionInfo);
            }
        }

        private void OnChangeRoomPosStateFail(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeAmuseRoomPosStateFail res = msg as GameMsg_S2C_ChangeAmuseRoomPosStateFail;
            if (res != null)
            {
                // The error text is looked up first, so the box shows whatever GetTipsContent
                // returns for m_strError.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
            }
        }

        private void OnPickUpItemRes(GameMsgBase msg)
        {
            GameMsg_S2C_PickUpItemRes res = msg as GameMsg_S2C_PickUpItemRes;
            if (res != null)
            {
                // The whole reply goes to AmusementData, not one field of it.
                AmusementData.PickUpItem(res);
            }
        }

        private void OnCollisionConfig(GameMsgBase msg)
        {
            // The collision config arrives in the class named C2S; it is built for MSG_S2C_CollisionConfig.
            GameMsg_C2S_AmuseCollisionConfig res = msg as GameMsg_C2S_AmuseCollisionConfig;
            if (res != null)
            {
                // Only m_Config is passed on.
                AmusementData.OnProcessCollisionConfig(res.m_Config);
            }
        }
    }
}
