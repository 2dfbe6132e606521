/*
 * Defines the amusement room network messages. Client-to-server classes override doEncode to write
 * their fields in a fixed order, and server-to-client classes override doDecode and offer a static
 * CreateMsg that returns a new instance. Each constructor passes its own GameMsgType to
 * GameMsgBase, which ties the class to one message id. Room data is decoded through
 * AmusementRoomBrief, AmusementRoomInfo and AmusementPlayer, so their field order is part of these
 * message formats. The two action messages use a leading type byte to choose which
 * AmusementActionParam subclass writes or reads the rest of the body. The decoders shown return
 * true without checking the data they read.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Amusement
{
    //请求多人游戏房间列表
    public class GameMsg_C2S_RequestAmusementRoomList : GameMsgBase
    {
        /// <summary>
        /// The page number is sent as a ushort and is the only field in the body.
        /// </summary>
        public ushort m_RequestPage;

        public GameMsg_C2S_RequestAmusementRoomList()
            : base(GameMsgType.MSG_C2S_GetAmuseRoomList)
        {
        }

        //将数据转化成网络流，供发送使用
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_RequestPage);
            return true;
        }
    }

    //请求多人游戏房间列表回馈
    public class GameMsg_S2C_RequestAmusementRoomListRes : GameMsgBase
    {

        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<AmusementRoomBrief> m_RoomInfoList = new List<AmusementRoomBrief>();

        public GameMsg_S2C_RequestAmusementRoomListRes()
            : base(GameMsgType.MSG_S2C_GetAmuseRoomListRes)
        {
        }

        //将收到的网络流数据反序列化成游戏消息
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the current page, the total, then a room count followed by that many brief
            // room records, which are appended to the list.
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            ushort uRoomCount = DataIn.GetUShort();
            for (int i = 0; i < uRoomCount; i++)
            {
                AmusementRoomBrief room = new AmusementRoomBrief();
                room.DoDecode(DataIn);
                m_RoomInfoList.Add(room);
            }
            return true;
        }

        //创建此消息的静态方法
        public static GameMsgBase CreateMsg()
        {
            // A new instance per call keeps decoded lists from one message out of the next.
            return new GameMsg_S2C_RequestAmusementRoomListRes();
        }
    }



    //请求创建多人游戏房间
    public class GameMsg_C2S_RequestCreateAmusementRoom : GameMsgBase
    {
        public byte m_SceneID;
        public byte m_TitleID;
        public string m_RoomName = string.Empty;
        public string m_Password = string.Empty;

        public GameMsg_C2S_RequestCreateAmusementRoom()
            : base(GameMsgType.MSG_C2S_CreateAmuseRoom)
        {
        }

        // 将数据转化成网络流，供发送使用
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The wire order is name, password, title, scene, which differs from the field
            // declaration order; the receiver must expect this order.
            DataOut.PutString(m_RoomName);
            DataOut.PutString(m_Password);
            DataOut.PutByte(m_TitleID);
            DataOut.PutByte(m_SceneID);

            return true;
        }
    }

    //创建多人游戏房间回复
    public class GameMsg_S2C_RequestCreateAmusementRoomSuc : GameMsgBase
    {
        public AmusementRoomInfo m_RoomInfo = new AmusementRoomInfo();

        public GameMsg_S2C_RequestCreateAmusementRoomSuc()
            : base(GameMsgType.MSG_S2C_CreateAmuseRoomSuc)
        {
        }

        /// <summary>
        /// The whole body is one room record, so the layout is defined by
        /// AmusementRoomInfo.DoDecode.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCreateAmusementRoomSuc();
        }
    }

    //请求进入多人游戏房间
    public class GameMsg_C2S_TryEnterAmusementRoom : GameMsgBase
    {
        public uint m_RoomId;

        public GameMsg_C2S_TryEnterAmusementRoom()
            : base(GameMsgType.MSG_C2S_TryEnterAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends only the room id; the password goes with the separate enter message.
            DataOut.PutUInt(m_RoomId);
            return true;
        }
    }

    //通知多人游戏房间需要密码
    public class GameMsg_S2C_RequestAmusementRoomPwd : GameMsgBase
    {
        public uint m_RoomId;
        public GameMsg_S2C_RequestAmusementRoomPwd()
            : base(GameMsgType.MSG_S2C_AmuseRoomRequirePwd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is just the id of the room that asked for a password.
            m_RoomId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestAmusementRoomPwd();
        }
    }

    //请求进入多人游戏房间
    public class GameMsg_C2S_RequestEnterAmusementRoom : GameMsgBase
    {
        public uint m_RoomId;
        public string m_RoomPwd = string.Empty;

        public GameMsg_C2S_RequestEnterAmusementRoom()
            : base(GameMsgType.MSG_C2S_EnterAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes the room id and then the password string, which is empty when the client has
            // none.
            DataOut.PutUInt(m_RoomId);
            DataOut.PutString(m_RoomPwd);
            return true;
        }
    }

    //请求离开多人游戏房间
    public class GameMsg_C2S_QuitAmusementRoom : GameMsgBase
    {
        public RoomQuitToOther m_HallId;

        public GameMsg_C2S_QuitAmusementRoom()
            : base(GameMsgType.MSG_C2S_QuitAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The destination enum is narrowed to a single byte, so values above 255 keep only
            // their low 8 bits.
            DataOut.PutByte((byte)m_HallId);
            return true;
        }
    }

    //请求离开多人游戏房间回复
    public class GameMsg_S2C_QuitAmusementRoomSuc : GameMsgBase
    {
        public RoomQuitInfo m_QuitInfo;
        public GameMsg_S2C_QuitAmusementRoomSuc()
            : base(GameMsgType.MSG_S2C_QuitAmuseRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new RoomQuitInfo is built on each decode from the quit type byte, the kicked role
            // id and the destination byte.
            m_QuitInfo = new RoomQuitInfo();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementRoomSuc();
        }
    }

    //进入多人游戏房间通知其他人
    public class GameMsg_S2C_EnterAmusementPlayer : GameMsgBase
    {
        public AmusementPlayer m_PlayerInfo = new AmusementPlayer();

        public GameMsg_S2C_EnterAmusementPlayer()
            : base(GameMsgType.MSG_S2C_AmuseEnterPlayer)
        {
        }

        //将收到的网络流数据反序列化成游戏消息
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Uses the same per-player layout as the player entries inside a full room record.
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }

        //创建此消息的静态方法
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterAmusementPlayer();
        }
    }

    //从多人游戏房间掉线通知其他人
    public class GameMsg_S2C_QuitAmusementPlayer : GameMsgBase
    {

        public byte m_QuitType;
        public uint m_QuitPlayerId;
        public uint m_NewHostId;
        public string m_Passward = string.Empty;
        public GameMsg_S2C_QuitAmusementPlayer()
            : base(GameMsgType.MSG_S2C_AmuseQuitPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the quit type, the leaving player, the new host id, then a password string.
            m_QuitType = DataIn.GetByte();
            m_QuitPlayerId = DataIn.GetUInt();
            m_NewHostId = DataIn.GetUInt();
            m_Passward = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementPlayer();
        }
    }

    //修改多人游戏房间信息
    public class GameMsg_C2S_ChangeAmusementRoomInfo : GameMsgBase
    {

        public string m_NewName = string.Empty;
        public string m_NewPwd = string.Empty;
        public GameMsg_C2S_ChangeAmusementRoomInfo()
            : base(GameMsgType.MSG_C2S_ChangeAmuseRoomInfo)
        {
        }

        //将数据转化成网络流，供发送使用
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends the new name followed by the new password.
            DataOut.PutString(m_NewName);
            DataOut.PutString(m_NewPwd);
            return true;
        }
    }

    //修改多人游戏房间信息成功
    public class GameMsg_S2C_ChangeAmusementRoomInfoSuc : GameMsgBase
    {

        public bool m_HasPwd;
        public string m_NewName = string.Empty;
        public string m_NewPwd = string.Empty;
        public GameMsg_S2C_ChangeAmusementRoomInfoSuc()
            : base(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc)
        {
        }

        //将收到的网络流数据反序列化成游戏消息
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The name and password come first and the has-password flag last, matching the flag's
            // position in AmusementRoomInfo but not in AmusementRoomBrief.
            m_NewName = DataIn.GetPerfixString();
            m_NewPwd = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            return true;
        }

        //创建此消息的静态方法
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomInfoSuc();
        }
    }


    public class GameMsg_C2S_KickAmusementPlayer : GameMsgBase
    {

        public uint m_RoleId;

        public GameMsg_C2S_KickAmusementPlayer()
            : base(GameMsgType.MSG_C2S_AmuseKickPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is the role id of the player to remove.
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }


    public class GameMsg_C2S_ChangeAmusementRoomHost : GameMsgBase
    {

        public uint m_NewHostID;

        public GameMsg_C2S_ChangeAmusementRoomHost()
            : base(GameMsgType.MSG_C2S_AmusePromoteHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is the role id of the player who should become host.
            DataOut.PutUInt(m_NewHostID);
            return true;
        }
    }

    public class GameMsg_S2C_ChangeAmusementRoomHostSuc : GameMsgBase
    {
        public uint m_OldHostID;
        public uint m_NewHostID;
        public string m_RoomPwd = string.Empty;
        public GameMsg_S2C_ChangeAmusementRoomHostSuc()
            : base(GameMsgType.MSG_S2C_AmusePromoteHostSuc)
        {
        }

        //将收到的网络流数据反序列化成游戏消息
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads the old host, the new host and the room password, in that order.
            m_OldHostID = DataIn.GetUInt();
            m_NewHostID = DataIn.GetUInt();
            m_RoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomHostSuc();
        }
    }

    public class GameMsg_C2S_InviteAmusementPlayer : GameMsgBase
    {
        public List<uint> mInviteList = new List<uint>();
        public GameMsg_C2S_InviteAmusementPlayer()
            : base(GameMsgType.MSG_C2S_AmuseInvitePlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is written as a ushort before the ids. With 65,536 ids the count wraps to
            // 0, while every id is still written.
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int i = 0; i < mInviteList.Count; i++)
            {
                DataOut.PutUInt(mInviteList[i]);
            }
            return true;
        }
    }

    public class GameMsg_S2C_InviteAmusementPlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InviteAmusementPlayerSuc()
            : base(GameMsgType.MSG_S2C_AmuseInvitePlayerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is empty, so nothing is read.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteAmusementPlayerSuc();
        }
    }

    public class GameMsg_C2S_AmusementInviteResponse : GameMsgBase
    {
        public bool m_bAccept;
        public uint m_nRoomID;
        public GameMsg_C2S_AmusementInviteResponse()
            : base(GameMsgType.MSG_C2S_AmuseInviteeResponse)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes the accept flag before the room id.
            DataOut.PutBool(m_bAccept);
            DataOut.PutUInt(m_nRoomID);
            return true;
        }
    }

    public class GameMsg_C2S_DoAmusementAction : GameMsgBase
    {
        public byte m_ActionType;
        public AmusementActionParam m_Param;

        public GameMsg_C2S_DoAmusementAction()
            : base(GameMsgType.MSG_C2S_DoAmusementAction)
        {
        }

        /// <summary>
        /// The type byte is written first. m_Param is then cast to the subclass matching that type:
        /// a mismatched object throws InvalidCastException, and a null one throws when DoEncode is
        /// called. Type values outside the six listed write only the type byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_ActionType);
            if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_Pose)
            {
                AmusementActionParam_Pose param = (AmusementActionParam_Pose)m_Param;
                param.DoEncode(DataOut);
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_StopPose)
            {
                AmusementActionParam_StopPose param = (AmusementActionParam_StopPose)m_Param;
                param.DoEncode(DataOut);
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_UseItem)
            {
                AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)m_Param;
                param.DoEncode(DataOut);
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_StopUseItem)
            {
                AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)m_Param;
                param.DoEncode(DataOut);
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_Invite)
            {
                AmusementActionParam_Invite param = (AmusementActionParam_Invite)m_Param;
                param.DoEncode(DataOut);
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_Response)
            {
                AmusementActionParam_Response param = (AmusementActionParam_Response)m_Param;
                param.DoEncode(DataOut);
            }
            return true;
        }
    }

    public class GameMsg_S2C_DoAmusementActionSuc : GameMsgBase
    {
        public byte m_ActionType;
        public AmusementActionParam m_Param;

        public GameMsg_S2C_DoAmusementActionSuc()
            : base(GameMsgType.MSG_S2C_DoAmusementActionSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The type byte chooses the subclass to decode. Unlisted types, including Invite,
            // leave m_Param null while still returning true, so handlers must check m_Param before
            // using it.
            m_ActionType = DataIn.GetByte();
            if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_Pose)
            {
                AmusementActionParam_Pose param = new AmusementActionParam_Pose();
                param.DoDecode(DataIn);
                m_Param = param;
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_StopPose)
            {
                AmusementActionParam_StopPose param = new AmusementActionParam_StopPose();
                param.DoDecode(DataIn);
                m_Param = param;
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_UseItem)
            {
                AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
                param.DoDecode(DataIn);
                m_Param = param;
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_StopUseItem)
            {
                AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
                param.DoDecode(DataIn);
                m_Param = param;
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_GetRequest)
            {
                // GetRequest is decoded here, although the encoder above has no branch for it.
                AmusementActionParam_GetRequest param = new AmusementActionParam_GetRequest();
                param.DoDecode(DataIn);
                m_Param = param;
            }
            else if (m_ActionType == (byte)AmuseEventActionType.AmuseEventAction_Response)
            {
                AmusementActionParam_Response param = new AmusementActionParam_Response();
                param.DoDecode(DataIn);
                m_Param = param;
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            // Registered creators call this to get an empty message before doDecode fills it.
            return new GameMsg_S2C_DoAmusementActionSuc();
        }
    }
}
