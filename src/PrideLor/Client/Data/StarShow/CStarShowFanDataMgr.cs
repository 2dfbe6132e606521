/*
 * Loads every CStarShowActionInfo row from one stream and files each row under its interaction
 * group, Praised, Flowers or Touch, as given by the row's ActionType. Lookups by group or by
 * action id read from that dictionary, so both need a successful Load first.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowFanDataMgr : StaticDataMgrBase
    {
        private Dictionary<EStarShowInteractionType, List<CStarShowActionInfo>> m_ActionInfoDic = null;

        public CStarShowFanDataMgr()
            : base()
        {
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                List<CStarShowActionInfo> infoList = new List<CStarShowActionInfo>();
                // The stream and an empty list go to the base class's _Load, and the filled list
                // is then classified.
                _Load<CStarShowActionInfo>(file, infoList);
                ClassifySortActionList(infoList);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the group dictionary from scratch, so a second Load replaces the earlier groups
        /// instead of adding to them.
        /// </summary>
        void ClassifySortActionList(List<CStarShowActionInfo> actionList)
        {
            if (this.m_ActionInfoDic == null)
            {
                m_ActionInfoDic = new Dictionary<EStarShowInteractionType, List<CStarShowActionInfo>>();
            }

            m_ActionInfoDic.Clear();

            List<CStarShowActionInfo> prasedList = new List<CStarShowActionInfo>();
            List<CStarShowActionInfo> flowerList = new List<CStarShowActionInfo>();
            List<CStarShowActionInfo> touchList = new List<CStarShowActionInfo>();

            // Rows whose ActionType is None, that is ids 0 or 211–255, fit no branch and are
            // dropped.
            for (int i = 0; i < actionList.Count; i++)
            {
                if (actionList[i].ActionType == EStarShowInteractionType.Praised)
                {
                    prasedList.Add(actionList[i]);
                }
                else if (actionList[i].ActionType == EStarShowInteractionType.Flowers)
                {
                    flowerList.Add(actionList[i]);
                }
                else if (actionList[i].ActionType == EStarShowInteractionType.Touch)
                {
                    touchList.Add(actionList[i]);
                }
            }

            // All three keys are set even when a list is empty, so GetActionInfoList finds them
            // after any Load.
            m_ActionInfoDic[EStarShowInteractionType.Praised] = prasedList;
            m_ActionInfoDic[EStarShowInteractionType.Flowers] = flowerList;
            m_ActionInfoDic[EStarShowInteractionType.Touch] = touchList;
        }

        public List<CStarShowActionInfo> GetActionInfoList(EStarShowInteractionType interactionTypte)
        {
            // The indexer throws KeyNotFoundException before Load or for a key that was never
            // added, such as None.
            return m_ActionInfoDic[interactionTypte];
        }

        /// <summary>
        /// Searches the Praised list first, then the lists keyed by the enum values 1 and 2,
        /// returning the first row with a matching ActionID. If a key is missing, tempList becomes
        /// null and the search stops. If nothing matches, it returns null.
        /// </summary>
        public CStarShowActionInfo GetActionInfo(byte actionID)
        {
            List<CStarShowActionInfo> tempList = m_ActionInfoDic[EStarShowInteractionType.Praised];
            int i = 0;
            while (tempList != null && i < 3)
            {
                for (int j = 0; j < tempList.Count; j++)
                {
                    if (tempList[j].ActionID == actionID)
                    {
                        return tempList[j];
                    }
                }
                i += 1;
                tempList = null;

                m_ActionInfoDic.TryGetValue((EStarShowInteractionType)i, out tempList);
            }

            return null;
        }
    }
}
