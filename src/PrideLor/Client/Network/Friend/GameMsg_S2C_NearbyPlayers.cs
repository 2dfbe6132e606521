/*
 * Decodes the nearby-players reply: the echoed m_LBSGetInfoType byte, then a ushort count of
 * NearbyPlayer records. Each record reads its own fixed field sequence from the shared buffer.
 */
using System;
using System.Collections.Generic;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_S2C_NearbyPlayers: GameMsgBase
    {
        public byte m_LBSGetInfoType;
        public List<NearbyPlayer> m_NearbyPlayers = new List<NearbyPlayer>();
        public GameMsg_S2C_NearbyPlayers() :
            base(GameMsgType.MSG_S2C_NearbyPlayers)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LBSGetInfoType = DataIn.GetByte();
            // The loop counts down from the decoded ushort, so a count of 0 reads no records.
            // Records are appended to the list created with the instance.
            for (ushort i = DataIn.GetUShort(); i > 0; i--)
            {
                NearbyPlayer tempPlayer = new NearbyPlayer();
                tempPlayer.doDecode(DataIn);
                m_NearbyPlayers.Add(tempPlayer);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NearbyPlayers();
        }
    }
   public class NearbyPlayer{
       public uint m_nRoleID;//用户角色ID
       public string m_strRoleName = string.Empty;//用户角色名
       public ushort m_nLevel = 1;//用户等级
       public ushort m_nVIPLevel;
       public byte m_nSex;//0:女生 1:男生
       public int m_nLine;//情侣该用户所在线路  ，不是情侣的话这个值 是0
       public Boolean isStranger;		//是否陌生人
       public float m_fDist; //distance
       public float m_fX;
       public float m_fY;
       public byte m_callTo;

       public void doDecode(NetReadBuffer DataIn)
       {
            this.m_nRoleID = DataIn.GetUInt();
            // The role name is read with GetPerfixString, so its length comes from the buffer, not
            // from a fixed size.
            this.m_strRoleName = DataIn.GetPerfixString();
            this.m_nLevel = DataIn.GetUShort();
            m_nVIPLevel = DataIn.GetUShort();
            this.m_nSex = DataIn.GetByte();
            this.m_nLine = DataIn.GetInt();
            m_fDist = DataIn.GetFloat();
            m_fX = DataIn.GetFloat();
            m_fY = DataIn.GetFloat();
            m_callTo = DataIn.GetByte();
            // isStranger is derived, not sent: it is true only when m_callTo is 0. For example,
            // m_callTo 0 gives true, and 1 or 2 gives false.
            isStranger = m_callTo==0 ? true:false;
       }
    }
}
