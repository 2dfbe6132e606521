/*
 * Keeps a map from child item type to cloth ID. FittingCloths creates an empty map on first read,
 * InitDicData replaces the map with a copy of the given one, or an empty map for null, and
 * RefreshFitting sets a single entry. RefreshFitting does nothing until the map exists, so
 * InitDicData or a FittingCloths read must come first.
 */
using System.Collections.Generic;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class ChildBagFitting
            {
                private Dictionary<ChildItemType, uint> m_FittingCloths;

                public ChildBagFitting()
                {

                }

                public Dictionary<ChildItemType, uint> FittingCloths
                {
                    get
                    {
                        if (m_FittingCloths == null)
                        {
                            m_FittingCloths = new Dictionary<ChildItemType, uint>();
                        }
                        return m_FittingCloths;
                    }
                }

                public void InitDicData(Dictionary<ChildItemType, uint> newDic)
                {
                    // A fresh map on each call, so later changes to newDic don't reach this one,
                    // and any entries added earlier through FittingCloths or RefreshFitting are
                    // discarded.
                    m_FittingCloths = new Dictionary<ChildItemType, uint>();

                    if (newDic != null)
                    {
                        foreach (ChildItemType type in newDic.Keys)
                        {
                            if (m_FittingCloths.ContainsKey(type))
                            {
                                m_FittingCloths[type] = newDic[type];
                            }
                            else
                            {
                                m_FittingCloths.Add(type, newDic[type]);
                            }
                        }
                    }
                }

                public void RefreshFitting(ChildItemType type, uint clothID)
                {
                    if (m_FittingCloths == null)
                    {
                        return;
                    }

                    // Overwrites an existing entry or adds a new one, so each type keeps exactly
                    // one cloth ID.
                    if (m_FittingCloths.ContainsKey(type))
                    {
                        m_FittingCloths[type] = clothID;
                    }
                    else
                    {
                        m_FittingCloths.Add(type, clothID);
                    }
                }
            }
        }
    }
}
