/*
 * Handles one reply, the info center's answer to a request by ID. Each info it lists is added to
 * MsgBoxData in the order received.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// 消息盒子: the info center's notices asked for by id are cached in MsgBoxData.
    /// </summary>
    public class MsgBoxLogic : BaseLogic
    {
        public MsgBoxLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static MsgBoxLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MsgBoxLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnInfoCenterGetIDRes);
        }

        private void OnInfoCenterGetIDRes(GameMsgBase msg)
        {
            GameMsg_S2C_InfoCenterGetIDRes res = msg as GameMsg_S2C_InfoCenterGetIDRes;
            if (res != null)
            {
                // An empty list adds nothing. Entries are passed on one by one without filtering
                // duplicates here.
                for (int i = 0; i < res.m_listInfos.Count; ++i)
                {
                    MsgBoxData.AddSnsInfo(res.m_listInfos[i]);
                }
            }
        }
    }
}
