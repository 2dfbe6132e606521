/*
 * Defines the client's amusement-room network messages. Most client requests override doEncode to
 * write public fields into the outgoing buffer, and most server messages override doDecode to read
 * the buffer back into public fields for handlers. Fields are written or read one after another
 * with no field tags, so the order inside each method is the wire format and must match the server
 * exactly. The event notice picks its payload type at runtime from the event id, and counted lists
 * are read as a ushort count followed by that many self-decoding items. Several server messages
 * expose a static CreateMsg that returns a fresh instance for a caller to decode into.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    ///     事件公告
    /// </summary>
    public class GameMsg_S2C_AmusementEventNotic : GameMsgBase
    {
        /// <summary>
        /// Taken from the first byte of the message; it decides which parameter type is built for
        /// m_Param.
        /// </summary>
        public AmusementEvent m_EventID;
        /// <summary>
        /// Event-specific payload built by the parameter factory; it stays null when the factory
        /// has no product for m_EventID.
        /// </summary>
        public AmusementEventParam m_Param;

        public GameMsg_S2C_AmusementEventNotic()
            : base(GameMsgType.MSG_S2C_AmusementEventNotic)
        {
        }

        /// <summary>
        /// Reads the event byte, asks the singleton factory for a matching parameter object, and
        /// lets that object read the rest of the buffer. When no product exists, the error is
        /// logged, m_Param ends up null and the method still returns true, so handlers must check
        /// m_Param before using it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_EventID = (AmusementEvent)DataIn.GetByte();
            var param = InstanceBase<AmusementEventParamFactory>.Instance.CreateProduct(m_EventID);
            if (param != null)
            {
                param.DoDecode(DataIn);
            }
            else
            {
                Debug.LogError("AmusementRoomInfo.DoDecode param can not be null.");
            }
            m_Param = param;
            return true;
        }

        /// <summary>
        /// Returns a fresh, undecoded instance; doDecode fills it afterwards.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementEventNotic();
        }
    }

    /// <summary>
    ///     用于通知快速匹配
    /// </summary>
    public class GameMsg_C2S_AmuseApplyMatch : GameMsgBase
    {
        public bool m_bCreate = false;
        public byte m_intSceneID; //游戏场景
        public byte m_intTitleID; //玩法命令
        /// <summary>
        /// Starts empty, so an unset name is encoded as an empty string rather than null.
        /// </summary>
        public string m_strRoomName = string.Empty;

        public GameMsg_C2S_AmuseApplyMatch()
            : base(GameMsgType.MSG_C2S_AmuseApplyMatch)
        {
        }

        /// <summary>
        /// Wire order is create flag, room name, title byte, then scene byte, which differs from
        /// the field declaration order; keep this order in step with the server's reader.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCreate);
            DataOut.PutString(m_strRoomName);
            DataOut.PutByte(m_intTitleID);
            DataOut.PutByte(m_intSceneID);
            return true;
        }
    }

    /// <summary>
    ///     C-->通知服务端 把人加入同一个游戏房间
    /// </summary>
    public class GameMsg_C2S_SwitchToRoom : GameMsgBase
    {
        public byte m_PhoneOS;

        public GameMsg_C2S_SwitchToRoom() : base(GameMsgType.MSG_C2S_SwitchToRoom)
        {
        }


        /// <summary>
        /// The body is the single m_PhoneOS byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PhoneOS);
            return true;
        }
    }

    /// <summary>
    ///     TS-->通知客户端开始退出倒计时
    ///     成功返回消息 如果这里是错误的 则客户端同时也会收到 ExitRoom的操作
    /// </summary>
    public class GameMsg_S2C_SwitchToRoomResult : GameMsgBase
    {
        public uint m_ErrorCode;

        public GameMsg_S2C_SwitchToRoomResult() : base(GameMsgType.MSG_S2C_SwitchToRoomResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToRoomResult();
        }
    }

    /// <summary>
    ///     TS-->通知开始倒计时
    /// </summary>
    public class GameMsg_S2C_SwitchToRoomTimeBegin : GameMsgBase
    {
        public int m_CountDownTime;

        public GameMsg_S2C_SwitchToRoomTimeBegin() : base(GameMsgType.MSG_S2C_SwitchToRoomTimeBegin)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CountDownTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToRoomTimeBegin();
        }
    }

    /// <summary>
    ///     请求推荐交互动作
    /// </summary>
    public class GameMsg_C2S_AmusementRecommendInteract : GameMsgBase
    {
        public GameMsg_C2S_AmusementRecommendInteract()
            : base(GameMsgType.MSG_C2S_AmusementRecommendInteract)
        {
        }

        /// <summary>
        /// Nothing is written, so the message type alone carries the request and the body is empty.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    ///     服务器发送推荐交互动作
    /// </summary>
    public class GameMsg_S2C_AmusementRecommendInteractResult : GameMsgBase
    {
        public List<AmusementInteractActionInfo> m_listInteractActionInfo;

        public GameMsg_S2C_AmusementRecommendInteractResult()
            : base(GameMsgType.MSG_S2C_AmusementRecommendInteractResult)
        {
        }

        /// <summary>
        /// The list is created only on the first decode and is then appended to, so decoding the
        /// same instance twice adds to the earlier entries instead of replacing them. The ushort
        /// count caps a reply at 65535 items, and each item reads its own fields from the buffer in
        /// turn.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (m_listInteractActionInfo == null)
            {
                m_listInteractActionInfo = new List<AmusementInteractActionInfo>();
            }

            ushort len = DataIn.GetUShort();
            AmusementInteractActionInfo item = null;
            for (int i = 0; i < len; ++i)
            {
                item = new AmusementInteractActionInfo();
                item.doDecode(DataIn);
                m_listInteractActionInfo.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementRecommendInteractResult();
        }
    }

    /// <summary>
    ///     选择本地玩家交互动作
    /// </summary>
    public class GameMsg_C2S_ChooseInteractAction : GameMsgBase
    {
        public byte m_nActionId;
        public uint m_nRoleId;

        public GameMsg_C2S_ChooseInteractAction()
            : base(GameMsgType.MSG_C2S_ChooseInteractAction)
        {
        }

        /// <summary>
        /// Role id goes first and the action byte second, the reverse of the field order above.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutByte(m_nActionId);
            return true;
        }
    }

    /// <summary>
    ///     选择本地玩家交互动作返回
    /// </summary>
    public class GameMsg_S2C_ChooseInteractActionRes : GameMsgBase
    {
        public byte m_nResult;

        public GameMsg_S2C_ChooseInteractActionRes()
            : base(GameMsgType.MSG_S2C_ChooseRes)
        {
        }

        /// <summary>
        /// Returns false only when DataIn is null, leaving m_nResult unchanged; otherwise it reads
        /// one result byte.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            var res = false;
            if (DataIn != null)
            {
                m_nResult = DataIn.GetByte();

                res = true;
            }

            return res;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChooseInteractActionRes();
        }
    }

    /// <summary>
    ///     推送他人交互动作请求
    /// </summary>
    public class GameMsg_S2C_InteractRequestRes : GameMsgBase
    {
        public byte m_nActionId;
        public bool m_IsShowTips;
        public uint m_nRequestRoleId;

        public GameMsg_S2C_InteractRequestRes()
            : base(GameMsgType.MSG_S2C_InteractRequest)
        {
        }

        /// <summary>
        /// Reads the requesting role id, the action byte, then the tips flag. A null buffer makes
        /// it return false with the fields untouched.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            var res = false;
            if (DataIn != null)
            {
                m_nRequestRoleId = DataIn.GetUInt();
                m_nActionId = DataIn.GetByte();
                m_IsShowTips = DataIn.GetBool();
                res = true;
            }

            return res;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InteractRequestRes();
        }
    }

    /// <summary>
    ///     同意请求/拒绝请求，发送完拒绝请求后即交互结束
    /// </summary>
    public class GameMsg_C2S_AgreeInteractRequest : GameMsgBase
    {
        public bool m_IsAgree;
        public byte m_nPlayerStatus;
        public string m_strActionName = string.Empty;

        public GameMsg_C2S_AgreeInteractRequest()
            : base(GameMsgType.MSG_C2S_AgreeInteractRequest)
        {
        }

        /// <summary>
        /// Writes the status byte, the agree flag, then the action name. The name starts empty, so
        /// a refusal that sets no name still encodes a string.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPlayerStatus);
            DataOut.PutBool(m_IsAgree);
            DataOut.PutString(m_strActionName);
            return true;
        }
    }

    /// <summary>
    ///     同意请求返回
    /// </summary>
    public class GameMsg_S2C_AgreeInteractRequestRes : GameMsgBase
    {
        public bool m_IsAgree;
        public byte m_nOtherPlayerStatus;

        public GameMsg_S2C_AgreeInteractRequestRes()
            : base(GameMsgType.MSG_S2C_AgreeInteractRequset)
        {
        }

        /// <summary>
        /// Reads the other player's status byte before the agree flag, matching the
        /// status-then-flag order the request uses.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOtherPlayerStatus = DataIn.GetByte();
            m_IsAgree = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AgreeInteractRequestRes();
        }
    }

    /// <summary>
    ///     开始交互
    /// </summary>
    public class GameMsg_C2S_StartInteractRequest : GameMsgBase
    {
        public byte m_nActionId;

        public GameMsg_C2S_StartInteractRequest()
            : base(GameMsgType.MSG_C2S_StartInteractRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nActionId);
            return true;
        }
    }

    /// <summary>
    ///     服务器开始交互返回
    /// </summary>
    public class GameMsg_S2C_StartInteractResult : GameMsgBase
    {
        public byte m_nActionId;
        public byte m_nError;
        public uint m_nRoleId;

        public GameMsg_S2C_StartInteractResult()
            : base(GameMsgType.MSG_S2C_StartInteractResult)
        {
        }

        /// <summary>
        /// The error byte comes first, then the role id and the action id.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            m_nRoleId = DataIn.GetUInt();
            m_nActionId = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartInteractResult();
        }
    }

    /// <summary>
    ///     玩家请求结束交互
    /// </summary>
    public class GameMsg_C2S_EndInteractRequest : GameMsgBase
    {
        public GameMsg_C2S_EndInteractRequest()
            : base(GameMsgType.MSG_C2S_EndInteractRequest)
        {
        }

        /// <summary>
        /// No body is written; the message type alone asks to end the interaction.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    ///     服务器广播双方交互信息
    /// </summary>
    public class GameMsg_S2C_SyncOtherStartInteract : GameMsgBase
    {
        public uint m_nBeInviterRoleId;
        public byte m_nInteractActionId;
        public uint m_nInviterRoleId;

        public GameMsg_S2C_SyncOtherStartInteract()
            : base(GameMsgType.MSG_S2C_SyncOtherStartInteract)
        {
        }

        /// <summary>
        /// Reads the inviter first, then the invited role, then the action byte, unlike the
        /// declaration order of the fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviterRoleId = DataIn.GetUInt();
            m_nBeInviterRoleId = DataIn.GetUInt();
            m_nInteractActionId = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncOtherStartInteract();
        }
    }

    #region 游戏位置状态变化

    /// <summary>
    /// The state is narrowed to one byte when encoded, so RoomPosState values must fit in 0 to 255
    /// to arrive unchanged.
    /// </summary>
    public class GameMsg_C2S_ChangeAmuseRoomPosState : GameMsgBase
    {
        public RoomPosState m_nRoomPosState;

        public GameMsg_C2S_ChangeAmuseRoomPosState()
            : base(GameMsgType.MSG_C2S_ChangeAmuseRoomPosState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte) m_nRoomPosState);
            return true;
        }
    }

    /// <summary>
    /// The state byte is cast back to RoomPosState as read, so a byte with no named member yields
    /// an unnamed enum value.
    /// </summary>
    public class GameMsg_S2C_ChangeAmuseRoomPosStateSuc : GameMsgBase
    {
        public byte m_nRoomPos;
        public RoomPosState m_nRoomPosState;

        public GameMsg_S2C_ChangeAmuseRoomPosStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomPos = DataIn.GetByte();
            m_nRoomPosState = (RoomPosState) DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// Carries only an error text, read with GetPerfixString.
    /// </summary>
    public class GameMsg_S2C_ChangeAmuseRoomPosStateFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_ChangeAmuseRoomPosStateFail()
            : base(GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }
    }

    #endregion

    #region 快速匹配观星

    /// <summary>
    /// Declares no fields and does not override doEncode, so what it writes depends entirely on
    /// GameMsgBase.
    /// </summary>
    public class GameMsg_C2S_PicUpItemRefreshInfo : GameMsgBase
    {
        public GameMsg_C2S_PicUpItemRefreshInfo()
            : base(GameMsgType.MSG_C2S_PickUpItemRefreshInfo)
        {
        }
    }

    public class GameMsg_S2C_PicUpItemRefreshInfo : GameMsgBase
    {
        public Dictionary<int, bool> m_RefreshInfo;

        public GameMsg_S2C_PicUpItemRefreshInfo()
            : base(GameMsgType.MSG_S2C_PickUpItemRefreshInfo)
        {
        }

        /// <summary>
        /// Builds a new dictionary on every decode, keyed by point id. Each entry arrives flag
        /// first and id second. A repeated id overwrites the earlier flag: entries (true, 5) then
        /// (false, 5) leave [5] = false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            m_RefreshInfo = new Dictionary<int, bool>();
            int pointid = 0;
            bool refresh = false;
            for (int i = 0; i < count; i++)
            {
                refresh = DataIn.GetBool();
                pointid = DataIn.GetInt();
                m_RefreshInfo[pointid] = refresh;
            }
            return true;
        }
    }

    public class GameMsg_C2S_PickUpItemReq : GameMsgBase
    {
        public int m_PointId;

        public GameMsg_C2S_PickUpItemReq()
            : base(GameMsgType.MSG_C2S_PickUpItemReq)
        {
        }

        /// <summary>
        /// Writes the point id, then returns whatever the base encoder returns, so anything
        /// GameMsgBase writes follows the id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_PointId);
            return base.doEncode(DataOut);
        }
    }

    public class GameMsg_S2C_PickUpItemRes : GameMsgBase
    {
        public uint m_Feature;
        public string m_Effect;
        public PickUpItemState m_res;
        public PickUpLucky m_RareType;
        public List<RewardItemElem> m_ItemList;
        public List<RewardItemElem> m_RareItemList;

        public GameMsg_S2C_PickUpItemRes() : base(GameMsgType.MSG_S2C_PickUpItemRes)
        {
        }


        /// <summary>
        /// Reads the result and rarity bytes, then two counted lists of reward items (normal, then
        /// rare), each pre-sized to its count. It ends with the effect string and the feature
        /// value. A count of 0 gives an empty list, not null.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_res = (PickUpItemState) DataIn.GetByte();
            m_RareType = (PickUpLucky) DataIn.GetByte();
            ushort size = DataIn.GetUShort();
            m_ItemList = new List<RewardItemElem>(size);
            RewardItemElem item = null;
            for (int i = 0; i < size; ++i)
            {
                item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ItemList.Add(item);
            }

            size = DataIn.GetUShort();
            m_RareItemList = new List<RewardItemElem>(size);
            for (int i = 0; i < size; ++i)
            {
                item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RareItemList.Add(item);
            }
            m_Effect = DataIn.GetPerfixString();
            m_Feature = DataIn.GetUInt();
            return true;
        }
    }

    #endregion

    #region 快速匹配游戏碰撞

    public class GameMsg_C2S_AmuseCollisionConfig : GameMsgBase
    {
        public AsmusementCollisionConfig m_Config;

        public GameMsg_C2S_AmuseCollisionConfig() : base(GameMsgType.MSG_S2C_CollisionConfig)
        {
        }

        /// <summary>
        /// A new config object replaces any earlier one and reads its own fields from the buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Config = new AsmusementCollisionConfig();
            m_Config.doDecode(DataIn);
            return true;
        }
    }

    public class GameMsg_C2S_AmuseCollisionReq : GameMsgBase
    {
        public uint m_RoleId;

        public GameMsg_C2S_AmuseCollisionReq() : base(GameMsgType.MSG_C2S_CollisionReq)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }

    public class GameMsg_S2C_AmuseCollisionRes : GameMsgBase
    {
        public ConllisionRes m_Error;

        public GameMsg_S2C_AmuseCollisionRes() : base(GameMsgType.MSG_S2C_CollisionRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // One byte cast straight to ConllisionRes.
            m_Error = (ConllisionRes) DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_S2C_AmuseCollisionJudgeRes : GameMsgBase
    {
        public uint m_VictorId;
        public List<AmusementCollisionInfo> m_Infos;

        public GameMsg_S2C_AmuseCollisionJudgeRes() : base(GameMsgType.MSG_S2C_CollisionJudgeRes)
        {
        }

        /// <summary>
        /// Reads the winner's role id, then a ushort count and that many collision entries, each
        /// decoding itself. A count of 0 leaves an empty list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_VictorId = DataIn.GetUInt();
            ushort size = DataIn.GetUShort();
            AmusementCollisionInfo info = null;
            m_Infos = new List<AmusementCollisionInfo>(size);
            for (int i = 0; i < size; ++i)
            {
                info = new AmusementCollisionInfo();
                info.doDecode(DataIn);
                m_Infos.Add(info);
            }
            return true;
        }
    }

    #endregion
}
