using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The VIP activation rules, recharge needed to days given (a ushort count of int pairs), then
    /// whether to show the first tip and whether the rules were shown.
    /// </summary>
    public class GameMsg_S2C_GetActiveVipRule : GameMsgBase
    {
        public Dictionary<int, int> m_ActiveVipInfoDic = new Dictionary<int, int>();
        public bool m_NeedShowTips;
        public bool m_HasShowRules;

        public GameMsg_S2C_GetActiveVipRule()
            : base(GameMsgType.MSG_S2C_GetActiveVipRule)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort cnt = DataIn.GetUShort();
            for (ushort i = 0; i < cnt; i++)
            {
                int needMoney = DataIn.GetInt();
                m_ActiveVipInfoDic[needMoney] = DataIn.GetInt();
            }
            m_NeedShowTips = DataIn.GetBool();
            m_HasShowRules = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActiveVipRule();
        }
    }
}
