/*
 * Routes the check-in network messages. RegistNetMessage adds two handlers to the observer given
 * at construction. The check-in info result is passed to SigninData.SetSigninInfo. The success
 * handler writes nothing to SigninData; it only broadcasts QuestFunction with 20, and no listener
 * is required. Messages that fail the cast are ignored.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.Signin {
    public class SigninLogic : BaseLogic {
        public SigninLogic(NetMsgObserver netObserver) : base(netObserver) { }

        public override void RegistNetMessage() {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult, OnGetCheckinInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, OnGetSignInSuc);
        }

        public static SigninLogic CreateLogic(NetMsgObserver netObserver) {
            return new SigninLogic(netObserver);
        }

        private void OnGetCheckinInfo(GameMsgBase msg) {
            GameMsg_S2C_GetCheckInInfoResult recvMsg = msg as GameMsg_S2C_GetCheckInInfoResult;
            if (recvMsg != null) {
                SigninData.SetSigninInfo(recvMsg);
            }
        }

        private void OnGetSignInSuc(GameMsgBase msg) {
            GameMsg_S2C_CheckInSuc recvMsg = msg as GameMsg_S2C_CheckInSuc;
            if (recvMsg != null) {
                // 自动领取后台没有推累积签到请求信息的更新，所以要自己发送一次
                Messenger<uint>.Broadcast(Common.LogicEvent.QuestFunction, 20u, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
