/*
 * Level data reply. doDecode replaces m_LevelInfo with a new FairyLevelInfo that reads the entire
 * body from the buffer, so changes to the layout belong in FairyLevelInfo.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送精灵乐园关卡信息
    /// </summary>
    public class GameMsg_S2C_FairyLevelInfo : GameMsgBase
    {
        public FairyLevelInfo m_LevelInfo;

        public GameMsg_S2C_FairyLevelInfo()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_LevelInfo = new FairyLevelInfo();
            this.m_LevelInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyLevelInfo();
        }
    }
}
