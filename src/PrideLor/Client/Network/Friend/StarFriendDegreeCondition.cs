/*
 * Decodes one star-level condition: a ushort star count, a uint effect, a length-prefixed tip, and
 * a ushort-counted list of int condition values.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// 契合度星级条件
    /// </summary>
    public class StarFriendDegreeCondition
    {
        public ushort m_StarNum;
        public uint m_Effect;
        public string m_Tip;
        public List<int> m_ConditionList;

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_StarNum = DataIn.GetUShort();
            this.m_Effect = DataIn.GetUInt();
            this.m_Tip = DataIn.GetPerfixString();
            ushort nNum = DataIn.GetUShort();
            // The capacity is preset to the count, which stays between 0 and 65535; a count of 0
            // gives an empty list.
            this.m_ConditionList = new List<int>(nNum);
            for (int i = 0; i < nNum; i++)
            {
                this.m_ConditionList.Add(DataIn.GetInt());
            }
        }
    }
}
