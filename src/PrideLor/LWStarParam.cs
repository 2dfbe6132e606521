/*
 * Derives tab choices from flags fixed in the constructor: mIsInScene picks between a four-tab and
 * a one-tab layout and chooses the event-book sub-tab, and mIsInPromoteEnd picks the opening tab
 * when in the scene. LWStarConstDefine holds two constant strings.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class LWStarParam
            {
                bool mIsInScene = false;
                /// <summary>
                /// Has no getter; it only affects FirstShowType.
                /// </summary>
                bool mIsInPromoteEnd;
                UIFlag mFromUI;
                public LWStarParam(bool isInScene, bool isInPromoteEnd, UIFlag fromUI)
                {
                    mIsInScene = isInScene;
                    mIsInPromoteEnd = isInPromoteEnd;
                    mFromUI = fromUI;
                }

                public bool IsInScene
                {
                    get { return mIsInScene; }
                }

                public UIFlag FromUI
                {
                    get { return mFromUI; }
                }
                /// <summary>
                /// Builds a new array on each read, so callers may change the result freely: four
                /// tabs in the scene, otherwise only EventBook.
                /// </summary>
                public ELWStarMainTabType[] AllTabTypes
                {
                    get
                    {
                        if (mIsInScene)
                        {
                            return new ELWStarMainTabType[] 
                            { 
                                ELWStarMainTabType.EventBook, 
                                ELWStarMainTabType.PromotionExamination,
                                ELWStarMainTabType.TitleCloth,
                                ELWStarMainTabType.FrameOfHall,
                            };
                        }

                        return new ELWStarMainTabType[] { ELWStarMainTabType.EventBook };
                    }
                }

                /// <summary>
                /// mIsInPromoteEnd matters only in the scene: in the scene with it set, the result
                /// is PromotionExamination, and every other combination gives EventBook. Either way
                /// the result is one of the tabs AllTabTypes returns for the same flags.
                /// </summary>
                public ELWStarMainTabType FirstShowType
                {
                    get
                    {
                        if (mIsInScene)
                        {
                            if (mIsInPromoteEnd)
                            {
                                return ELWStarMainTabType.PromotionExamination;
                            }
                            else
                            {
                                return ELWStarMainTabType.EventBook;
                            }
                        }


                        return ELWStarMainTabType.EventBook;
                    }
                }

                /// <summary>
                /// EventBook in the scene, MyEvent otherwise; unlike FirstShowType, mIsInPromoteEnd
                /// plays no part.
                /// </summary>
                public ELWStarEventBookTabType EventBookTabType
                {
                    get
                    {
                        if (mIsInScene)
                        {
                            return ELWStarEventBookTabType.EventBook;
                        }
                        return ELWStarEventBookTabType.MyEvent;

                    }
                }
            }

            /// <summary>
            /// 明星常量定义
            /// </summary>
            public class LWStarConstDefine
            {
                /// <summary>
                /// Being const, these strings are copied into each calling assembly at compile
                /// time.
                /// </summary>
                public const string sSex_MaleSpr = "t_nan";
                public const string sSex_FeMaleSpr = "t_nv";
            }
        }
    }
}
