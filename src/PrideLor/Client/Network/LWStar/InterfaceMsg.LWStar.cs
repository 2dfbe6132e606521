/*
 * Defines the client-side network messages for the LWStar feature. Outgoing requests write their
 * fields into a NetWriteBuffer in doEncode, and incoming replies and notices read theirs from a
 * NetReadBuffer in doDecode. The GameMsgType passed to the GameMsgBase constructor ties each class
 * to its message. Shared record types such as LWStarPlayerEntity, BeUsedPrivilegeInfo,
 * FameRoleInfo and LWStarPlayerEntitySub each decode one entry, and replies call them inside loops
 * driven by a ushort count read just before the entries. Every decode pulls consecutive values off
 * one buffer, so fields must be read in the exact order the server writes them. The last few
 * classes are plain holders for room and PvP results, and LWStarPVPPlayerInfo derives a displayed
 * score from a base score and a cloth bonus.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Room;
using static PrideLor.Client.Data.StaticData;
namespace PrideLor.Client.Network.LWStar
{
    #region 监票员

    /// <summary>
    /// 请求监票员信息
    /// </summary>
    public class GameMsg_S2C_LookPrivilegeResult : GameMsgBase
    {
        /// <summary>
        /// Binds this reply to MSG_S2C_LookPrivilegeRes; the message type comes only from this
        /// constructor, not from any field.
        /// </summary>
        public GameMsg_S2C_LookPrivilegeResult()
            : base(GameMsgType.MSG_S2C_LookPrivilegeRes)
        {
        }

        /// <summary>
        /// Null until doDecode runs; after a successful decode it holds a list, which is empty
        /// rather than null when the server sends a count of zero.
        /// </summary>
        public List<LWStarPlayerEntity> PlayerList { get; private set; }
		public byte m_nPrivilegeId;
        public byte m_nError;

        /// <summary>
        /// Casts the raw byte with no range check, so a byte the enum does not name still yields an
        /// ELWStarLookPrivilegeRes value and callers should compare against known members.
        /// </summary>
        public ELWStarLookPrivilegeRes Error { get { return (ELWStarLookPrivilegeRes)m_nError; } }

        /// <summary>
        /// Reads the privilege id, the error byte, then a ushort count followed by that many player
        /// records; reordering these reads would misalign every later field.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nPrivilegeId = DataIn.GetByte();
                m_nError = DataIn.GetByte();
                PlayerList = new List<LWStarPlayerEntity>();

                LWStarPlayerEntity playerEntity = null;
                // The count is a ushort, so the list holds 0 to 65535 players; for a count of 3
                // the loop runs three times, and each LWStarPlayerEntity.DoDecode consumes its own
                // bytes before the next one starts.
                ushort length = DataIn.GetUShort();
                for (int i = 0; i < length; ++i)
                {
                    playerEntity = new LWStarPlayerEntity();
                    playerEntity.DoDecode(DataIn);
                    PlayerList.Add(playerEntity);
                }
                return true;
            }

            // Returns false only when no buffer was given; in that case nothing is read and
            // PlayerList keeps whatever value it had.
            return false;
        }

    }

    /// <summary>
    /// 使用监票员请求
    /// </summary>
    public class GameMsg_C2S_UsePrivilege : GameMsgBase
    {
        public GameMsg_C2S_UsePrivilege()
            : base(GameMsgType.MSG_C2S_UsePrivilege)
        {
        }

        /// <summary>
        /// Fields are written in declaration order: role id, privilege id, lottery item id, then
        /// m_nIsRespone as a bool, and the server must read them in that same order.
        /// </summary>
        public uint m_nRoleID;
        public byte m_nPrivilegeID;
        public byte m_nLotteryItemId;
        public bool m_nIsRespone;

        /// <summary>
        /// Returns false without writing anything when DataOut is null; otherwise it always returns
        /// true after the four puts.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nRoleID);
                DataOut.PutByte(m_nPrivilegeID);
                DataOut.PutByte(m_nLotteryItemId);
                DataOut.PutBool(m_nIsRespone);
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// 使用监票员结果
    /// </summary>
    public class GameMsg_S2C_UsePrivilegeResult : GameMsgBase
    {
        public GameMsg_S2C_UsePrivilegeResult()
            : base(GameMsgType.MSG_S2C_UsePrivilegeResult)
        {
        }

        /// <summary>
        /// Error is read before PrivilegeID, so the first byte of the payload is the result code
        /// and the second is the privilege it refers to.
        /// </summary>
        public ELWStarUsePrivilegeRes Error { get; private set; }

        public byte PrivilegeID { get; private set; }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                Error = (ELWStarUsePrivilegeRes)DataIn.GetByte();
                PrivilegeID = DataIn.GetByte();
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// 被使用监票员的通知
    /// </summary>
    public class GameMsg_S2C_BeUsedPrivilege : GameMsgBase
    {
        public GameMsg_S2C_BeUsedPrivilege()
            : base(GameMsgType.MSG_S2C_BeUsePrivilegeResult)
        {
        }
        /// <summary>
        /// RoleName is read with GetPerfixString before the privilege byte, so the string's length
        /// decides where PrivilegeID starts in the buffer.
        /// </summary>
        public string RoleName { get; private set; }

        public byte PrivilegeID { get; private set; }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                RoleName = DataIn.GetPerfixString();
                PrivilegeID = DataIn.GetByte();
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// 监票员信息
    /// </summary>
    public class PrivilegeInfo
    {
        public PrivilegeInfo()
        {
        }

        /// <summary>
        /// ID is read as one byte and UsedCount as a short; UsedCount has a public setter, so
        /// client code may change it after decoding.
        /// </summary>
        public byte ID { get; private set; }
        // 已使用次数
        public short UsedCount { get; set; }

        /// <summary>
        /// Unlike the message classes this returns nothing, so a null buffer is silently ignored
        /// and both properties keep their earlier values.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                ID = DataIn.GetByte();
                UsedCount = DataIn.GetShort();
            }
        }
    }

    /// <summary>
    /// 我的监票员请求
    /// </summary>
    public class GameMsg_C2S_MyAffair : GameMsgBase
    {
        public GameMsg_C2S_MyAffair()
            : base(GameMsgType.MSG_C2S_MyAffair)
        {
        }

        /// <summary>
        /// Page number and page size, both sent as ints in that order.
        /// </summary>
        public int m_nPage;
        public int m_nCount;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt(m_nPage);
                DataOut.PutInt(m_nCount);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 我的监票员结果
    /// </summary>
    public class GameMsg_S2C_MyAffairResult : GameMsgBase
    {
        public GameMsg_S2C_MyAffairResult()
            : base(GameMsgType.MSG_S2C_MyAffairResult)
        {
        }

        public int m_nPage;
        public int m_nTotalCount;
        /// <summary>
        /// Entries for the page returned; null before decode and an empty list when the count read
        /// is zero.
        /// </summary>
        public List<BeUsedPrivilegeInfo> m_ListInfo;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nPage = DataIn.GetInt();
                // m_nTotalCount is taken straight from the wire and is independent of how many
                // entries follow, so it can differ from m_ListInfo.Count.
                m_nTotalCount = DataIn.GetInt();
                m_ListInfo = new List<BeUsedPrivilegeInfo>();

                BeUsedPrivilegeInfo beUsedInfo = null;
                ushort length = DataIn.GetUShort();
                for (int i = 0; i < length; ++i)
                {
                    beUsedInfo = new BeUsedPrivilegeInfo();
                    beUsedInfo.DoDecode(DataIn);

                    m_ListInfo.Add(beUsedInfo);
                }
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 被使用监票员信息
    /// </summary>
    public class BeUsedPrivilegeInfo
    {
        public BeUsedPrivilegeInfo()
        {
        }

        /// <summary>
        /// Rebuilt as a new LWStarPlayerEntity on every DoDecode; null before the first decode,
        /// which IsSender relies on.
        /// </summary>
        public LWStarPlayerEntity PersonDetail { get; private set; }
        //使用该发起好玩指数功能的发起者信息                            
        public byte PrivilegeID { get; private set; }
        //使用道具
        public bool HasJoin { get; private set; }             //发起者已加入
        public bool HasUsed { get; private set; }              //已回应
        public byte LotteryIndex { get; private set; }

        /// <summary>
        /// Decode order is the full player record first, then PrivilegeID, HasJoin and
        /// LotteryIndex; the player record's variable-length name makes later offsets depend on it.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                PersonDetail = new LWStarPlayerEntity();
                PersonDetail.DoDecode(DataIn);
                PrivilegeID = DataIn.GetByte();
                HasJoin = DataIn.GetBool();
                LotteryIndex = DataIn.GetByte();
            }
        }
        /// <summary>
        /// Compares the given role id with the decoded sender's RoleID; before DoDecode, or after a
        /// decode with a null buffer, PersonDetail is null and the result is false.
        /// </summary>
        public bool IsSender(uint roleId)
        {
            if (PersonDetail != null)
            {
                return PersonDetail.RoleID == roleId;
            }

            return false;
        }

    }

    #endregion 监票员

    #region 好玩指数
    /// <summary>
    /// 请求进入派对
    /// </summary>
    public class GameMsg_C2S_LWStar_GetPartyInfoReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_GetPartyInfoReq()
            : base(GameMsgType.MSG_C2S_LWStar_GetPartyInfoReq)
        {
        }

        /// <summary>
        /// The id of the role whose party is being requested; it is the only field written.
        /// </summary>
        public uint m_nLaunchedRoleId;


        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nLaunchedRoleId);
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// 请求进入派对的答复
    /// </summary>
    public class GameMsg_S2C_LWStar_GetPartyInfoRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_GetPartyInfoRes()
            : base(GameMsgType.MSG_S2C_LWStar_GetPartyInfoRes)
        {
        }

        /// <summary>
        /// Read in order: error byte, join count, experience still obtainable, remaining time, then
        /// the count-prefixed player list.
        /// </summary>
        public byte m_nError;
        public uint m_nJoinCount;
        public uint m_nCanGetExp;              //还可以领取的经验
        public uint m_nSurplusTime;
        public List<LWStarPlayerEntity> m_listPlayerList;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                m_nJoinCount = DataIn.GetUInt();
                m_nCanGetExp = DataIn.GetUInt();
                m_nSurplusTime = DataIn.GetUInt();
                m_listPlayerList = new List<LWStarPlayerEntity>();
                LWStarPlayerEntity player = null;
                // A count of zero leaves m_listPlayerList as an empty list, so callers can iterate
                // it without a null check after a successful decode.
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; ++i)
                {
                    player = new LWStarPlayerEntity();
                    player.DoDecode(DataIn);
                    m_listPlayerList.Add(player);
                }
                return true;
            }

            return false;
        }
    }

    #endregion 好玩指数

    #region 摇奖机
    /// <summary>
    /// 请求进入摇奖机
    /// </summary>
    public class GameMsg_C2S_LWStar_JoinPartyReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_JoinPartyReq()
            : base(GameMsgType.MSG_C2S_LWStar_JoinPartyReq)
        {
        }

        /// <summary>
        /// Same single-field layout as the party info request: only the launched role id goes out.
        /// </summary>
        public uint m_nLaunchedRoleId;


        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nLaunchedRoleId);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 请求进入摇奖机的答复
    /// </summary>
    public class GameMsg_S2C_LWStar_JoinPartyRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_JoinPartyRes()
            : base(GameMsgType.MSG_S2C_LWStar_JoinPartyRes)
        {
        }

        /// <summary>
        /// The error byte is the first value in this reply's payload.
        /// </summary>
        public byte m_nError;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                uint nextCanDoTime = DataIn.GetUInt();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 摇号器信息请求
    /// </summary>
    public class GameMsg_C2S_LWStarLotteryViewReq : GameMsgBase
    {
        public GameMsg_C2S_LWStarLotteryViewReq()
            : base(GameMsgType.MSG_C2S_LWStarLotteryViewReq)
        {
        }

        /// <summary>
        /// The role id whose lottery view is requested; the request carries nothing else.
        /// </summary>
        public uint m_nRoleId;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nRoleId);

                return true;
            }

            return false;
        }

    }

    /// <summary>
    /// 摇号器信息请求答复
    /// </summary>
    public class GameMsg_S2C_LWStarLotteryViewResult : GameMsgBase
    {
        public GameMsg_S2C_LWStarLotteryViewResult()
            : base(GameMsgType.MSG_S2C_LWStarLotteryViewRes)
        {
        }

        /// <summary>
        /// Read in order: error byte, index byte, remaining time as a uint, then a count-prefixed
        /// list of joined players.
        /// </summary>
        public byte m_nError;
        public byte m_nIndex;
        public uint m_nSurplusTime;
        public List<LWStarPlayerEntity> m_listJoinPlayer;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                m_nIndex = DataIn.GetByte();
                m_nSurplusTime = DataIn.GetUInt();
                m_listJoinPlayer = new List<LWStarPlayerEntity>();
                LWStarPlayerEntity player = null;
                // Up to 65535 players; each entry is decoded fully before the next, so a malformed
                // entry shifts all that follow.
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; ++i)
                {
                    player = new LWStarPlayerEntity();
                    player.DoDecode(DataIn);
                    m_listJoinPlayer.Add(player);
                }

                return true;
            }

            return false;
        }

    }



    /// <summary>
    /// 请求加入摇号
    /// </summary>
    public class GameMsg_C2S_LWStar_JoinLotteryReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_JoinLotteryReq()
            : base(GameMsgType.MSG_C2S_LWStar_JoinLotteryReq)
        {
        }

        /// <summary>
        /// Only the launched role id is written, matching the other join requests in this file.
        /// </summary>
        public uint m_nLaunchedRoleId;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nLaunchedRoleId);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 请求加入摇号的答复
    /// </summary>
    public class GameMsg_S2C_LWStar_JoinLotteryRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_JoinLotteryRes()
            : base(GameMsgType.MSG_S2C_LWStar_JoinLotteryRes)
        {
        }

        public byte m_nError;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                uint costCurrency = DataIn.GetUInt();
                return true;
            }

            return false;
        }
    }

    #endregion 好玩指数

    /// <summary>
    /// 删除监票员或飘好玩指数请求
    /// </summary>
    public class GameMsg_C2S_LWStarDeleteEventReq : GameMsgBase
    {
        public GameMsg_C2S_LWStarDeleteEventReq()
            : base(GameMsgType.MSG_C2S_LWStar_DeleteEventReq)
        {
        }

        /// <summary>
        /// Written before m_nPrivilegeId, so the server sees a uint followed by one byte.
        /// </summary>
        public uint m_nRoleId;    //process_roleid
        public byte m_nPrivilegeId;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nRoleId);
                DataOut.PutByte(m_nPrivilegeId);
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// 删除监票员或飘好玩指数回应
    /// </summary>
    public class GameMsg_S2C_LWStarDeleteEventRes : GameMsgBase
    {
        public GameMsg_S2C_LWStarDeleteEventRes()
            : base(GameMsgType.MSG_S2C_LWStar_DeleteEventRes)
        {
        }

        public byte m_nError;

        /// <summary>
        /// Exposes the stored byte as ELWStarDeleteEventRes; m_nError stays public, so a write to
        /// it changes what this property returns.
        /// </summary>
        public ELWStarDeleteEventRes Error { get { return (ELWStarDeleteEventRes)m_nError; } }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 摇号者光玉不足通知
    /// </summary>
    public class GameMsg_S2C_LWStar_NoticeCanGetMedal : GameMsgBase
    {
        public GameMsg_S2C_LWStar_NoticeCanGetMedal()
            : base(GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal)
        {
        }
        /// <summary>
        /// This notice has no payload; decode succeeds for any non-null buffer without reading from
        /// it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 礼品兑换中心数据请求
    /// </summary>
    public class GameMsg_C2S_LWStar_GetExchangeClothReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_GetExchangeClothReq()
            : base(GameMsgType.MSG_C2S_LWStar_GetExchangeClothReq)
        {
        }

        /// <summary>
        /// The request body is empty; the message type alone carries the meaning, and true is
        /// returned whenever a buffer exists.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 礼品兑换中心数据请求答复
    /// </summary>
    public class GameMsg_S2C_LWStar_GetExchangeClothRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_GetExchangeClothRes()
            : base(GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes)
        {
        }

        public bool m_IsGainMedal;
        public List<uint> m_listHasExchangeId;
        public int m_nExtraMedal;
        public int m_nDiscount;
        public int m_nSurplusTime;
        public List<uint> m_listDiscountCloths;

        /// <summary>
        /// Reads the gain flag, a count-prefixed list of uint ids, three ints for extra medal,
        /// discount and remaining time, then a second count-prefixed list of uint ids.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_IsGainMedal = DataIn.GetBool();
                m_listHasExchangeId = new List<uint>();
                // For a count of 2 the loop appends two uints, for example ids A and B, before the
                // three int fields are read.
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; ++i)
                {
                    m_listHasExchangeId.Add(DataIn.GetUInt());
                }
                m_nExtraMedal = DataIn.GetInt();
                m_nDiscount = DataIn.GetInt();
                m_nSurplusTime = DataIn.GetInt();
                // The same local count is reused for the second list; the first loop has finished
                // with it, so overwriting it here is safe.
                count = DataIn.GetUShort();
                m_listDiscountCloths = new List<uint>();
                // Counts down to zero instead of up; it performs the same number of reads, one
                // uint per remaining entry.
                for(; count > 0;count--)
                    m_listDiscountCloths.Add(DataIn.GetUInt());
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 光玉获取请求
    /// </summary>
    public class GameMsg_C2S_LWStar_GetMedalReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_GetMedalReq()
            : base(GameMsgType.MSG_C2S_LWStar_GetMedalReq)
        {
        }

        /// <summary>
        /// Empty body; the server is asked for the medal using only the message type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 光玉获取回应
    /// </summary>
    public class GameMsg_S2C_LWStar_GetMedalRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_GetMedalRes()
            : base(GameMsgType.MSG_S2C_LWStar_GetMedalRes)
        {
        }

        public byte m_nError;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Casts m_nError on each access, so it reflects the latest decode or any later direct
        /// write to the field.
        /// </summary>
        public EGainMedalRes Error { get { return (EGainMedalRes)m_nError; } }
    }

    /// <summary>
    /// 礼品兑换请求
    /// </summary>
    public class GameMsg_C2S_LWStar_ExchangeReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_ExchangeReq()
            : base(GameMsgType.MSG_C2S_LWStar_ExchangeReq)
        {
        }

        /// <summary>
        /// Sent as a ushort, so only indices 0 to 65535 can be requested.
        /// </summary>
        public ushort m_nIndex;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUShort(m_nIndex);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 礼品兑换回应
    /// </summary>
    public class GameMsg_S2C_LWStar_ExchangeRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_ExchangeRes()
            : base(GameMsgType.MSG_S2C_LWStar_ExchangeRes)
        {
        }

        public byte m_nError;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = DataIn.GetByte();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like the other Error properties, no range check is done before the cast to EExchangeRes.
        /// </summary>
        public EExchangeRes Error { get { return (EExchangeRes)m_nError; } }
    }

    /// <summary>
    /// 名人堂好玩指数王中之王数据请求
    /// </summary>
    public class GameMsg_C2S_LWStar_GetFameOfHallInfoReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_GetFameOfHallInfoReq()
            : base(GameMsgType.MSG_C2S_LWStar_GetFameOfHallInfoReq)
        {
        }

        /// <summary>
        /// No payload is written; the request is identified by its type alone.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// One hall-of-fame entry; its decode method is named doDecode, lower case, unlike the DoDecode
    /// used by the other record types here.
    /// </summary>
    public class FameRoleInfo
    {
        public FameRoleInfo()
        {
        }

        public bool IsFirst { get; private set; }
        public uint RoleID { get; private set; }

        public string RoleName { get; private set; }

        public byte Sex { get; private set; }

        public byte Skin { get; private set; }

        public ushort TransformId { get; private set; }

        public NetReadBuffer ItemPacket { get; private set; }

        /// <summary>
        /// Reads the first-place flag, role id, name, sex and skin, then a byte block that is kept
        /// for separate decoding.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                IsFirst = DataIn.GetBool();
                RoleID = DataIn.GetUInt();
                RoleName = DataIn.GetPerfixString();
                Sex = DataIn.GetByte();
                Skin = DataIn.GetByte();
                // The block is wrapped in its own NetReadBuffer so item data can be parsed later
                // without touching the outer message's read position.
                byte[] bytes = DataIn.GetFixLenBytes();
                // When GetFixLenBytes returns null, ItemPacket is left unset and stays null, so
                // readers must check it before use.
                if (bytes != null)
                {
                    ItemPacket = new NetReadBuffer(bytes);
                }
            }
        }
    }

    /// <summary>
    /// 名人堂好玩指数王中之王数据请求答复
    /// </summary>
    public class GameMsg_S2C_LWStar_GetFameOfHallInfoRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_GetFameOfHallInfoRes()
            : base(GameMsgType.MSG_S2C_LWStar_GetFameOfHallInfoRes)
        {
        }

        public List<FameRoleInfo> m_listFameRoleInfo;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Unlike most lists here, the list is created only when the count is above zero; a
                // zero count leaves m_listFameRoleInfo null.
                ushort count = DataIn.GetUShort();
                if (count > 0)
                {
                    m_listFameRoleInfo = new List<FameRoleInfo>();
                    FameRoleInfo roleInfo = null;
                    for (int i = 0; i < count; ++i)
                    {
                        roleInfo = new FameRoleInfo();
                        // Each FameRoleInfo consumes its own fields and item block, so entries
                        // must be read strictly one after another.
                        roleInfo.doDecode(DataIn);
                        m_listFameRoleInfo.Add(roleInfo);
                    }
                }


                return true;
            }

            return false;
        }

    }
    #region 登陆好玩指数信息
    /// <summary>
    /// Reply sent with MSG_S2C_LWStar_SyncCharmInfoRes that carries the level byte followed by the
    /// value as an int.
    /// </summary>
    public class GameMsg_S2C_LWStar_SyncChramInfo : GameMsgBase
    {
        public GameMsg_S2C_LWStar_SyncChramInfo()
            : base(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes)
        {
        }

        public byte m_nCharmLv;
        public int m_nCharmValue;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nCharmLv = DataIn.GetByte();
                m_nCharmValue = DataIn.GetInt();

                return true;
            }

            return false;
        }
    }

    #endregion

    #region 排行
    /// <summary>
    /// 发送请求排行榜信息请求
    /// </summary>
    public class GameMsg_C2S_LWStar_SeeRankingList : GameMsgBase
    {
        public GameMsg_C2S_LWStar_SeeRankingList()
            : base(GameMsgType.MSG_C2S_LWStar_SeeRankingList)
        {
        }
        /// <summary>
        /// Page index and page size, written as two ints in that order.
        /// </summary>
        public int m_PageIndex;
        public int m_PageSize;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt(m_PageIndex);
                DataOut.PutInt(m_PageSize);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 请求排行榜信息
    /// </summary>
    public class GameMsg_S2C_LWStar_SeeRankingList : GameMsgBase
    {
        public GameMsg_S2C_LWStar_SeeRankingList()
            : base(GameMsgType.MSG_S2C_LWStar_SeeRankingList)
        {
        }

        public int m_PageIndex;
        public int m_TotalShowNum;
        public List<LWStarRankingInfo> m_RankingInfos;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Page index and total count come first; the entries follow and are read by
                // GetList.
                m_PageIndex = DataIn.GetInt();
                m_TotalShowNum = DataIn.GetInt();
                // GetList builds the list of LWStarRankingInfo, which implements IDoDecode so each
                // entry reads its role id, name, level and value through its own doDecode.
                m_RankingInfos = DataIn.GetList<LWStarRankingInfo>();
                return true;
            }
            return false;
        }
    }

    #endregion
    /// <summary>
    /// 好玩指数个人信息
    /// </summary>
    public class LWStarPlayerEntity
    {
        /// <summary>
        /// Shared player record decoded inside several replies; every property is set only by
        /// DoDecode.
        /// </summary>
        public LWStarPlayerEntity()
        {
        }

        public byte CharmLv { get; private set; }

        public uint RoleID { get; private set; }

        public byte Sex { get; private set; }

        public string RoleName { get; private set; }

        /// <summary>
        /// Reads level, role id, sex and then the name; the name comes last in this record but is
        /// followed by other fields in the messages that embed it.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                CharmLv = DataIn.GetByte();
                RoleID = DataIn.GetUInt();
                Sex = DataIn.GetByte();
                RoleName = DataIn.GetPerfixString();
            }
        }
        /// <summary>
        /// Computed on each access from CharmLv through LWStarDataMgr.GetTitleIDByCharmLv, so it is
        /// not stored and follows any later change of level.
        /// </summary>
        public uint TitleId
        {
            get { return LWStarDataMgr.GetTitleIDByCharmLv(CharmLv); }
        }  
    }
    /// <summary>
    /// Plain holder with a type byte and a role name; it has no encode or decode methods.
    /// </summary>
    public class LWStarMsgBoxParam
    {
        public byte mType;
        public string mRoleName;
    }

    /// <summary>
    /// 好玩指数个人信息
    /// </summary>
    public class LWStarPlayerEntitySub
    {
        public LWStarPlayerEntitySub()
        {
        }

        /// <summary>
        /// CharmValue is read before the embedded player record, the reverse of the order used by
        /// LWStarRankingInfo.
        /// </summary>
        public int CharmValue { get; private set; }

        public LWStarPlayerEntity PlayerEntity { get; private set; }

        /// <summary>
        /// Not read from the wire; StartChallengeRes sets it to the entry's zero-based position in
        /// the server's list.
        /// </summary>
        public int m_nIndex; //自定义属性

        /// <summary>
        /// Always creates a new PlayerEntity on decode, so a second decode replaces the record
        /// rather than updating it.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                CharmValue = DataIn.GetInt();
                PlayerEntity = new LWStarPlayerEntity();
                PlayerEntity.DoDecode(DataIn);
            }
        }
    }

    /// <summary>
    /// 摇号机器信息
    /// </summary>
    public class LotteryInfo
    {
        public LotteryInfo()
        {
        }

        /// <summary>
        /// Decoded fields in wire order: id byte, currency cost int, charm value int, maximum join
        /// count uint and open remaining time uint.
        /// </summary>
        public byte LotteryID { get; private set; }
        //0-1
        public int CurrencyValue { get; private set; }
        //消耗光玉
        public int CharmValue { get; private set; }
        //获得好玩程度值                                                        
        public uint MaxJoinNum { get; private set; }
        public uint OpenSurplusTime { get; private set; }
        //剩余时间

        public void DoDecode(NetReadBuffer DataIn)
        {
            // Null input leaves all five properties at their previous values, which are zero and
            // default for a new instance.
            if (DataIn != null)
            {
                LotteryID = DataIn.GetByte();
                CurrencyValue = DataIn.GetInt();
                CharmValue = DataIn.GetInt();
                MaxJoinNum = DataIn.GetUInt();
                OpenSurplusTime = DataIn.GetUInt();
            }
        }
    }

    /// <summary>
    /// Entry type for ranking lists; it has public fields and implements IDoDecode so generic list
    /// readers can decode it.
    /// </summary>
    public class LWStarRankingInfo : IDoDecode
    {
        public uint mRoleId;
        public string mRoleName;
        public byte mCharmLevel;
        public int mCharmValue;
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Role id, name, level byte, then value int; this order must match the server's
                // ranking entry layout.
                mRoleId = DataIn.GetUInt();
                mRoleName = DataIn.GetPerfixString();
                mCharmLevel = DataIn.GetByte();
                mCharmValue = DataIn.GetInt();
            }
        }
    }

    #region 挑战
    /// <summary>
    /// 开始挑战请求
    /// </summary>
    public class GameMsg_C2S_LWStar_StartChallengeReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_StartChallengeReq()
            : base(GameMsgType.MSG_C2S_LWStar_StartChallengeReq)
        {
        }

        /// <summary>
        /// Empty request body; the challenge is started by message type alone.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 开始挑战回应
    /// </summary>
    public class GameMsg_S2C_LWStar_StartChallengeRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_StartChallengeRes()
            : base(GameMsgType.MSG_S2C_LWStar_StartChallengeRes)
        {
        }

        public byte m_nError;
        //0成功, 1 没有可见名人, 2 未知错误
        public List<LWStarPlayerEntitySub> m_listPlayer;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Error byte first, then a ushort count and that many LWStarPlayerEntitySub
                // records.
                m_nError = DataIn.GetByte();
                ushort length = DataIn.GetUShort();
                // m_listPlayer is only created for a positive count; with zero players it stays
                // null even though decode returns true.
                if (length > 0)
                {
                    m_listPlayer = new List<LWStarPlayerEntitySub>();
                    LWStarPlayerEntitySub entity = null;
                    for (int i = 0; i < length; ++i)
                    {
                        entity = new LWStarPlayerEntitySub();
                        entity.DoDecode(DataIn);
                        // Records the entry's position so later code can refer back to the
                        // server's order; for three players the indices are 0, 1 and 2.
                        entity.m_nIndex = i;
                        m_listPlayer.Add(entity);
                    }
                }
                return true;
            }

            return false;
        }

    }

    #endregion 挑战
    #region 发起挑战

    /// <summary>
    /// 开始挑战请求
    /// </summary>
    public class GameMsg_C2S_LWStar_StartPromotionReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_StartPromotionReq()
            : base(GameMsgType.MSG_C2S_LWStar_StartPromoteReq)
        {
        }

        /// <summary>
        /// Each dictionary maps a cloth type to an id and is encoded as one Pos2Cloth group.
        /// </summary>
        public List<Dictionary<ItemCloth_Type, UInt32>> m_ClothGroupList;

		public uint m_nRoleId;
		
        /// <summary>
        /// Writes a ushort group count, each group through Pos2Cloth.DoEncode, and finally
        /// m_nRoleId, so the role id always comes after the groups.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                // A null or empty list is sent as a count of zero with no groups, so the receiver
                // still finds the role id right after the count.
                if (m_ClothGroupList == null || m_ClothGroupList.Count == 0)
                {
                    DataOut.PutUShort(0);
                }
                else
                {
                    // The count is sent as a ushort, so the list is expected to hold at most 65535
                    // groups.
                    DataOut.PutUShort((ushort)m_ClothGroupList.Count);
                    Pos2Cloth c2p = null;
                    for (int i = 0; i < m_ClothGroupList.Count; ++i)
                    {
                        // A fresh Pos2Cloth wraps each dictionary without copying it, and only its
                        // encoding is written to the buffer.
                        c2p = new Pos2Cloth();
                        c2p.m_ClothDic = m_ClothGroupList[i];
                        c2p.DoEncode(DataOut);
                    }
                }
				DataOut.PutUInt(m_nRoleId);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 开始挑战回应
    /// </summary>
    public class GameMsg_S2C_LWStar_StartPromotionRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_StartPromotionRes()
            : base(GameMsgType.MSG_S2C_LWStar_StartPromoteRes)
        {
        }

        public EStartPromoteRes Error;

        public List<int> m_listTargetScore;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // The result byte is cast straight to EStartPromoteRes and stored in a public
                // field.
                Error = (EStartPromoteRes)DataIn.GetByte();
                ushort length = DataIn.GetUShort();
                // Target scores are read as ints; with a zero count m_listTargetScore stays null,
                // so callers must check it before reading.
                if (length > 0)
                {
                    m_listTargetScore = new List<int>();
                    for (int i = 0; i < length; ++i)
                    {
                        m_listTargetScore.Add(DataIn.GetInt());
                    }
                }
                return true;
            }

            return false;
        }
    }
    #endregion 挑战的过程

    #region 挑战结束

    /// <summary>
    /// 挑战结束回应
    /// </summary>
    public class GameMsg_S2C_LWStar_EndPromoteRes : GameMsgBase
    {
        public GameMsg_S2C_LWStar_EndPromoteRes()
            : base(GameMsgType.MSG_S2C_LWStar_EndPromoteRes)
        {
        }

        /// <summary>
        /// Public field set from the single byte of this reply; there is no separate raw byte to
        /// keep in step with it.
        /// </summary>
        public EPromoteRes Error;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                Error = (EPromoteRes)DataIn.GetByte();
                return true;
            }

            return false;
        }
    }

    #endregion 挑战结束

    #region 发起进入比赛

    /// <summary>
    /// 发起进入比赛通知
    /// </summary>
    public class GameMsg_S2C_LWStar_StartPKNotify : GameMsgBase
    {
        public GameMsg_S2C_LWStar_StartPKNotify()
            : base(GameMsgType.MSG_S2C_LWStar_StartPKRes)
        {
        }

        public RoomPlayerInfo m_FirstPlayerInfo;
        public EDancerType m_eOpponentType;       //NPC|真人

        public RoomPlayerInfo m_OpponentInfo;
        public byte[] m_stageInfo;
        public int m_nClothPercentScore;

        /// <summary>
        /// Reads the first player's room info, the opponent type, the opponent's room info, a stage
        /// byte block and finally the cloth percent score.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_FirstPlayerInfo = new RoomPlayerInfo();
                m_FirstPlayerInfo.doDecode(DataIn);

                // The type travels as an int but only its low byte is kept; for example, a value
                // of 257 becomes 1 before the cast to EDancerType.
                m_eOpponentType = (EDancerType)(byte)DataIn.GetInt();
                m_OpponentInfo = new RoomPlayerInfo();
                m_OpponentInfo.doDecode(DataIn);

                // The stage data is stored as raw bytes for later parsing; if GetFixLenBytes
                // returns null, m_stageInfo is null.
                m_stageInfo = DataIn.GetFixLenBytes();
                m_nClothPercentScore = DataIn.GetInt();

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 加载加载进度请求
    /// </summary>
    public class GameMsg_C2S_LWStar_LoadProgress : GameMsgBase
    {
        public GameMsg_C2S_LWStar_LoadProgress()
            : base(GameMsgType.MSG_C2S_LWStar_LoadProgress)
        {
        }

        /// <summary>
        /// Loading progress value sent to the server as an int; this class adds no range check of
        /// its own.
        /// </summary>
        public int m_nProgress;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt(m_nProgress);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 退出模拟间请求
    /// </summary>
    public class GameMsg_C2S_LWStar_QuitExamRoomReq : GameMsgBase
    {
        public GameMsg_C2S_LWStar_QuitExamRoomReq()
        : base(GameMsgType.MSG_C2S_LWStar_QuitExamRoomReq)
        {
        }

        /// <summary>
        /// No payload is written; leaving the room is signalled by the message type alone.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }

    #endregion 发起进入比赛
    #region 模拟间结束表演
    /// <summary>
    /// 服务器告知胜败方舞蹈结果
    /// </summary>
    public class GameMsg_S2C_LWStar_CommonDanceEndResult : GameMsgBase
    {
        public GameMsg_S2C_LWStar_CommonDanceEndResult()
            : base(GameMsgType.MSG_S2C_LWStar_CommonDanceEndResult)
        {
        }

        public LWStarDanceResult m_WinerDanceResult;

        public LWStarDanceResult m_LoserDanceResult;

        /// <summary>
        /// The winner's result is always decoded before the loser's, so the order of the two fields
        /// matches the server's write order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_WinerDanceResult = new LWStarDanceResult();
                m_WinerDanceResult.DoDecode(DataIn);

                m_LoserDanceResult = new LWStarDanceResult();
                m_LoserDanceResult.DoDecode(DataIn);

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 台秀（单人）服务器返回
    /// </summary>
    public class GameMsg_S2C_LWStar_TShowSingleResult : GameMsgBase
    {
        public GameMsg_S2C_LWStar_TShowSingleResult()
            : base(GameMsgType.MSG_S2C_LWStar_TShowSingleResult)
        {
        }

        public LWStarDanceResult m_WinerDanceResult;

        public LWStarDanceResult m_LoserDanceResult;

        /// <summary>
        /// Same layout as the common dance result: two LWStarDanceResult records, winner first,
        /// each rebuilt on every decode.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_WinerDanceResult = new LWStarDanceResult();
                m_WinerDanceResult.DoDecode(DataIn);

                m_LoserDanceResult = new LWStarDanceResult();
                m_LoserDanceResult.DoDecode(DataIn);

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 台秀（多人）服务器返回
    /// </summary>
    public class GameMsg_S2C_LWStar_TShowMultiResult : GameMsgBase
    {
        public GameMsg_S2C_LWStar_TShowMultiResult()
            : base(GameMsgType.MSG_S2C_LWStar_TShowDanceEndResult)
        {
        }

        public LWStarPVPMultiResult m_WinerMultiResult;

        public LWStarPVPMultiResult m_LoserMultiResult;

        /// <summary>
        /// Two LWStarPVPMultiResult records, winner then loser; each one consumes its own
        /// variable-length data before the next is read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_WinerMultiResult = new LWStarPVPMultiResult();
                m_WinerMultiResult.DoDecode(DataIn);

                m_LoserMultiResult = new LWStarPVPMultiResult();
                m_LoserMultiResult.DoDecode(DataIn);

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Plain holder for PvE room settings with no encode or decode methods; m_listDancer is null
    /// until code assigns it.
    /// </summary>
    public class LWStarPVERoomInfo
    {
        public byte m_nRoomType;
        //野外房间对战
        public byte m_nSceneID;
        //场景id
        public int m_nSongID;
        //舞曲ID
        public byte m_nMode;
        //舞曲模式
        public byte m_nLevel;
        //舞曲难度
        public uint m_nOpponentScore;                //npc的总分数
        public List<RoomPlayerInfo> m_listDancer;
    }
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class LWStarPVPPlayerInfo
    {
        /// <summary>
        /// Defaults to true for every new instance until code sets it otherwise.
        /// </summary>
        public bool mIsLeft = true;

        public LWStarPVPPlayerInfo()
        {
        }

        public uint m_nRoleId;

        public bool m_bIsBoy;

        public string m_strRoleName;

        /// <summary>
        /// Item and gene data are held as NetReadBuffer instances, to be parsed by whatever code
        /// reads them later.
        /// </summary>
        public NetReadBuffer m_ItemBuffer;

        public NetReadBuffer m_GeneBuffer;

        public bool m_bIsNpc;

        public int m_nWinCount;

        public string m_strNpcPhotoName;

        public uint m_nCurScore;

        public int m_nClothPercentScore;

        /// <summary>
        /// Zero means no total has been given; a nonzero value set through SetTotalScore overrides
        /// the computed score.
        /// </summary>
        private uint m_nTotalScore;

        /// <summary>
        /// Returns the stored total when it is nonzero; otherwise it scales the current score by
        /// the cloth percent in hundredths of a percent. For example, 5000 with a bonus of 1500
        /// gives 5000 * 11500 / 10000 = 5750, and a bonus of -2000 gives 4000.
        /// </summary>
        public uint CalcedScore
        {
            get
            {
                if (m_nTotalScore != 0)
                {
                    return m_nTotalScore;
                }

                // The multiplication is done in long because the 10000L operand promotes it, so a
                // large m_nCurScore times 11500 does not wrap as uint arithmetic would; integer
                // division then drops any fraction.
                return (uint)(m_nCurScore * (10000L + m_nClothPercentScore) / 10000L);
            }
        }

        /// <summary>
        /// Passing zero clears the override, and CalcedScore then goes back to computing from
        /// m_nCurScore and m_nClothPercentScore.
        /// </summary>
        public void SetTotalScore(uint totalScore)
        {
            m_nTotalScore = totalScore;
        }
    }
    #endregion 模拟间结束表演
}
