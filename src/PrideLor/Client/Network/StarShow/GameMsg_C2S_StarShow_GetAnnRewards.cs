/*
 * Requests the rewards of an agenda entry by its string id. doEncode writes a null id as an empty
 * string, so a string is always present.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 领取议程奖励 MSG_C2S_StarShow_GetAnnRewards
    /// </summary>
    public class GameMsg_C2S_StarShow_GetAnnRewards : GameMsgBase
    {
        public string m_StrID;

        public GameMsg_C2S_StarShow_GetAnnRewards()
            : base(GameMsgType.MSG_C2S_StarShow_GetAnnRewards)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(null == m_StrID ? string.Empty : m_StrID);
            return true;
        }
    }
}
