/*
 * Describes one FSM event for network sync: an ID, an event name and named parameters. DoEncode
 * writes these as an int, a string, a ushort count and key/value string pairs.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;

public class PlayMakerFSMInfo
{
    public int m_FSM_ID;
    public string m_Fsm_EventName;
    private Dictionary<string, object> m_ParamDataDic = new Dictionary<string, object>();

    public PlayMakerFSMInfo(int id, string name)
    {
        m_FSM_ID = id;
        m_Fsm_EventName = name;
    }

    public void AddParamData(string dataName, object param)
    {
        // A repeated name is ignored, so the first value added for each key is the one kept.
        if (!m_ParamDataDic.ContainsKey(dataName))
        {
            m_ParamDataDic.Add(dataName, param);
        }
    }

    public object GetParamData(string keyName)
    {
        foreach (KeyValuePair<string, object> pair in m_ParamDataDic)
        {
            if (pair.Key == keyName)
            {
                return pair.Value;
            }
        }
        return null;
    }

    public void DoEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutInt(m_FSM_ID);
        DataOut.PutString(m_Fsm_EventName);
        ushort count = (ushort)m_ParamDataDic.Count;
        DataOut.PutUShort(count);
        foreach (KeyValuePair<string, object> pair in m_ParamDataDic)
        {
            DataOut.PutString(pair.Key);
            // Each value is sent as its ToString text, so a null value throws here.
            DataOut.PutString(pair.Value.ToString());
        }
    }
}
