/*
 * Server-to-client dance-group replies. Each class binds its message type through the base
 * constructor, reads its fields from a NetReadBuffer in doDecode in the order the server wrote
 * them, and offers a static CreateMsg that returns a fresh instance. Most replies carry a single
 * ushort result code, sometimes with a cooldown. The full group message chains the nested decoders
 * for group info, applicants, members and activity base info in one pass. Every doDecode here
 * returns true and reports no read failure itself.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /////S2C/////
    //创建舞团结果
    public class GameMsg_S2C_CreateDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nCDTime;
        public GameMsg_S2C_CreateDanceGroupResult() : base(GameMsgType.MSG_S2C_CreateDanceGroupResult) { }
        /// <summary>
        /// Result code, then cooldown; this cooldown is read as a uint, while the join reply below
        /// reads its cooldown as a float, so the two are not read the same way.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nCDTime = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Takes no arguments and returns a new, empty reply ready for doDecode; each reply class
        /// below has the same factory.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateDanceGroupResult();
        }
    }
    //加入舞团结果
    public class GameMsg_S2C_RequestEnterDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public float m_nApplyCDTime;
        public GameMsg_S2C_RequestEnterDanceGroupResult() : base(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            // Read with GetFloat, unlike the integer cooldown in the create reply.
            m_nApplyCDTime = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEnterDanceGroupResult();
        }
    }
    //取消加入舞团结果
    public class GameMsg_S2C_CancelRequestEnterDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_CancelRequestEnterDanceGroupResult() : base(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelRequestEnterDanceGroupResult();
        }
    }
    //同意加入舞团
    public class GameMsg_S2C_EnterDanceGroupSuccess : GameMsgBase
    {
        public uint m_nGroupID;
        public GameMsg_S2C_EnterDanceGroupSuccess() : base(GameMsgType.MSG_S2C_EnterDanceGroupSuccess) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Carries the joined group's ID instead of a result code.
            m_nGroupID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterDanceGroupSuccess();
        }
    }
    //获取团队信息
    public class GameMsg_S2C_GetDanceGroupInfoResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_GetDanceGroupInfoResult() : base(GameMsgType.MSG_S2C_GetDanceGroupInfoResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDanceGroupInfoResult();
        }
    }
    //发送团队信息
    public class GameMsg_S2C_SendDanceGroupInfo : GameMsgBase
    {
        /// <summary>
        /// Created up front so doDecode can fill them in place; readers never find these null.
        /// </summary>
        public MyDanceGroupInfo m_GroupInfo = new MyDanceGroupInfo();
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
        public DanceGroupActivityInfo m_DGAcitivtyInfo = new DanceGroupActivityInfo();

        public GameMsg_S2C_SendDanceGroupInfo() : base(GameMsgType.MSG_S2C_SendDanceGroupInfo) { }
        /// <summary>
        /// The order is fixed: full group info, a ushort applicant count with that many applicants,
        /// a ushort member count with that many members, then the activity's three base fields. A
        /// count of 0 skips its loop and moves on to the next section. The lists are appended to
        /// without clearing, so each packet needs a fresh instance such as CreateMsg returns.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroupInfo.doDecodeAll(DataIn);
            ushort applyCount = DataIn.GetUShort();
            for (int i = 0; i < applyCount; i++)
            {
                ApplyMemberInfo i_newData = new ApplyMemberInfo();
                i_newData.doDecode(DataIn);
                m_ApplyMemberList.Add(i_newData);
            }
            ushort memberCount = DataIn.GetUShort();
            for (int i = 0; i < memberCount; i++)
            {
                DanceGroupMember i_newData = new DanceGroupMember();
                i_newData.doDecode(DataIn);
                m_DanceGroupMemberList.Add(i_newData);
            }
            m_DGAcitivtyInfo.doDecodeBaseInfo(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendDanceGroupInfo();
        }
    }
    //发送团队简单信息(现在只发自己团队的信息)
    public class GameMsg_S2C_SendSimpleDanceGroupInfo : GameMsgBase
    {
        public DanceGroupInfo m_GroupInfo = new DanceGroupInfo();
        public GameMsg_S2C_SendSimpleDanceGroupInfo() : base(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the summary layout of DanceGroupInfo, not the full group layout used by the
            // message above.
            m_GroupInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendSimpleDanceGroupInfo();
        }
    }
    //获取舞团信息按名称搜索结果
    public class GameMsg_S2C_GetDanceGroupInfoByNameResult : GameMsgBase
    {
        public uint m_nTotal;
        public String m_SearchName;
        public List<DanceGroupInfo> m_GroupInfoList = new List<DanceGroupInfo>();
        public GameMsg_S2C_GetDanceGroupInfoByNameResult() : base(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The total match count and the echoed search text come before the page. nSize then
            // says how many summaries follow, and they are decoded back to back.
            m_nTotal = DataIn.GetUInt();
            m_SearchName = DataIn.GetPerfixString();
            ushort nSize = DataIn.GetUShort();
            for (uint i = 0; i < nSize; ++i)
            {
                DanceGroupInfo newData = new DanceGroupInfo();
                newData.doDecode(DataIn);
                m_GroupInfoList.Add(newData);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDanceGroupInfoByNameResult();
        }
    }
    //舞团列表
    public class GameMsg_S2C_SendDanceGroupInfoList : GameMsgBase
    {
        public uint m_nBeginIndex;
        public ushort m_nCount;
        public uint m_nTotal;
        public List<DanceGroupInfo> m_GroupInfoList = new List<DanceGroupInfo>();
        public GameMsg_S2C_SendDanceGroupInfoList() : base(GameMsgType.MSG_S2C_SendDanceGroupInfoList) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Echoes the requested paging start and count, then the overall total; the separate
            // nSize read after them, not m_nCount, controls how many entries are decoded.
            m_nBeginIndex = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nTotal = DataIn.GetUInt();
            ushort nSize = DataIn.GetUShort();
            for (uint i = 0; i < nSize; ++i)
            {
                DanceGroupInfo newData = new DanceGroupInfo();
                newData.doDecode(DataIn);
                m_GroupInfoList.Add(newData);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendDanceGroupInfoList();
        }
    }
    //退出舞团结果
    public class GameMsg_S2C_ExitDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_ExitDanceGroupResult() : base(GameMsgType.MSG_S2C_ExitDanceGroupResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExitDanceGroupResult();
        }
    }
    //转交舞团结果
    public class GameMsg_S2C_ChangeDanceGroupLeaderResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_ChangeDanceGroupLeaderResult() : base(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupLeaderResult();
        }
    }
    //解散舞团结果
    public class GameMsg_S2C_DismissDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_DismissDanceGroupResult() : base(GameMsgType.MSG_S2C_DismissDanceGroupResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DismissDanceGroupResult();
        }
    }
    //取消解散舞团结果
    public class GameMsg_S2C_CancelDismissDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public GameMsg_S2C_CancelDismissDanceGroupResult() : base(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelDismissDanceGroupResult();
        }
    }

}
