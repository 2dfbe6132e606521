using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activeness
{
    /// <summary>
    /// Puts the activeness values and reward states from the server into ActivenessData; the
    /// activeness screen redraws from it on the same replies.
    /// </summary>
    public class ActivenessLogic : BaseLogic
    {
        public ActivenessLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ActivenessLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ActivenessLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, OnGetActivenessData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, OnGetActivenessReward);
        }

        private void OnGetActivenessData(GameMsgBase msg)
        {
            ActivenessData.GetActivenessDataRes(msg as GameMsg_S2C_GetActivenessDataRes);
        }

        private void OnGetActivenessReward(GameMsgBase msg)
        {
            ActivenessData.GetActivenessRewardRes(msg as GameMsg_S2C_GetActivenessRewardRes);
        }
    }
}
