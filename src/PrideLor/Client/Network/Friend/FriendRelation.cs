/*
 * Two decoders for relation setup. FriendRelation reads an id, a length-prefixed name and a
 * ushort-counted list of ushort call ids. FriendCallInfo reads one call id, its name and a sex
 * byte.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// 好友关系
    /// </summary>
    public class FriendRelation
    {
        public ushort m_nRelationID;
        public string m_strRelationName;
        public List<ushort> m_FriendCallList;

        public FriendRelation()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRelationID = DataIn.GetUShort();
            m_strRelationName = DataIn.GetPerfixString();

            // Replaced on every decode; a count of 0 gives an empty list, never null.
            m_FriendCallList = new List<ushort>();
            var FriendCallNum = DataIn.GetUShort();
            for (var i = 0; i < FriendCallNum; i++)
            {
                var FriendCallID = DataIn.GetUShort();
                m_FriendCallList.Add( FriendCallID );
            }
        }
    }

    public class FriendCallInfo
    {
        public ushort m_FriendCallID;
        public string m_strCallName;
        public byte m_bSex;

        public FriendCallInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_FriendCallID = DataIn.GetUShort();
            m_strCallName = DataIn.GetPerfixString();
            m_bSex = DataIn.GetByte();
        }
    }
}
