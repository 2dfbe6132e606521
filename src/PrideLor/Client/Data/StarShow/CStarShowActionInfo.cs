/*
 * Holds one fan-interaction action row, read field by field from an XQFileStream: an id, three
 * names, a use-type byte, a locked flag, a money reward and a counted list of item rewards. Load
 * must read these in the exact order the data file stores them. The id's numeric range alone
 * decides the interaction group reported by ActionType, and CStarShowFanDataMgr sorts loaded rows
 * into groups by that value.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowActionInfo : IStaticDataBase, IXQFileLoadable
    {
        private byte m_nActionId;

        private string m_strActionAnimationName = string.Empty;

        private string m_strActionName = string.Empty;

        public string m_strEffectName = string.Empty;

        public byte m_nUsedType;

        /// <summary>
        /// Starts as true and stays so until Load reads the stored flag.
        /// </summary>
        private bool m_nLocked = true;

        private CRewardMoneyElem m_nRewardMoneyElem;

        private List<CItemReward> m_listItems;

        public CStarShowActionInfo()
            : base()
        { }

        public uint ID
        {
            // Same value as ActionID, widened from byte to uint.
            get { return m_nActionId; }
        }

        public byte ActionID
        {
            get { return m_nActionId; }
        }

        public bool Locked
        {
            get { return m_nLocked; }
        }

        public string ActionAnimationName
        {
            get { return m_strActionAnimationName; }
        }

        public string ActionName
        {
            get { return m_strActionName; }
        }

        public CRewardMoneyElem RewardMoneyType
        {
            get { return m_nRewardMoneyElem; }
        }

        public List<CItemReward> RewardItemList
        {
            get { return m_listItems; }
        }

        public EStarShowInteractionType ActionType
        {
            get
            {
                // Ids 1–70 are Praised, 71–140 Flowers and 141–210 Touch, so id 75 gives Flowers.
                // Id 0 or any id from 211 to 255 logs an error and returns None.
                if (m_nActionId > 0 && m_nActionId < 71)
                {
                    return EStarShowInteractionType.Praised;
                }
                else if (m_nActionId > 70 && m_nActionId < 141)
                {
                    return EStarShowInteractionType.Flowers;
                }
                else if (m_nActionId > 140 && m_nActionId < 211)
                {
                    return EStarShowInteractionType.Touch;
                }
                else
                {
                    Debug.LogError("StarShowActionType is error, actionId=" + m_nActionId);
                    return EStarShowInteractionType.None;
                }
            }
        }

        public EStarShowActionUseType ActionUseType
        {
            // A plain cast of the stored byte; a byte with no named member still yields that
            // numeric enum value.
            get { return (EStarShowActionUseType)m_nUsedType; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // Every later read depends on this order; reading one field too many or too few
                // shifts all following fields and rows.
                m_nActionId = file.ReadByte();
                m_strActionAnimationName = file.ReadString();
                m_strActionName = file.ReadString();
                m_strEffectName = file.ReadString();
                m_nUsedType = file.ReadByte();
                file.ReadBool(ref m_nLocked);

                // The money reward sits in the stream before the item count, so it must be read
                // first.
                m_nRewardMoneyElem = new CRewardMoneyElem();
                m_nRewardMoneyElem.Load(file);

                // A ushort count precedes the item rewards. A count of 0 leaves an empty list,
                // while before any successful Load RewardItemList is null.
                ushort typeNum = file.ReadUShort();
                m_listItems = new List<CItemReward>();
                for (int i = 0; i < typeNum; i++)
                {
                    CItemReward item = new CItemReward();
                    item.Load(file);
                    m_listItems.Add(item);
                }
                return true;
            }
            return false;
        }
    }
}
