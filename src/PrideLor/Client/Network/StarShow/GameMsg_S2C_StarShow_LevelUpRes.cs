/*
 * Decodes the model upgrade reply: a result byte cast to StarShowLevelUpRes, then one byte holding
 * the current level, so the level ranges from 0 to 255.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 形象升级返回 MSG_S2C_StarShow_ModelUpgradeRes
    /// </summary>
    public class GameMsg_S2C_StarShow_LevelUpRes : GameMsgBase
    {
        public StarShowLevelUpRes m_nResult;
        public byte m_nCurLevel;

        public GameMsg_S2C_StarShow_LevelUpRes()
            : base(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = (StarShowLevelUpRes)DataIn.GetByte();
            // Read after the result and stored whatever the result code says.
            m_nCurLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_LevelUpRes();
        }
    }
}
