/*
 * Carries the outfit-group messages. One reply lists all cloth groups together with the current
 * one. Paired requests and replies select a group, replace a group's items and rename a group.
 * Requests encode their fields into a NetWriteBuffer, and replies decode a byte group number, then
 * a prefixed error string where there is one, then ushort-counted lists. Each list entry is
 * decoded by ClothGroupInfo, ClothGroupErrorInfo or ClothGroupItemInfo from the same buffer, so
 * each of those types must consume exactly its own bytes for the fields after it to line up.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Item
{
    #region GameMsg_S2C_GetClothGroups
    public class GameMsg_S2C_GetClothGroups : GameMsgBase
    {
        /// <summary>
        /// Index of the group in use, sent as a single byte.
        /// </summary>
        public byte m_nCurGroup;
        public List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();

        public GameMsg_S2C_GetClothGroups()
            : base(GameMsgType.MSG_S2C_GetClothGroups)
        {
        }

        /// <summary>
        /// Reads the current group byte, then a ushort count, then that many ClothGroupInfo
        /// entries, appended to the list created with the message.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {

            this.m_nCurGroup = DataIn.GetByte();
            ushort groupCount = DataIn.GetUShort();
            for (int i = 0; i < groupCount; ++i)
            {
                ClothGroupInfo oInfo = new ClothGroupInfo();
                oInfo.DoDecode(DataIn);
                this.m_listClothGroup.Add(oInfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetClothGroups();
        }
    }
    #endregion

    #region GameMsg_C2S_SelectClothGroup
    public class GameMsg_C2S_SelectClothGroup : GameMsgBase
    {
        public byte m_nSelectGroup;
        public GameMsg_C2S_SelectClothGroup()
            : base(GameMsgType.MSG_C2S_SelectClothGroup)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The whole body is the chosen group number as one byte.
            DataOut.PutByte(m_nSelectGroup);
            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_SelectClothGroupRes
    public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
    {

        public byte m_nSelectGroup;
        public string m_strError = string.Empty;
        public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();

        public GameMsg_S2C_SelectClothGroupRes()
            : base(GameMsgType.MSG_S2C_SelectClothGroupRes)
        {
        }

        /// <summary>
        /// Reads the group byte, the error string, then a ushort count of ClothGroupErrorInfo
        /// entries. A count of zero leaves the error list empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSelectGroup = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            ushort groupCount = DataIn.GetUShort();
            for (int i = 0; i < groupCount; ++i)
            {
                ClothGroupErrorInfo oInfo = new ClothGroupErrorInfo();
                oInfo.DoDecode(DataIn);
                this.m_listClothError.Add(oInfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectClothGroupRes();
        }
    }
    #endregion

    #region GameMsg_C2S_UpdateClothGroup
    public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
    {
        public byte m_nUpdateGroup;
        /// <summary>
        /// Items the selected group should hold. The caller fills this before encoding, and the
        /// entries are written in list order.
        /// </summary>
        public List<ClothGroupItemInfo> m_listClothItem = new List<ClothGroupItemInfo>();

        public GameMsg_C2S_UpdateClothGroup()
            : base(GameMsgType.MSG_C2S_UpdateClothGroup)
        {
        }

        /// <summary>
        /// Writes the group byte, then the list size as a ushort, then each item through
        /// ClothGroupItemInfo.DoEncode.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUpdateGroup);
            DataOut.PutUShort((UInt16)m_listClothItem.Count);
            for (int i = 0; i < m_listClothItem.Count; ++i)
            {
                m_listClothItem[i].DoEncode(DataOut);
            }

            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_UpdateClothGroupRes
    public class GameMsg_S2C_UpdateClothGroupRes : GameMsgBase
    {
        public byte m_nUpdateGroup;
        public string m_strError = string.Empty;
        public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();
        public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();

        public GameMsg_S2C_UpdateClothGroupRes()
            : base(GameMsgType.MSG_S2C_UpdateClothGroupRes)
        {
        }

        /// <summary>
        /// Two counted lists follow the error string. The error entries come first and the item
        /// entries second, each with its own ushort count, so the second count can only be read
        /// after every error entry has been consumed.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUpdateGroup = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            ushort errorCount = DataIn.GetUShort();
            for (int i = 0; i < errorCount; ++i)
            {
                ClothGroupErrorInfo oInfo = new ClothGroupErrorInfo();
                oInfo.DoDecode(DataIn);
                this.m_listClothError.Add(oInfo);
            }
            ushort groupCount = DataIn.GetUShort();
            for (int i = 0; i < groupCount; ++i)
            {
                ClothGroupItemInfo oInfo = new ClothGroupItemInfo();
                oInfo.DoDecode(DataIn);
                this.m_listClothInfo.Add(oInfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateClothGroupRes();
        }
    }
    #endregion

    #region GameMsg_C2S_UpdateClothGroupName
    public class GameMsg_C2S_UpdateClothGroupName : GameMsgBase
    {
        public byte m_nUpdateGroup;
        public string m_strNewName = string.Empty;

        public GameMsg_C2S_UpdateClothGroupName()
            : base(GameMsgType.MSG_C2S_UpdateClothGroupName)
        {
        }

        /// <summary>
        /// Writes the group byte and then the new name through PutString.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUpdateGroup);
            DataOut.PutString(m_strNewName);
            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_UpdateClothGroupNameRes
    public class GameMsg_S2C_UpdateClothGroupNameRes : GameMsgBase
    {

        public byte m_nUpdateGroup;
        public string m_strError = string.Empty;
        public string m_strNewName = string.Empty;

        public GameMsg_S2C_UpdateClothGroupNameRes()
            : base(GameMsgType.MSG_S2C_UpdateClothGroupNameRes)
        {
        }

        /// <summary>
        /// The reply holds two prefixed strings: the error first, then the name.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUpdateGroup = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            m_strNewName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateClothGroupNameRes();
        }
    }
    #endregion
}
