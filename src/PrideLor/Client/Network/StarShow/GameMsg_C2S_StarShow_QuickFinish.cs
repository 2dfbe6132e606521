/*
 * Requests immediate completion of the agenda entry whose string id is in m_StrID. doEncode
 * substitutes an empty string when that id is null.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 立即完成 MSG_C2S_StarShow_QuickFinish
    /// </summary>
    public class GameMsg_C2S_StarShow_QuickFinish : GameMsgBase
    {
        public string m_StrID;

        public GameMsg_C2S_StarShow_QuickFinish()
            : base(GameMsgType.MSG_C2S_StarShow_QuickFinish)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(null == m_StrID ? string.Empty : m_StrID);
            return true;
        }
    }
}
