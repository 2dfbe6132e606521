using PrideLor.Client.Network;
using PrideLor.Client.Network.NewGuide;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// 新手引导: the guide step, the unlocked functions and the guide reward into NewGuideData, and
    /// the guide step request that the guide manager sends. The screens that also take the guide
    /// step only read NewGuideData, and entering the world waits for it.
    /// </summary>
    public class NewGudieLogic : BaseLogic
    {
        public NewGudieLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static NewGudieLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new NewGudieLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GuideStepRes, OnGuideStepRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AllUnlockFuncdata, OnAllUnlockFuncData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ShowUnlockFunc, OnShowUnlockFunc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetGuideReward, OnGetGuideReward);
        }

        /// <summary>
        /// Tells the server which step of a guide the player has reached.
        /// </summary>
        public static void SendGuideState(byte guideID, byte index)
        {
            GameMsg_C2S_GuideStep msg = new GameMsg_C2S_GuideStep();
            msg.m_GuideID = guideID;
            msg.m_nIndex = index;
            NetworkMgr.SendMsg(msg);
        }

        private void OnGuideStepRes(GameMsgBase msg)
        {
            GameMsg_S2C_GuideStepRes res = msg as GameMsg_S2C_GuideStepRes;
            if (res != null)
            {
                NewGuideData.InitNewGuideData(res);
            }
        }

        private void OnAllUnlockFuncData(GameMsgBase msg)
        {
            GameMsg_S2C_AllUnlockFuncdata res = msg as GameMsg_S2C_AllUnlockFuncdata;
            if (res != null)
            {
                NewGuideData.InitUnlockData(res);
            }
        }

        private void OnShowUnlockFunc(GameMsgBase msg)
        {
            GameMsg_S2C_ShowUnlockFunc res = msg as GameMsg_S2C_ShowUnlockFunc;
            if (res != null)
            {
                NewGuideData.RefreshUnlockDic(res);
            }
        }

        private void OnGetGuideReward(GameMsgBase msg)
        {
            GameMsg_S2C_GetGuideReward res = msg as GameMsg_S2C_GetGuideReward;
            if (res != null)
            {
                NewGuideData.ShowGuideReward(res);
            }
        }
    }
}
