/*
 * Builds social-share messages: client requests encode a UI flag and an optional activity payload,
 * and server replies decode a tip string, studio rewards or first-share eligibility. Payload
 * classes derive from CActivitySocialShareDataBase, whose doEncode writes nothing.
 * GameMsg_C2S_ActivitySocialShare writes its flag and then lets the attached payload append its
 * own fields to the same buffer. ActivityMallShareData writes a counted list of cloth ids, while
 * ActivityStudioShareData writes a single int.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.Share
{  
   public class GameMsg_C2S_SocialShare:GameMsgBase
   {
       
       public GameMsg_C2S_SocialShare():base(GameMsgType.MSG_C2S_SocialShare){

       }
       /// <summary>
       /// The plain share request has no body; only the message type passed to the constructor
       /// identifies it.
       /// </summary>
       public override bool doEncode(NetWriteBuffer DataOut)
       {
           return true;
       }
   }

    public class GameMsg_S2C_SocialShare : GameMsgBase
    {
        public string m_strTip = string.Empty;

        public GameMsg_S2C_SocialShare()
            : base(GameMsgType.MSG_S2C_SocialShare)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Replaces the empty default with the prefixed string read from the buffer.
            m_strTip = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SocialShare(); }
    }

    public class CActivitySocialShareDataBase
    {
        public CActivitySocialShareDataBase()
        {
        }
        /// <summary>
        /// Virtual hook called by GameMsg_C2S_ActivitySocialShare.doEncode; this base version
        /// appends no bytes.
        /// </summary>
        public virtual void doEncode(NetWriteBuffer DataOut) { }
    }
    public class ActivityMallShareData : CActivitySocialShareDataBase
    {
        public List<uint> m_ListFittingCloth = new List<uint>();
        public ActivityMallShareData()
        {
        }
        /// <summary>
        /// Writes a ushort count and then each cloth id as a uint. For example, ids 101 and 102
        /// give the count 2 followed by 101 and 102, and an empty list gives only the count 0.
        /// </summary>
        public override void doEncode(NetWriteBuffer DataOut)
        {
           ushort listCount = (ushort)m_ListFittingCloth.Count;
           DataOut.PutUShort(listCount);
            for(int i = 0;i < m_ListFittingCloth.Count;i++)
           {
                DataOut.PutUInt(m_ListFittingCloth[i]);
            }
        }
    }
    public class ActivityStudioShareData : CActivitySocialShareDataBase
    {
        public int m_PlayerConut;
        // The studio's theme, as the studio screen gives it; the share carries the player count only.
        public byte m_StudioType;
        public ActivityStudioShareData()
        {
        }
        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_PlayerConut);
        }


       
    }
    public class GameMsg_C2S_ActivitySocialShare : GameMsgBase
    {
        public byte m_nUIFlag;

        public CActivitySocialShareDataBase m_SocialData;

        public GameMsg_C2S_ActivitySocialShare()
            : base(GameMsgType.MSG_C2S_ActivitySocialShare)
        { }

        /// <summary>
        /// The UI flag byte always comes first. With no payload attached, the message is just that
        /// byte. Otherwise the payload's fields follow directly, with no length or type marker, so
        /// nothing in the bytes tells one payload kind from another.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUIFlag);
            if (m_SocialData != null)
            {
                m_SocialData.doEncode(DataOut);
            }
            return true;
        }
    }

    public class GameMsg_S2C_ActivitySocialShare : GameMsgBase
    {
        public byte m_nUIFlag;
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();

        public GameMsg_S2C_ActivitySocialShare()
            : base(GameMsgType.MSG_S2C_ActivitySocialShare)
        { }

        /// <summary>
        /// Reads the UI flag, then a ushort count of RewardItemAndMoney records, each decoding
        /// itself from the same buffer. Records are appended to the list without clearing it first.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUIFlag = DataIn.GetByte();
            //studio
            ushort listSize = DataIn.GetUShort();
            for(int i = 0;i < listSize;i++)
            {
                RewardItemAndMoney item = new RewardItemAndMoney();
                item.doDecode(DataIn);
                m_ListStudioReward.Add(item);
            }
                return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ActivitySocialShare(); }
    }

    public class GameMsg_S2C_CanSocialShareFirst : GameMsgBase
    {
        public byte m_nUIFlag;
        public bool m_bCanDoFirstShare;
        public string m_sActivityName = string.Empty;

        public GameMsg_S2C_CanSocialShareFirst()
            : base(GameMsgType.MSG_S2C_CanSocialShareFirst)
        { }

        /// <summary>
        /// Layout is the flag byte, then a bool, then the activity name as a prefixed string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUIFlag = DataIn.GetByte();
            m_bCanDoFirstShare = DataIn.GetBool();
            m_sActivityName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_CanSocialShareFirst(); }
    }
    
}
