/*
 * Client-to-server dance-group requests. Each class binds its message type through the base
 * constructor and writes its public fields to a NetWriteBuffer in doEncode. Callers set the fields
 * after construction and before encoding, because doEncode reads them at that moment and its write
 * order is the layout the receiver parses. Several requests have no body and signal intent through
 * their type alone; the list-bearing ones lead with a ushort count. doEncode returns true except
 * in the four idol messages at the end, which return false when handed a null buffer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
    /////C2S/////
    //请求自己舞团信息
    public class GameMsg_C2S_RequestMyDanceGroup : GameMsgBase
    {
        /// <summary>
        /// The only body field; it stays 0 unless the caller sets it before encoding.
        /// </summary>
        public ushort m_ClickPlace = 0;
        public GameMsg_C2S_RequestMyDanceGroup() : base(GameMsgType.MSG_C2S_RequestMyDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_ClickPlace);
            return true;
        }
    }
    //请求创建舞团
    public class GameMsg_C2S_CreateDanceGroup : GameMsgBase
    {
        public String m_strGroupName = String.Empty;
        public ushort m_nGroupLogo = 0;
        public String m_GroupIntro = String.Empty;
        public GameMsg_C2S_CreateDanceGroup() : base(GameMsgType.MSG_C2S_CreateDanceGroup) { }
        /// <summary>
        /// Name, logo, then intro; both strings go through PutString, so their length framing is
        /// whatever the write buffer applies.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strGroupName);
            DataOut.PutUShort(m_nGroupLogo);
            DataOut.PutString(m_GroupIntro);
            return true;
        }
    }
    //请求加入舞团
    public class GameMsg_C2S_RequestEnterDanceGroup : GameMsgBase
    {
        public uint m_nGroupID;
        public GameMsg_C2S_RequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_RequestEnterDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            return true;
        }
    }
    //请求取消加入舞团
    public class GameMsg_C2S_CancelRequestEnterDanceGroup : GameMsgBase
    {
        public uint m_nGroupID;
        public GameMsg_C2S_CancelRequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_CancelRequestEnterDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            return true;
        }
    }
    //回复请求加入舞团
    public class GameMsg_C2S_ReplyRequestEnterDanceGroup : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bAllow; //是否允许
        public GameMsg_C2S_ReplyRequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_ReplyRequestEnterDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bAllow);
            return true;
        }
    }
    //回复请求加入舞团（对一组玩家统一回复）
    public class GameMsg_C2S_ReplyRequestListEnterDanceGroup : GameMsgBase
    {
        public List<uint> m_nRoleIDList;
        public bool m_bAllow; //是否允许
        public GameMsg_C2S_ReplyRequestListEnterDanceGroup() : base(GameMsgType.MSG_C2S_ReplyRequestListEnterDanceGroup) { }
        /// <summary>
        /// Writes a ushort count, then each role ID, then the one allow flag that applies to the
        /// whole list. The count is cast to ushort and the loop uses that cast value, so a list of
        /// 70000 IDs sends a count of 4464 and only the first 4464 IDs. A null list throws when
        /// Count is read.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            ushort nSize = (ushort)m_nRoleIDList.Count;
            DataOut.PutUShort(nSize);
            for (ushort i = 0; i < nSize; i++)
            {
                DataOut.PutUInt(m_nRoleIDList[i]);
            }
            DataOut.PutBool(m_bAllow);
            return true;
        }
    }
    //请求舞团信息
    public class GameMsg_C2S_GetDanceGroupInfo : GameMsgBase
    {
        public uint m_nGroupID;
        public GameMsg_C2S_GetDanceGroupInfo() : base(GameMsgType.MSG_C2S_GetDanceGroupInfo) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            return true;
        }
    }
    //请求舞团信息(根据名字搜索)
    public class GameMsg_C2S_GetDanceGroupInfoByName : GameMsgBase
    {
        public uint m_nBeginIndex;
        public ushort m_nCount;
        public String m_nGroupName;
        public GameMsg_C2S_GetDanceGroupInfoByName() : base(GameMsgType.MSG_C2S_GetDanceGroupInfoByName) { }
        /// <summary>
        /// Paging start and page size come before the search text, matching the order the fields
        /// are declared.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBeginIndex);
            DataOut.PutUShort(m_nCount);
            DataOut.PutString(m_nGroupName);
            return true;
        }
    }
    //请求推荐舞团信息
    public class GameMsg_C2S_GetDanceGroupInfoList : GameMsgBase
    {
        public uint m_nBeginIndex;
        public ushort m_nCount;
        public GameMsg_C2S_GetDanceGroupInfoList() : base(GameMsgType.MSG_C2S_GetDanceGroupInfoList) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Same paging pair as the name search, with no text filter.
            DataOut.PutUInt(m_nBeginIndex);
            DataOut.PutUShort(m_nCount);
            return true;
        }
    }
    //请求退出舞团
    public class GameMsg_C2S_ExitDanceGroup : GameMsgBase
    {
        public GameMsg_C2S_ExitDanceGroup() : base(GameMsgType.MSG_C2S_ExitDanceGroup) { }
        /// <summary>
        /// Empty body; the message type alone carries the request, as with dismiss and
        /// cancel-dismiss below.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    //请求转交团长
    public class GameMsg_C2S_ChangeDanceGroupLeader : GameMsgBase
    {
        public uint m_nNewLeaderID;
        public GameMsg_C2S_ChangeDanceGroupLeader() : base(GameMsgType.MSG_C2S_ChangeDanceGroupLeader) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nNewLeaderID);
            return true;
        }
    }
    //请求解散舞团
    public class GameMsg_C2S_DismissDanceGroup : GameMsgBase
    {
        public GameMsg_C2S_DismissDanceGroup() : base(GameMsgType.MSG_C2S_DismissDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    //取消解散舞团
    public class GameMsg_C2S_CancelDismissDanceGroup : GameMsgBase
    {
        public GameMsg_C2S_CancelDismissDanceGroup() : base(GameMsgType.MSG_C2S_CancelDismissDanceGroup) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    //请求修改舞团职位
    public class GameMsg_C2S_ChangeDanceGroupTitle : GameMsgBase
    {
        public uint m_nTargetRoleID;
        public uint m_nNewTitle;
        public GameMsg_C2S_ChangeDanceGroupTitle() : base(GameMsgType.MSG_C2S_ChangeDanceGroupTitle) { }
        /// <summary>
        /// Both values go out as uint, whereas the title-name update below sends its title as a
        /// ushort.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTargetRoleID);
            DataOut.PutUInt(m_nNewTitle);
            return true;
        }
    }
    //请求踢出舞团  
    public class GameMsg_C2S_KickOutDanceGroupMember : GameMsgBase
    {
        public List<uint> m_nListRoleID;
        public GameMsg_C2S_KickOutDanceGroupMember() : base(GameMsgType.MSG_C2S_KickOutDanceGroupMember) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null list still produces a well-formed message: a zero count is written, an error
            // is logged and true is returned, so the send goes ahead with nobody listed.
            if (this.m_nListRoleID == null)
            {
                DataOut.PutUShort(0);
                Debug.LogError("GameMsg_C2S_KickOutDanceGroupMember doEncode, Empty m_nListRoleID");
                return true;
            }
            DataOut.PutUShort((ushort)m_nListRoleID.Count);
            for (int i = 0; i < this.m_nListRoleID.Count; i++)
            {
                DataOut.PutUInt(m_nListRoleID[i]);
            }
            return true;
        }

    }
    //请求修改团队颜色
    public class GameMsg_C2S_UpdateDanceGroupColor : GameMsgBase
    {
        public ushort m_nColor;
        public GameMsg_C2S_UpdateDanceGroupColor() : base(GameMsgType.MSG_C2S_UpdateDanceGroupColor) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nColor);
            return true;
        }
    }
    //请求修改团队徽章
    public class GameMsg_C2S_UpdateDanceGroupBadge : GameMsgBase
    {
        public ushort m_nBadge;
        public GameMsg_C2S_UpdateDanceGroupBadge() : base(GameMsgType.MSG_C2S_UpdateDanceGroupBadge) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nBadge);
            return true;
        }
    }
    //请求修改新职位名字
    public class GameMsg_C2S_UpdateDanceGroupTitleName : GameMsgBase
    {
        public ushort m_nTitle;
        public String m_strTitleName = String.Empty;
        public GameMsg_C2S_UpdateDanceGroupTitleName() : base(GameMsgType.MSG_C2S_UpdateDanceGroupTitleName) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Title index first, then the new name string.
            DataOut.PutUShort(m_nTitle);
            DataOut.PutString(m_strTitleName);
            return true;
        }
    }
    //请求修改舞团简介
    public class GameMsg_C2S_UpdateDanceGroupProfile : GameMsgBase
    {
        public String m_strProfile = String.Empty;
        public GameMsg_C2S_UpdateDanceGroupProfile() : base(GameMsgType.MSG_C2S_UpdateDanceGroupProfile) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strProfile);
            return true;
        }
    }
    //请求修改舞团公告
    public class GameMsg_C2S_UpdateDanceGroupAnnouncement : GameMsgBase
    {
        public String m_strAnnouncement = String.Empty;
        public GameMsg_C2S_UpdateDanceGroupAnnouncement() : base(GameMsgType.MSG_C2S_UpdateDanceGroupAnnouncement) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAnnouncement);
            return true;
        }
    }
    //请求选择舞团团徽（0:普通，1：高级, 2：豪华）
    public class GameMsg_C2S_SelectDanceGroupTuanhui : GameMsgBase
    {
        public ushort m_nType;//0:普通，1：高级, 2：豪华
        public GameMsg_C2S_SelectDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_SelectDanceGroupTuanhui) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nType);
            return true;
        }
    }
    //请求解锁舞团团徽（0:普通，1：高级, 2：豪华）
    public class GameMsg_C2S_UnlockDanceGroupTuanhui : GameMsgBase
    {
        public ushort m_nTye;
        public ushort m_nUnlockId;
        public GameMsg_C2S_UnlockDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_UnlockDanceGroupTuanhui) { }
        /// <summary>
        /// Writes m_nTye, then m_nUnlockId, both as ushort.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nTye);
            DataOut.PutUShort(m_nUnlockId);
            return true;
        }
    }
    //请求保存舞团团徽
    public class GameMsg_C2S_SaveDanceGroupTuanhui : GameMsgBase
    {
        public ushort m_nBadgeId;
        public ushort m_nEffectId;
        public GameMsg_C2S_SaveDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_SaveDanceGroupTuanhui) { }
        /// <summary>
        /// Badge ID, then effect ID, both as ushort.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nBadgeId);
            DataOut.PutUShort(m_nEffectId);

            return true;
        }
    }
    //请求舞团活动信息
    public class GameMsg_C2S_DanceGroupActivityStarGetInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupActivityStarGetInfo() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarGetInfo) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    //请求舞团活动
    public class GameMsg_C2S_DanceGroupActivityStarGetPowerInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupActivityStarGetPowerInfo() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarGetPowerInfo) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    //请求拆某个等级的红包
    public class GameMsg_C2S_DanceGroupActivityStarOpenPacket : GameMsgBase
    {
        /// <summary>
        /// Defaults to star level 1 when the caller does not set one.
        /// </summary>
        public ushort m_nStarLevel = 1;
        public GameMsg_C2S_DanceGroupActivityStarOpenPacket() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarOpenPacket) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nStarLevel);
            return true;
        }
    }

     //请求增长贡献值
     public class GameMsg_C2S_DanceGroupActivityStarAddPower : GameMsgBase
     {
         /// <summary>
         /// Defaults to 1 and is sent as the whole body.
         /// </summary>
         public ushort m_nType = 1;
         public GameMsg_C2S_DanceGroupActivityStarAddPower() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarAddPower) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             DataOut.PutUShort(m_nType);
             return true;
         }
     }

     //请求个人活动记录
     public class GameMsg_C2S_DanceGroupGetRecords : GameMsgBase
     {
         public GameMsg_C2S_DanceGroupGetRecords() : base(GameMsgType.MSG_C2S_DanceGroupGetRecords) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             return true;
         }
     }

     //打开舞团界面
     public class GameMsg_C2S_OpenDanceGroupActivity : GameMsgBase
     {
         public GameMsg_C2S_OpenDanceGroupActivity() : base(GameMsgType.MSG_C2S_OpenDanceGroupActivity) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             return true;
         }
     }

     public class GameMsg_C2S_GetDanceGroupIdolInfo : GameMsgBase
     {
         public GameMsg_C2S_GetDanceGroupIdolInfo() : base(GameMsgType.MSG_C2S_GetDanceGroupIdolInfo) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             // There is no body; the null check only decides the return value, which is false for
             // a null buffer.
             if (DataOut != null)
             {
                 return true;
             }
             return false;
         }
     }

     public class GameMsg_C2S_SendGiftToIdol : GameMsgBase
     {
         public byte m_nIdolID;
         public Dictionary<uint, int> m_dictGift;
         public GameMsg_C2S_SendGiftToIdol() : base(GameMsgType.MSG_C2S_SendGiftToIdol) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             if (DataOut != null)
             {
                 // The idol ID always goes first; with a null or empty gift dictionary, a zero
                 // ushort follows it.
                 DataOut.PutByte(m_nIdolID);
                 if (m_dictGift == null || m_dictGift.Count == 0)
                 {
                     DataOut.PutUShort(0);
                 }
                 else
                 {
                     foreach (KeyValuePair<uint,int> pair in m_dictGift)
                     {
                         DataOut.PutUInt((uint)pair.Value);
                     }
                 }
                 return true;

             }
             return false;
         }

     }

     public class GameMsg_C2S_SupportIdol : GameMsgBase
     {
         public byte m_nIdolID;
         public Dictionary<uint, int> m_dictGift;
         public GameMsg_C2S_SupportIdol() : base(GameMsgType.MSG_C2S_SupportIdol) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             if (DataOut != null)
             {
                 DataOut.PutByte(m_nIdolID);
                 if (m_dictGift == null || m_dictGift.Count == 0)
                 {
                     DataOut.PutUShort(0);
                 }
                 else
                 {
                     // After the idol byte, the layout is a ushort count, then a byte key and a
                     // uint value for each entry. Keys are cut to their low 8 bits, so 300 becomes
                     // 44. A negative value such as -1 becomes 4294967295 under C#'s default
                     // unchecked casting. Entries follow dictionary enumeration order, which is
                     // not sorted.
                     DataOut.PutUShort((ushort)m_dictGift.Count);
                     foreach (KeyValuePair<uint, int> pair in m_dictGift)
                     {
                         DataOut.PutByte((byte)pair.Key);
                         DataOut.PutUInt((uint)pair.Value);
                     }
                 }
                 return true;

             }
             return false;
         }

     }

     public class GameMsg_C2S_ShakeHands : GameMsgBase
     {
         public byte m_nIdolID;

         public GameMsg_C2S_ShakeHands() : base(GameMsgType.MSG_C2S_ShakeHands) { }
         public override bool doEncode(NetWriteBuffer DataOut)
         {
             if (DataOut != null)
             {
                 // Sends only the idol ID; returns false only for a null buffer.
                 DataOut.PutByte(m_nIdolID);
                 return true;

             }
             return false;
         }

     }
}
