/*
 * Defines the guide and feature-unlock messages exchanged with the server. The client sends a
 * guide step as two bytes. The server replies with the guide state and a parameter list. It
 * separately sends guide rewards, the lock state of function types at login, and unlock notices
 * with descriptions. Each decode reads fields in a fixed order from a NetReadBuffer, and lists
 * arrive as a ushort count followed by that many elements, so field order here must match the wire
 * layout exactly.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.NewGuide
{
    public class GameMsg_C2S_GuideStep : GameMsgBase
    {
        public byte m_GuideID;    //新手引导Id
        public byte m_nIndex;  //步骤索引 1 换滑板 2 换装
        public GameMsg_C2S_GuideStep()
            : base(GameMsgType.MSG_C2S_GuideStep)
        {
        }

        /// <summary>
        /// The wire layout is the guide id byte followed by the step index byte, two bytes in all;
        /// swapping the two PutByte calls changes what the receiver reads.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_GuideID);
            DataOut.PutByte(m_nIndex);
            return true;
        }
    }

    public class GameMsg_S2C_GuideStepRes : GameMsgBase
    {
        public bool m_IsCompleteNewGuide; //是否完成新手引导
        public byte m_CurNewGuideID; //当前玩家正在新手引导的id
        public List<uint> m_ParamList = null; //检查解锁功能时要用到的参数 
        public GameMsg_S2C_GuideStepRes()
            : base(GameMsgType.MSG_S2C_GuideStepRes)
        {
        }
        /// <summary>
        /// Layout is a bool completion flag, a byte current guide id, a ushort count, then that
        /// many uints. m_ParamList is replaced by a new list on every decode, so a reused instance
        /// holds only the latest parameters. A count of 0 leaves an empty list rather than null.
        /// Example: count 2 followed by 5 and 9 gives m_ParamList = [5, 9].
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsCompleteNewGuide = DataIn.GetBool();
            m_CurNewGuideID = DataIn.GetByte();
            m_ParamList = new List<uint>();

            ushort nCount = DataIn.GetUShort();
            uint param = 0;
            for (int i = 0; i < nCount;++i )
            {
                param = DataIn.GetUInt();
                m_ParamList.Add(param);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GuideStepRes();
        }
    }

    /// <summary>
    /// 领取新手引导奖励
    /// </summary>
    public class GameMsg_S2C_GetGuideReward : GameMsgBase
    {
        public uint m_Exp;
        public RewardItem m_Reward = new RewardItem();

        public GameMsg_S2C_GetGuideReward()
            : base(GameMsgType.MSG_S2C_GetGuideReward)
        {
        }

        /// <summary>
        /// The reward is decoded before the experience uint, matching the wire order. m_Reward is
        /// the instance created with the message and is filled in place rather than replaced.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Reward.doDecode(DataIn);
            m_Exp = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetGuideReward();
        }
    }
    /// <summary>
    /// 登录时解锁功能数据
    /// </summary>
    public class GameMsg_S2C_AllUnlockFuncdata : GameMsgBase
    {
        public List<AllUnlockFuncInfo> m_FuncInfolist = new List<AllUnlockFuncInfo>();
        public GameMsg_S2C_AllUnlockFuncdata()
            : base(GameMsgType.MSG_S2C_AllUnlockFuncdata)
        {
        }

        /// <summary>
        /// Reads a ushort count, then each AllUnlockFuncInfo decodes its own uint type and bool
        /// lock flag back to back. Entries are appended to the list created with the message, which
        /// is not cleared here.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            AllUnlockFuncInfo info = null;
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount;++i )
            {
                info = new AllUnlockFuncInfo();
                info.DoDecode(DataIn);
                m_FuncInfolist.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AllUnlockFuncdata();
        }
    }

    /// <summary>
    /// 解锁功能冒泡提示
    /// </summary>
	public class GameMsg_S2C_ShowUnlockFunc  : GameMsgBase
    {
        public List<UnlockFuncInfo> m_NeedUnLockFunc = new List<UnlockFuncInfo>();
        public GameMsg_S2C_ShowUnlockFunc()
            : base(GameMsgType.MSG_S2C_ShowUnlockFunc)
        {
        }

        /// <summary>
        /// Same pattern as the unlock-data message: a ushort count, then records of a uint type and
        /// a description, appended to the list created with the message.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            UnlockFuncInfo info = null;
            ushort nCount = DataIn.GetUShort();
            for (int i=0;i<nCount ;++i )
            {
                info = new UnlockFuncInfo();
                info.DoDecode(DataIn);
                m_NeedUnLockFunc.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ShowUnlockFunc();
        }
    }

    /// <summary>
    /// 等级解锁数据结构
    /// </summary>
    public class LevelUnlockInfo
    {
        public List<uint> m_FunctionID = new List<uint>();
        public List<string> m_Describe = new List<string>();
    }
    /// <summary>
    /// 解锁功能冒泡提示
    /// </summary>
    public class UnlockFuncInfo
    {
        public uint m_FunctionType;
        public string m_Description;

        /// <summary>
        /// Reads the uint function type first, then the description through GetPerfixString; this
        /// is the per-record layout inside GameMsg_S2C_ShowUnlockFunc.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_FunctionType = DataIn.GetUInt();
            m_Description = DataIn.GetPerfixString();
        }
    }

    /// <summary>
    /// 初始化功能未解锁后进行新手引导结构
    /// </summary>
    public class AllUnlockFuncInfo
    {
        public uint m_FunctionType;
        public bool m_IsLocked;

        /// <summary>
        /// Reads the uint function type, then the bool lock flag; records in
        /// GameMsg_S2C_AllUnlockFuncdata follow one another in this form.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_FunctionType = DataIn.GetUInt();
            m_IsLocked = DataIn.GetBool();
        }
    }
}
