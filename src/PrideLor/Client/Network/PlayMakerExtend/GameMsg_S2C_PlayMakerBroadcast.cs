/*
 * Decodes a server broadcast for a PlayMaker state machine. It carries an int machine id, an event
 * name, and a set of string key/value parameters stored in m_FSM_ParamDataDic. Values are stored
 * as strings even though the dictionary's value type is object.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.PlayMakerExtend
{
    public class GameMsg_S2C_PlayMakerBroadcast : GameMsgBase
    {
        public string m_FSM_EventName = string.Empty;
        public int m_FSM_ID = 0;
        public Dictionary<string, object> m_FSM_ParamDataDic;
        public GameMsg_S2C_PlayMakerBroadcast()
            : base(GameMsgType.MSG_S2C_PlayMakerBroadcast)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FSM_ID = DataIn.GetInt();
            m_FSM_EventName = DataIn.GetPerfixString();
            if (m_FSM_ParamDataDic == null)
                m_FSM_ParamDataDic = new Dictionary<string, object>();
            // Dictionary.Add throws ArgumentException if a key repeats within the message. Because
            // the dictionary is not cleared, decoding twice into one instance with the same keys
            // also throws.
            ushort paramCount = DataIn.GetUShort();
            for (int j = 0; j < paramCount; ++j)
            {
                string strKey = DataIn.GetPerfixString();
                string strValue = DataIn.GetPerfixString();
                m_FSM_ParamDataDic.Add(strKey, strValue);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayMakerBroadcast();
        }
    }
}
