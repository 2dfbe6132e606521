/*
 * Chooses star show tabs from m_IsShowScene: both the tab list and the tab opened first depend on
 * it, while m_FromUI records the calling UI and defaults to UIFlag.Null.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class StarShowParam
            {
                public bool m_IsShowScene = false;
                public UIFlag m_FromUI = UIFlag.Null;

                /// <summary>
                /// Builds a new array on each read: four tabs when m_IsShowScene is true, otherwise
                /// Announce and Moment.
                /// </summary>
                public StarShowTabType[] AllTypes
                {
                    get
                    {
                        if (m_IsShowScene)
                        {
                            return new StarShowTabType[]
                            {
                                StarShowTabType.Headline,
                                StarShowTabType.Agent,
                                StarShowTabType.Announce,
                                StarShowTabType.Moment,
                            };
                        }

                        return new StarShowTabType[] { StarShowTabType.Announce, StarShowTabType.Moment, };
                    }
                }

                /// <summary>
                /// Headline with the scene, Announce without; each is the first entry of the
                /// matching AllTypes list.
                /// </summary>
                public StarShowTabType FirstShowType
                {
                    get
                    {
                        if (m_IsShowScene)
                        {
                            return StarShowTabType.Headline;
                        }

                        return StarShowTabType.Announce;
                    }
                }
            }
        }
    }
}
