/*
 * Models business cards and the messages that load, unlock and equip them. Card configs arrive
 * from the server as arrays of self-decoding records, or from a '|'-separated string through
 * Parse. Both paths pass the icon entry to ParseIcon, which splits it by commas into the icon
 * name, the own-view prefab and the other-view prefab. Unlock info and the equipped set arrive
 * together in one reply; the equipped set is a dictionary holding one card id per slot type.
 * Requests and replies here touch their fields only when the buffer is non-null and otherwise
 * return false.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network.BusinessCard
{
    public class BusinessCardBaseConfig : IDoDecode
    {
        public uint m_nID;
        public string m_nName;
        public EBusinessCardType m_nType;
        public ushort m_nRateLevel;
        public string m_MyPrefabName;
        public string m_OtherPrefabName;
        public string m_IconName;
        public ushort m_nPriority;
        public uint m_nAging;
        public EBusinessCardConditionType m_nCondition;
        public string m_nValue;

        /// <summary>
        /// Returns the prefab for the local player's card when isMy is true and for another
        /// player's card otherwise. Either may be null if the icon entry had fewer parts.
        /// </summary>
        public string GetPrefabName(bool isMy)
        {
            return isMy ? m_MyPrefabName : m_OtherPrefabName;
        }


        /// <summary>
        /// Reads fields in wire order. The type and condition arrive as ushort and are cast to
        /// their enums, and the combined icon string is split by ParseIcon rather than stored. A
        /// null buffer leaves every field unchanged.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nID = DataIn.GetUInt();
                m_nName = DataIn.GetPerfixString();
                m_nType = (EBusinessCardType)DataIn.GetUShort();
                m_nRateLevel = DataIn.GetUShort();
                ParseIcon(DataIn.GetPerfixString());
                m_nPriority = DataIn.GetUShort();
                m_nAging = DataIn.GetUInt();
                m_nCondition = (EBusinessCardConditionType)DataIn.GetUShort();
                m_nValue = DataIn.GetPerfixString();
            }
        }

        /// <summary>
        /// Parses "id|type|icon,my,other|name" and stops at the first missing part, keeping earlier
        /// values: "7|2" sets id 7 and type 2 and leaves the icon and name as they were. A part
        /// that is not a valid number sets that field to 0, because TryParse writes the default on
        /// failure.
        /// </summary>
        public void Parse(string str)
        {
            if (string.IsNullOrEmpty(str))
                return;
            var arr = str.Split('|');
            var len = arr.Length;
            if (len < 1)
                return;
            uint.TryParse(arr[0], out m_nID);
            if (len < 2)
                return;
            ushort type = 0;
            ushort.TryParse(arr[1], out type);
            m_nType = (EBusinessCardType)type;
            if (len < 3)
                return;
            ParseIcon(arr[2]);
            if (len < 4)
                return;
            m_nName = arr[3];
        }

        /// <summary>
        /// Uses the same early-stop pattern with commas: "a,b" sets icon a and own prefab b and
        /// leaves the other-view prefab untouched.
        /// </summary>
        private void ParseIcon(string str)
        {
            if (string.IsNullOrEmpty(str))
                return;
            var arr = str.Split(',');
            var len = arr.Length;
            if (len < 1)
                return;
            m_IconName = arr[0];
            if (len < 2)
                return;
            m_MyPrefabName = arr[1];
            if (len < 3)
                return;
            m_OtherPrefabName = arr[2];
        }
    }

    public class BuinessCardUnlockInfo : IDoDecode
    {
        public uint m_nID;
        public uint m_nUnLockTime;

        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nID = DataIn.GetUInt();
                m_nUnLockTime = DataIn.GetUInt();
            }
        }
    }

    /// <summary>
    /// Maps slot type to equipped card id, decoded in the fixed order background, effect,
    /// decoration. Add throws on an existing key, so an instance can be decoded only once; the
    /// reply below creates a fresh one before decoding.
    /// </summary>
    public class BusinessCardEquip : Dictionary<EBusinessCardType, uint>, IDoDecode
    {
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                Add(EBusinessCardType.Background, DataIn.GetUInt());
                Add(EBusinessCardType.Effect, DataIn.GetUInt());
                Add(EBusinessCardType.Decoration, DataIn.GetUInt());
            }
        }
    }

    /// <summary>
    ///     S-->C 服务器返回游戏中拥有的所有名片信息
    /// </summary>
    public class GameMsg_S2C_BusinessCardConfig : GameMsgBase
    {
        public BusinessCardBaseConfig[] m_Configs = null;

        public GameMsg_S2C_BusinessCardConfig()
            : base(GameMsgType.MSG_S2C_BusinessCardConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_Configs = DataIn.GetArray<BusinessCardBaseConfig>();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     C -> S 客户端请求解锁名片
    /// </summary>
    public class GameMsg_C2S_ActiveUnLockBuinessCard : GameMsgBase
    {
        public uint m_nCardID;

        public GameMsg_C2S_ActiveUnLockBuinessCard()
            : base(GameMsgType.MSG_C2S_BusinessCardUnlockCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nCardID);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     S -> C 服务器返回客户端请求解锁名片
    /// </summary>
    public class GameMsg_S2C_BusinessCardActiveUnLock : GameMsgBase
    {
        public uint m_nCardID;
        public EBusinessCardUnlockRes m_nError;

        public GameMsg_S2C_BusinessCardActiveUnLock()
            : base(GameMsgType.MSG_S2C_BusinessCardUnlockCard)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nCardID = DataIn.GetUInt();
                m_nError = (EBusinessCardUnlockRes)DataIn.GetByte();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     C -> S 登录游戏时请求当前玩家名片信息
    /// </summary>
    public class GameMsg_C2S_RequireBuinessCardInfo : GameMsgBase
    {
        public GameMsg_C2S_RequireBuinessCardInfo()
            : base(GameMsgType.MSG_C2S_BusinessCardRequireCardInfo)
        {
        }

        /// <summary>
        /// The body is empty; it returns true for any non-null buffer.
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
    ///     S -> C 请求当前玩家名片信息
    /// </summary>
    public class GameMsg_S2C_BusinessCardRequireInfo : GameMsgBase
    {
        public BuinessCardUnlockInfo[] m_UnLockIndex;
        public BusinessCardEquip m_CurEquip;

        public GameMsg_S2C_BusinessCardRequireInfo()
            : base(GameMsgType.MSG_S2C_BusinessCardRequireCardInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // The unlock entries come before the three equipped ids in the body.
                m_UnLockIndex = DataIn.GetArray<BuinessCardUnlockInfo>();
                m_CurEquip = new BusinessCardEquip();
                m_CurEquip.doDecode(DataIn);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     C -> S 请求装备名片
    /// </summary>
    public class GameMsg_C2S_EquipBusinessCard : GameMsgBase
    {
        public uint m_nCardID;
        public EBusinessCardType m_CardType = EBusinessCardType.Max;

        public GameMsg_C2S_EquipBusinessCard()
            : base(GameMsgType.MSG_C2S_BusinessCardEquip)
        {
        }

        /// <summary>
        /// The card type defaults to Max and is sent as one byte after the card id, whereas configs
        /// carry the type as a ushort.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nCardID);
                DataOut.PutByte((byte)m_CardType);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     S -> C 请求装备名片
    /// </summary>
    public class GameMsg_S2C_BusinessCardEquip : GameMsgBase
    {
        public uint m_nCardID;
        public EBusinessCardEquipRes m_nError;
        public EBusinessCardType m_CardType = EBusinessCardType.Max;

        public GameMsg_S2C_BusinessCardEquip()
            : base(GameMsgType.MSG_S2C_BusinessCardEquip)
        {
        }

        /// <summary>
        /// Reads the card id, the result byte, then the slot type byte. A null buffer returns false
        /// and keeps the Max default slot.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nCardID = DataIn.GetUInt();
                m_nError = (EBusinessCardEquipRes)DataIn.GetByte();
                m_CardType = (EBusinessCardType)DataIn.GetByte();
                return true;
            }
            return false;
        }
    }
}
