/*
 * Builds the client request that cancels a locked agenda entry. The entry is named by its string
 * id, which doEncode writes as the only payload.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 取消锁定议程 MSG_C2S_StarShow_CancelLockedAnn
    /// </summary>
    public class GameMsg_C2S_StarShow_CancelLockedAnn : GameMsgBase
    {
        public string m_StrId;

        public GameMsg_C2S_StarShow_CancelLockedAnn()
            : base(GameMsgType.MSG_C2S_StarShow_CancelLockedAnn)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_StrId);
            return true;
        }
    }
}
