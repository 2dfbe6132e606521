/*
 * Friend-call messages. The two requests, DoCallToFriend and CallInfoReq, declare no payload
 * fields. The DoCall reply decodes a single result byte. The call-info reply decodes a fixed
 * record of counters and a mode flag.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_C2S_DoCallToFriend : GameMsgBase
    {
        public GameMsg_C2S_DoCallToFriend() :
            base(GameMsgType.MSG_C2S_DoCallToFriend)
        {
        }
    }

   public class GameMsg_S2C_DoCallToFriend : GameMsgBase
   {
       /// <summary>
       /// Filled from one byte cast to DoCallResult; an unlisted byte keeps its number with no
       /// named member.
       /// </summary>
       public DoCallResult m_Error;
       public GameMsg_S2C_DoCallToFriend() :
           base(GameMsgType.MSG_S2C_DoCallToFriend)
       {
       }

       public override bool doDecode(NetReadBuffer DataIn)
       {
           //通用
           m_Error = (DoCallResult)DataIn.GetByte();
           return true;
       }
   }

    public class GameMsg_C2S_CallInfoReq : GameMsgBase
    {
        public GameMsg_C2S_CallInfoReq() :
            base(GameMsgType.MSG_C2S_CallInfoReq)
        {
        }
    }

    public class GameMsg_S2C_CallInfoRes : GameMsgBase
    {
        public uint m_BeCalledNum;		//被呼次数
        public uint m_DoCallNum;		//呼朋友求现次数
        public bool m_State;			//是否开启被动模式
        public ushort m_BeCalledMaxNum;	//今天最大被呼救次数
        public GameMsg_S2C_CallInfoRes() :
            base(GameMsgType.MSG_S2C_CallInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fixed read order: two uints, a bool, then a ushort. The ushort type caps
            // m_BeCalledMaxNum at 65535.
            m_BeCalledNum = DataIn.GetUInt();
            m_DoCallNum = DataIn.GetUInt();
            m_State = DataIn.GetBool();
            m_BeCalledMaxNum = DataIn.GetUShort();

            return true;
        }
    }

}
