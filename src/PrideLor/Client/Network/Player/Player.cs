/*
 * Holds player-related wire structures and messages. These cover clothing-effect handbook,
 * seven-colour and power data, head-border entries, game settings, and zone-entry, rename and
 * constellation requests with the rename reply. The data classes decode themselves from a
 * NetReadBuffer field by field. The three cloth-effect classes implement ICloneable by building
 * new instances with copied collections, so a clone can be changed without touching its source.
 * Request messages encode their public fields in declaration order.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// 网络消息-衣服效果图鉴进度
    /// </summary>
    public class ClothEffectHandbookProgress : ICloneable
    {
        public uint m_SuitID;
        public uint m_CompleteProgress;

        public object Clone()
        {
            ClothEffectHandbookProgress c = new ClothEffectHandbookProgress
            {
                m_SuitID = m_SuitID,
                m_CompleteProgress = m_CompleteProgress,
            };
            return c;
        }

        /// <summary>
        /// The suit id is read as a ushort and widened into the uint field, so only two bytes of it
        /// are on the wire; the progress is a full uint.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SuitID = DataIn.GetUShort();
            m_CompleteProgress = DataIn.GetUInt();
        }
    }

    /// <summary>
    /// 网络消息-衣服效果七彩进度
    /// </summary>
    public class ClothEffectSevenColorProgress : ICloneable
    {
        public uint m_SuitId;
        public Dictionary<Common.ClothEffectSevenColorType, ushort> mDicColorProcess = new Dictionary<Common.ClothEffectSevenColorType, ushort>();

        /// <summary>
        /// Each key/value is added to the new instance's own dictionary, and the ushort values are
        /// copied by value, so the clone shares no collection with the source.
        /// </summary>
        public object Clone()
        {
            var c = new ClothEffectSevenColorProgress();
            c.m_SuitId = m_SuitId;
            foreach (var item in mDicColorProcess)
            {
                c.mDicColorProcess.Add(item.Key, item.Value);
            }
            return c;
        }

        /// <summary>
        /// Reads a ushort suit id, a ushort pair count, then each pair as a byte colour and a
        /// ushort progress. When a colour repeats, the first value is kept and later ones are
        /// skipped; decoding into a used instance also keeps colours already present. Example:
        /// pairs (2,10) then (2,30) leave colour 2 at 10.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SuitId = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                Common.ClothEffectSevenColorType k = (Common.ClothEffectSevenColorType)DataIn.GetByte();
                ushort v = DataIn.GetUShort();
                if (!mDicColorProcess.ContainsKey(k))
                {
                    mDicColorProcess.Add(k, v);
                }
            }
        }

        /// <summary>
        /// A colour with no entry yields 0, so a missing colour and zero progress look the same to
        /// callers.
        /// </summary>
        public ushort GetProgress(Common.ClothEffectSevenColorType colorType)
        {
            if (mDicColorProcess.ContainsKey(colorType))
            {
                return mDicColorProcess[colorType];
            }
            return 0;
        }
    }

    /// <summary>
    /// 网络消息-衣服效果功能
    /// </summary>
    public class PlayerClothEffectSuit : ICloneable
    {
        public uint m_ClothEffectTransformID;
        public List<uint> m_ListPowerID = new List<uint>();

        /// <summary>
        /// Reads a uint transform id, a ushort count, then that many uint power ids, appended to
        /// m_ListPowerID.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_ClothEffectTransformID = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            uint powerItemID = 0;
            for (int i = 0; i < count; ++i)
            {
                powerItemID = DataIn.GetUInt();
                m_ListPowerID.Add(powerItemID);
            }
        }

        /// <summary>
        /// The enum is cast to byte and then widened to uint before the list lookup. Example: a
        /// power whose underlying value is 4 matches only a list entry of 4.
        /// </summary>
        public bool HasPower(Common.EClothEffectPower powerType)
        {
            uint powerID = (byte)powerType;
            if (m_ListPowerID.Contains(powerID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// AddRange fills the clone's own list, so later edits to either list do not affect the
        /// other.
        /// </summary>
        public object Clone()
        {
            PlayerClothEffectSuit c = new PlayerClothEffectSuit();
            c.m_ClothEffectTransformID = m_ClothEffectTransformID;
            c.m_ListPowerID.AddRange(m_ListPowerID);
            return c;
        }
    }

    /// <summary>
    /// 网络消息-头像框
    /// </summary>
    public class MsgHeadBoderInfo
    {
        public ushort HeadBorderID { get; set; }
        public int Duration { get; set; }
        public bool HasChecked { get; set; }
        /// <summary>
        /// DoDecode does not set TimerStart; it keeps whatever value other code assigns.
        /// </summary>
        public float TimerStart { get; set; }
        /// <summary>
        /// Wire order is a ushort border id, an int duration, then a bool checked flag.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            HeadBorderID = DataIn.GetUShort();
            Duration = DataIn.GetInt();
            HasChecked = DataIn.GetBool();
        }
    }

    /// <summary>
    /// 网络消息-玩家游戏设置
    /// </summary>
    public class CGameSettingData
    {
        public Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte, int>();
        public Dictionary<byte, bool> m_FunctionIsNew = new Dictionary<byte, bool>();

        /// <summary>
        /// Both dictionaries are cleared first, so each decode fully replaces the previous
        /// settings. Each section is a ushort count followed by pairs: a byte setting type with an
        /// int value, then a byte function type with a bool new flag. Unlike the seven-colour
        /// progress, a repeated key overwrites, so the last value wins. Example: (3,1) then (3,5)
        /// leaves setting 3 at 5.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SomePlayerSetting.Clear();
            ushort nSomeSettingCount = DataIn.GetUShort();
            for (int i = 0; i < nSomeSettingCount; ++i)
            {
                byte bSomeSettingType = DataIn.GetByte();
                int nSomeSettingValue = DataIn.GetInt();
                if (false == m_SomePlayerSetting.ContainsKey(bSomeSettingType))
                {
                    m_SomePlayerSetting.Add(bSomeSettingType, nSomeSettingValue);
                }
                else
                {
                    m_SomePlayerSetting[bSomeSettingType] = nSomeSettingValue;
                }
            }

            m_FunctionIsNew.Clear();
            // The first section's count variable is reused for the second section's count.
            nSomeSettingCount = DataIn.GetUShort();
            byte functionType = 0;
            bool functionIsNew = false;
            for (int i = 0; i < nSomeSettingCount; ++i)
            {
                functionType = DataIn.GetByte();
                functionIsNew = DataIn.GetBool();
                if (false == m_FunctionIsNew.ContainsKey(functionType))
                {
                    m_FunctionIsNew.Add(functionType, functionIsNew);
                }
                else
                {
                    m_FunctionIsNew[functionType] = functionIsNew;
                }
            }
        }
    }

    /// <summary>
    /// 消息-进入乐园
    /// </summary>
    public class GameMsg_C2S_EnterZone : GameMsgBase
    {
        public byte m_nLocation; //1->魔站 6->闺蜜大厅

        public GameMsg_C2S_EnterZone()
            : base(GameMsgType.MSG_C2S_EnterZone)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLocation);
            return true;
        }
    }

    /// <summary>
    /// 消息-更改角色名字
    /// </summary>
    public class GameMsg_C2S_ChangeRoleName : GameMsgBase
    {
        public string m_strRoleName;

        /// <summary>
        /// Starting from an empty string means doEncode has a string to write even if no name was
        /// set.
        /// </summary>
        public GameMsg_C2S_ChangeRoleName()
            : base(GameMsgType.MSG_C2S_ChangeRoleName)
        {
            m_strRoleName = string.Empty;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoleName);
            return true;
        }
    }

    /// <summary>
    /// 消息-请求更名回复
    /// </summary>
    public class GameMsg_S2C_ChangeRoleName : GameMsgBase
    {
        public byte m_nRes;
        public uint m_nRoleId;
        public string m_str;
        public GameMsg_S2C_ChangeRoleName()
            : base(GameMsgType.MSG_S2C_ChangeRoleNameResultNew)
        {
            m_nRes = 0;
            m_nRoleId = 0;
            m_str = string.Empty;
        }

        /// <summary>
        /// Reads the result byte, the uint role id, then a string, in that order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte();
            m_nRoleId = DataIn.GetUInt();
            m_str = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleName();
        }
    }

    /// <summary>
    /// 消息-请求更改星座
    /// </summary>
    public class GameMsg_C2S_ChangeConstellation : GameMsgBase
    {
        public string m_szYear = null;
        public string m_szMonth = null;
        public string m_szDay = null;

        /// <summary>
        /// The null field initialisers are overwritten with empty strings here, so the three date
        /// parts hold strings before encoding unless a caller assigns null.
        /// </summary>
        public GameMsg_C2S_ChangeConstellation()
            : base(GameMsgType.MSG_C2S_ChangeConstellation)
        {
            m_szYear = string.Empty;
            m_szMonth = string.Empty;
            m_szDay = string.Empty;
        }

        /// <summary>
        /// Year, month and day are written as three separate strings in that order, not as a packed
        /// date.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_szYear);
            DataOut.PutString(m_szMonth);
            DataOut.PutString(m_szDay);
            return true;
        }
    }
}
