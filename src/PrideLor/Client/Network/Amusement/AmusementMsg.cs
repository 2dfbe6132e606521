/*
 * Holds the parameter types exchanged for amusement interactions. Action parameters report their
 * kind through ActionType. Their DoEncode writes only what the client sends, while DoDecode reads
 * the larger form the server returns, so the two directions have different layouts. Event
 * parameters decode the per-event payload after AmusementEventParamFactory has created them and
 * set EventID.
 */
using System;
using UnityEngine;

using PrideLor.Client.Common;

// [注释]联谊小屋同屏协议
namespace PrideLor.Client.Network.Amusement
{
    #region AmusementActionParam
    /// <summary>
    /// 操作参数基类
    /// </summary>
    public class AmusementActionParam
    {
        /// <summary>
        /// The base getter returns whatever the private setter last stored, and nothing in this
        /// class sets it. The derived classes override the getter with a fixed AmusementAction
        /// value.
        /// </summary>
        virtual public byte ActionType { get; private set; }

        virtual public void DoDecode(NetReadBuffer DataIn) {}
        virtual public void DoEncode(NetWriteBuffer DataOut) {}
    }

    // 摆拍
    public class AmusementActionParam_Pose : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID
        public byte     m_PoseAniID;    // 动作ID


        override public byte ActionType
        {
            get { return AmusementAction.Pose; }
        }

        /// <summary>
        /// Incoming data carries the role ID and then the pose byte.
        /// </summary>
        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_PoseAniID = DataIn.GetByte();
        }

        /// <summary>
        /// Outgoing data carries only the pose byte; m_RoleID is used only when decoding.
        /// </summary>
        override public void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PoseAniID);
        }
    }

    // 停止摆拍
    public class AmusementActionParam_StopPose : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID

        override public byte ActionType
        {
            get { return AmusementAction.StopPose; }
        }

        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }

        override public void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }
    
    // 使用道具
    public class AmusementActionParam_UseItem : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID
        public byte     m_ItemIndex;    // 道具在背包里的索引
        public byte     m_PartnerType;  //自动邀请对象的类型
        public float    m_Duration;
        public bool     m_bIsInviter;

        override public byte ActionType
        {
            get { return AmusementAction.UseItem; }
        }

        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
            m_PartnerType = DataIn.GetByte();
            // The duration arrives as an int and is widened to float, so 30 becomes 30.0f with no
            // fractional part.
            int duration = DataIn.GetInt();
            m_Duration = duration;
            m_bIsInviter = DataIn.GetBool();
        }

        /// <summary>
        /// Only the item index is sent; the other fields come from the server's decode.
        /// </summary>
        override public void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_ItemIndex);    // 道具在背包里的索引
        }
    }

    // 停止使用道具
    public class AmusementActionParam_StopUseItem : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID


        override public byte ActionType
        {
            get { return AmusementAction.StopUseItem; }
        }

        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }

        override public void DoEncode(NetWriteBuffer DataOut)
        {
            
        }
    }

    // 自动邀请
    public class AmusementActionParam_Invite : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID


        override public byte ActionType
        {
            get { return AmusementAction.Invite; }
        }

        /// <summary>
        /// Reads nothing; this action is only meaningful when sent.
        /// </summary>
        override public void DoDecode(NetReadBuffer DataIn)
        {
        }

        override public void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleID);    // 邀请的目标角色ID;
        }
    }

    // 请求（邀请方）
    public class AmusementActionParam_GetRequest : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID
        public string   m_RoleName  = string.Empty;
        public byte     m_RoleSex;
        public bool     m_bIsVIP;
        public ushort   m_nVIPLevel;
        public byte     m_ItemIndex;    // 道具在背包里的索引
        public string   m_Notice    = string.Empty;

        override public byte ActionType
        {
            get { return AmusementAction.GetRequest; }
        }

        /// <summary>
        /// Read order: role ID uint, name string, sex byte, VIP bool, VIP level ushort, item index
        /// byte, then the notice string.
        /// </summary>
        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RoleSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_ItemIndex = DataIn.GetByte();
            m_Notice = DataIn.GetPerfixString();
        }

        override public void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }

    // 响应（被邀请方）
    public class AmusementActionParam_Response : AmusementActionParam
    {
        public uint     m_RoleID;       // 角色ID
        public byte     m_ItemIndex;    // 道具在背包里的索引

        public bool m_Accept;
        
        override public byte ActionType
        {
            get { return AmusementAction.Response; }
        }

        /// <summary>
        /// Only the accept flag is read back. m_RoleID and m_ItemIndex keep whatever values were
        /// set before the call.
        /// </summary>
        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_Accept = DataIn.GetBool();
        }

        /// <summary>
        /// Sends the role ID, the item index and the accept flag, in that order.
        /// </summary>
        override public void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleID);
            DataOut.PutByte(m_ItemIndex);
            DataOut.PutBool(m_Accept);
        }
    }

    #endregion

    #region AmusementEventParam
    /// <summary>
    /// 事件参数基类
    /// </summary>
    public class AmusementEventParam
    {
        public AmusementEvent EventID { get; set; }
        
        virtual public void DoDecode(NetReadBuffer DataIn) {}
    }

    // 旋转木马
    public class AmusementEventParam_MerryGoRound : AmusementEventParam
    {
        public Single m_Duration;
        public string m_MusicName = string.Empty;

        override public void DoDecode(NetReadBuffer DataIn)
        {
            // The duration is sent as a whole-number int and then stored as a Single.
            Int32 A = DataIn.GetInt();
            m_Duration = A;
            m_MusicName = DataIn.GetPerfixString();
        }
    }

    // 祝寿
    public class AmusementEventParam_ExtraExp : AmusementEventParam
    {
        public uint     m_RoleID;
        public Int32    m_Exp;

        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_Exp = DataIn.GetInt();
        }
    }

    // 秋千
    public class AmusementEventParam_PushSwing : AmusementEventParam
    {
        public byte m_PowerLev;
        public Single m_Duration;
        public string m_MusicName = string.Empty;

        /// <summary>
        /// Reads the power level byte and the duration int. m_MusicName is not read, so it keeps
        /// its empty default.
        /// </summary>
        override public void DoDecode(NetReadBuffer DataIn)
        {
            m_PowerLev = DataIn.GetByte();
            Int32 A = DataIn.GetInt();
            m_Duration = A;
        }
    }

    // 水下摩天轮
    public class AmusementEventParam_UnderseaBoat : AmusementEventParam
    {
        public byte m_DesDock;
        public Single m_Duration;
        override public void DoDecode(NetReadBuffer DataIn)
        {
            // Reads the destination dock byte and then the duration int. This class also decodes
            // MiniTrain events.
            m_DesDock = DataIn.GetByte();
            Int32 A = DataIn.GetInt();
            m_Duration = A;
        }
    }

    #endregion
}
