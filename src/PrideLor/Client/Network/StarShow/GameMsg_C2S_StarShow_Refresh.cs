/*
 * Requests an update of the agenda. doEncode writes the single boolean m_IsFree, which the caller
 * must set before sending because it defaults to false.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 更新议程 MSG_C2S_StarShow_Refresh
    /// </summary>
    public class GameMsg_C2S_StarShow_Refresh : GameMsgBase
    {
        public bool m_IsFree;

        public GameMsg_C2S_StarShow_Refresh()
            : base(GameMsgType.MSG_C2S_StarShow_Refresh)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsFree);
            return true;
        }
    }
}
