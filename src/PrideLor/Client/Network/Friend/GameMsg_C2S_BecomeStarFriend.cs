/*
 * Client-side star-friend messages. Each C2S class holds request fields and writes them in
 * doEncode. Each S2C class reads a server reply or notice into public fields in doDecode. Requests
 * and replies pair by name: Become, Accept, Invite, Cancel and Progress. The buffers carry no
 * field tags, so every read and write must follow the server's field order exactly; one misplaced
 * read shifts every value after it. The config message and some replies hold counted lists, and
 * each list element decodes itself from the same buffer, moving the read position forward.
 */
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class GameMsg_C2S_BecomeStarFriend : GameMsgBase
    {
        public uint m_RoleId;

		public GameMsg_C2S_BecomeStarFriend() : 
			base(GameMsgType.MSG_C2S_BecomeStarFriend)
		{ }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The payload is the target role id alone.
			DataOut.PutUInt(m_RoleId);
			return true;
		}
    }

    public class GameMsg_S2C_BecomeStarFriend : GameMsgBase
    {
        public uint m_RoleId;
        public SetStarFlagError m_Error;

        public GameMsg_S2C_BecomeStarFriend() :
            base(GameMsgType.MSG_S2C_BecomeStarFriend)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_RoleId = DataIn.GetUInt();
            // The byte is cast to SetStarFlagError without a range check, so an unlisted byte
            // value becomes an enum value with no named member.
            m_Error = (SetStarFlagError)DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_S2C_BecomeStarNotifyFriend : GameMsgBase
    {
        public uint m_RoleId;

        public GameMsg_S2C_BecomeStarNotifyFriend() :
            base(GameMsgType.MSG_S2C_BecomeStarNotifyFriend)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            return true;
        }
    }

    public class GameMsg_C2S_AcceptStarFriend : GameMsgBase
    {
        public uint m_RoleId;
        public bool m_IsAgreed;

        public GameMsg_C2S_AcceptStarFriend() :
            base(GameMsgType.MSG_C2S_AcceptStarFriend)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The role id goes first and the m_IsAgreed answer second; the reply decodes a role id
            // and a bool too, but after its error byte.
            DataOut.PutUInt(m_RoleId);
            DataOut.PutBool(m_IsAgreed);
            return true;
        }
    }

    public class GameMsg_S2C_AcceptStarFriend : GameMsgBase
    {
        public AcceptStarFlagError m_Error;
        public uint   m_RoleId;
        public bool   m_IsAgreed;

        public GameMsg_S2C_AcceptStarFriend() :
            base(GameMsgType.MSG_S2C_AcceptStarFriend)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This reply reads the error byte before the role id, while the Become reply reads the
            // role id first, so each reply's order must be kept separately.
            m_Error = (AcceptStarFlagError)DataIn.GetByte();
            m_RoleId = DataIn.GetUInt();
            m_IsAgreed = DataIn.GetBool();
            return true;
        }
    }

    public class GameMsg_S2C_AcceptStarNotifyFriend : GameMsgBase
    {
        public uint m_RoleId;
        public bool m_IsAgreed;

        public GameMsg_S2C_AcceptStarNotifyFriend() :
            base(GameMsgType.MSG_S2C_AcceptStarNotifyFriend)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_IsAgreed = DataIn.GetBool();
            return true;
        }
    }

    public class GameMsg_C2S_InviteStarFriend : GameMsgBase
    {
        public StarFriendInviteType m_InviteType;
        public List<uint>           m_RoleIds;

        public GameMsg_C2S_InviteStarFriend() :
            base(GameMsgType.MSG_C2S_InviteStarFriend)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Layout: one invite-type byte, a ushort count, then that many uint role ids.
            DataOut.PutByte((byte)m_InviteType);
            // The list must be non-null, and its size must stay below 65536. At 65536 entries the
            // count written wraps to 0, yet the loop still writes all 65536 ids.
            DataOut.PutUShort((ushort)m_RoleIds.Count);
            for (int i = 0; i < m_RoleIds.Count; ++i)
            {
                DataOut.PutUInt(m_RoleIds[i]);
            }
            return true;
        }
    }

    public class GameMsg_S2C_InviteStarFriend : GameMsgBase
    {
        public InviteStarError m_Error;
        public List<uint>      m_RoleIds;

        public GameMsg_S2C_InviteStarFriend() :
            base(GameMsgType.MSG_S2C_InviteStarFriend)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = (InviteStarError)DataIn.GetByte();
            // The count both sizes the list and bounds the loop. A count of 0 leaves m_RoleIds
            // empty, not null.
            ushort count = DataIn.GetUShort();
            m_RoleIds = new List<uint>(count);
            for (int i = 0; i < count; ++i)
            {
                m_RoleIds.Add(DataIn.GetUInt());
            }
            return true;
        }
    }

    public class GameMsg_C2S_CancelStarFriend : GameMsgBase
    {
        public uint m_RoleId;

        public GameMsg_C2S_CancelStarFriend() :
            base(GameMsgType.MSG_C2S_CancelStarFriend)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }

    public class GameMsg_S2C_CancelStarFriend : GameMsgBase
    {
        public uint m_RoleId;
        public CancleStarError m_Error;

        public GameMsg_S2C_CancelStarFriend() :
            base(GameMsgType.MSG_S2C_CancelStarFriend)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_Error = (CancleStarError)DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_StarFriendProgress : GameMsgBase
    {
        public uint m_RoleId;

        public GameMsg_C2S_StarFriendProgress() :
            base(GameMsgType.MSG_C2S_StarFriendProgress)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }

    public class GameMsg_S2C_StarFriendProgress : GameMsgBase
    {
        public List<StarFriendProgress> m_ProgressData;
        public uint m_RoleId;

        public GameMsg_S2C_StarFriendProgress() :
            base(GameMsgType.MSG_S2C_StarFriendProgress)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The progress entries come before the role id. Each StarFriendProgress.doDecode must
            // consume exactly its own bytes, or the uint read after the loop lands on the wrong
            // data.
            ushort count = DataIn.GetUShort();
            m_ProgressData = new List<StarFriendProgress>(count);
            StarFriendProgress theProgress = null;
            for (int i = 0; i < count; ++i)
            {
                theProgress = new StarFriendProgress();
                theProgress.doDecode(DataIn);
                m_ProgressData.Add(theProgress);
            }
            m_RoleId = DataIn.GetUInt();

            return true;
        }
    }

    public class GameMsg_S2C_StarFriendConfig : GameMsgBase
    {
        public uint m_LwStarLeftNum;
        public uint m_LwStarTotalNum;
        public uint m_LanternLeftNum;
        public uint m_LanternTotalNum;
        public List<StarFriendCondition> m_ConditionData;
        public List<StarFriendDegreeCondition> m_EffectData;

        public GameMsg_S2C_StarFriendConfig() :
            base(GameMsgType.MSG_S2C_StarFriendConfig)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			//道具
			m_LwStarLeftNum = DataIn.GetUInt();
			m_LwStarTotalNum = DataIn.GetUInt();
			m_LanternLeftNum = DataIn.GetUInt();
			m_LanternTotalNum = DataIn.GetUInt();

            //条件
            ushort conditionCount = DataIn.GetUShort();
            // The list is created with the decoded count as capacity. A count of 0 gives an empty
            // list.
            m_ConditionData = new List<StarFriendCondition>(conditionCount);
            StarFriendCondition tempCondition = null;
            for (int i = 0; i < conditionCount; ++i)
            {
                tempCondition = new StarFriendCondition();
                tempCondition.doDecode(DataIn);
                m_ConditionData.Add(tempCondition);
            }
            //效果
            StarFriendDegreeCondition tempEffect = null;
            // This count can only be read once every condition entry has been decoded, because it
            // follows them in the buffer.
            ushort effectCount = DataIn.GetUShort();
            m_EffectData = new List<StarFriendDegreeCondition>(effectCount);
            for (int i = 0; i < effectCount; ++i)
            {
                tempEffect = new StarFriendDegreeCondition();
                tempEffect.doDecode(DataIn);
                m_EffectData.Add(tempEffect);
            }
            return true;
        }
    }

}
