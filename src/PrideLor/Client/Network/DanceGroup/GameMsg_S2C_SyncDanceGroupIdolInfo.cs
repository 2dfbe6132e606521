/*
 * Reads one idol's state by handing the whole buffer to DanceGroupIdolInfo.doDecode; the field is
 * created up front, so it is never null, and this class has no CreateMsg factory.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// One idol as it stands now.
    /// </summary>
    public class GameMsg_S2C_SyncDanceGroupIdolInfo : GameMsgBase
    {
        public DanceGroupIdolInfo m_danceGroupIdolInfo = new DanceGroupIdolInfo();

        public GameMsg_S2C_SyncDanceGroupIdolInfo()
            : base(GameMsgType.MSG_S2C_SyncDanceGroupIdolInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_danceGroupIdolInfo.doDecode(DataIn);
            return true;
        }
    }
}
