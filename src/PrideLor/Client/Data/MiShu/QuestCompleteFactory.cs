/*
 * Maps each quest completion condition type to a delegate that produces the matching
 * IQuestComplete object, so callers can build a condition from a type value alone. The private
 * constructor fills the table once, and the lazily created Instance property is the only way to
 * reach it. Create looks up the type and invokes its delegate. It logs through Unity's
 * Debug.LogError when no delegate is registered, or when the produced object reports a
 * CompleteType other than the key it was registered under. AddQuestComplete is public, so entries
 * can be added or replaced after construction.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Holds no condition data itself; it only turns a Quest_Complete_Type into a new condition
    /// object through the registered delegate.
    /// </summary>
    public class QuestCompleteFactory
    {
        /// <summary>
        /// Filled by AddQuestComplete and read by Create; a type missing here makes Create return
        /// null.
        /// </summary>
        Dictionary<Quest_Complete_Type, CreateQuestComplete> m_DicComplete = new Dictionary<Quest_Complete_Type, CreateQuestComplete>();
        /// <summary>
        /// Private, so the only instance is the one built by Instance, and the registrations below
        /// run exactly once, on first access.
        /// </summary>
        private QuestCompleteFactory()
        {
            // Each key must equal the CompleteType that its delegate's object reports, or Create
            // logs an error on every request for that type.
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Level, QuestCompleteLevel.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FriendCount, QuestCompleteFriendCount.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_VipLevel, QuestCompleteVipLevel.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasLover, QuestCompleteHasLover.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasMarried, QuestCompleteHasMarried.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Intimacy, QuestCompleteIntimacy.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup, QuestCompleteHasDanceGroup.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupContribution, QuestCompleteDanceGroupContribution.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupTotalContribution, QuestCompleteDanceGroupTotalContribution.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupTotalHonor, QuestCompleteDanceGroupTotalHonor.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseCloth, QuestCompleteUseCloth.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseItem, QuestCompleteUseItem.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ObtainItem, QuestCompleteObtainItem.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_OpenWeb, QuestCompleteOpenWeb.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseFunction, QuestCompleteUseFunction.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_UseMusic, QuestCompleteUseMusic.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Item, QuestCompleteItem.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_OpenComponent, QuestCompleteOpenComponent.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MatchMusicEnd, QuestCompleteMatchMusicEnd.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Magiclamp, QuestCompleteMagiclamp.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_BuyItem, QuestCompleteBuyItem.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ClothEffectReplace, QuestCompleteClothEffectReplace.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_ClothEffectLevelUp, QuestCompleteClothEffectLevelUp.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MagicArrayGold, QuestCompleteMagicArrayGold.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_MagicArrayMCoin, QuestCompleteMagicArrayMCoin.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HasItems, QuestCompleteHasItems.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Scene, MusicCompleteScene.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Diff, MusicCompleteDiff.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_SceneHuman, MusicCompleteSceneHuman.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_SceneFriend, MusicCompleteSceneFriend.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_HasLover, MusicCompleteHasLover.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_DanceGroup, MusicCompleteDanceGroup.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Rank, MusicCompleteRank.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_EvalLevel, MusicCompleteEvalLevel.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Free, MusicCompleteFree.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Team, MusicCompleteTeam.Create);
            // Registered like the static Create methods above; Create applies the same
            // CompleteType check to whatever this delegate returns.
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Abit, CreateInstance<MusicCompleteAbit>.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_TenBit, CreateInstance<MusicCompleteTenBit>.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Score, MusicCompleteScore.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Perfect, MusicCompletePerfect.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_ConPerfect, MusicCompleteConPerfect.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Combo, MusicCompleteCombo.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_MissMax, MusicCompleteMissMax.Create);
            AddQuestComplete(Quest_Complete_Type.Music_Complete_Model, MusicCompleteModel.Create);
            AddQuestComplete(Quest_Complete_Type.FashionValue, QuestCompleteFashionValue.Create);
            AddQuestComplete(Quest_Complete_Type.LanternChallenge, QuestCompleteLanternChallenge.Create);
            AddQuestComplete(Quest_Complete_Type.LanternBuyVit, QuestCompleteLanternBuyVit.Create);
            AddQuestComplete(Quest_Complete_Type.LanternUnlockShop, QuestCompleteLanternUnlockShop.Create);
            AddQuestComplete(Quest_Complete_Type.PassMainlineParlose, QuestCompletePassMainlineParlose.Create);
            AddQuestComplete(Quest_Complete_Type.PlayMainlineParlose, QuestCompletePlayMainlineParlose.Create);
            AddQuestComplete(Quest_Complete_Type.PassThemeParlose, QuestCompletePassThemeParlose.Create);
            AddQuestComplete(Quest_Complete_Type.PlayThemeParlose, QuestCompletePlayThemeParlose.Create);
            AddQuestComplete(Quest_Complete_Type.RubMagicLamp, QuestCompleteRubMagicLamp.Create);
            AddQuestComplete(Quest_Complete_Type.LanternGetDust, QuestCompleteLanternGetDust.Create);
            AddQuestComplete(Quest_Complete_Type.LanternCostDust, QuestCompleteLanternCostDust.Create);
            AddQuestComplete(Quest_Complete_Type.LanternTenChallenge, QuestCompleteLanternTenChallenge.Create);
            AddQuestComplete(Quest_Complete_Type.LanternBuyTenChallenge, QuestCompleteLanternBuyTenChallenge.Create);
            AddQuestComplete(Quest_Complete_Type.LanternCostVit, QuestCompleteLanternCostVit.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyLand, QuestCompleteFairyLand.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyBuyCount, QuestCompleteFairyBuyCount.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_FairyPassStage, QuestCompleteFairyPassStage.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupMoneyFire, QuestCompleteDanceGroupMoneyFire.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_DanceGroupMBFire, QuestCompleteDanceGroupMBFire.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Couple_CommonRoomDance, QuestCompleteCoupleCommonDance.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Couple_MagicLmapRoomDance, QuestCompleteCoupleMagicLmapRoomDance.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Couple_AmuseRoomEffect, QuestCompleteCoupleAmuseEffect.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_HornKeyword, CreateInstance<QuestCompleteHornKeyword>.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_Couple_Online, CreateInstance<QuestCompleteCoupleOnline>.Create);

            // These later entries follow the same rule: the key passed here is what Create later
            // compares against the produced object's CompleteType.
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_StarShow_CommonAnnounce, CreateInstance<QuestCompleteCommonAnnounce>.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_StarShow_VarietyAnnounce, CreateInstance<QuestCompleteVarietyAnnounce>.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_AddIntimacy, CreateInstance<QuestCompleteAddIntimacy>.Create);
            AddQuestComplete(Quest_Complete_Type.Quest_Complete_InteractiveAction, CreateInstance<QuestCompleteInteractiveAction>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_StarShow_Praise, CreateInstance<QuestCompletePraise>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_StarShow_Flowers, CreateInstance<QuestCompleteFlowers>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_StarShow_BePraise, CreateInstance<QuestCompleteBePraise>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_StarShow_BeFlowers, CreateInstance<QuestCompleteBeFlowers>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_DoCallNum, CreateInstance<QuestCompleteDoCallNum>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_HasChild, CreateInstance<QuestCompleteHasChild>.Create);
            AddQuestComplete(Quest_Complete_Type.EQuest_Complete_LWStarPrivilege, CreateInstance<QuestCompleteLWStarPrivilege>.Create);

        }

        /// <summary>
        /// Stays null until the first read of Instance, so the table is built lazily rather than at
        /// type load.
        /// </summary>
        private static QuestCompleteFactory m_Instance = null;
        public static QuestCompleteFactory Instance
        {
            get
            {
                // The first caller builds the factory, and every later caller gets that same
                // object back.
                if (m_Instance == null)
                {
                    m_Instance = new QuestCompleteFactory();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Registering a type that is already present is reported but not refused: the new delegate
        /// replaces the old one, so the last registration wins.
        /// </summary>
        public void AddQuestComplete(Quest_Complete_Type nType, CreateQuestComplete cm)
        {
            // A repeated key is logged first so that the overwrite below is visible in the Unity
            // console.
            if (m_DicComplete.ContainsKey(nType))
            {
                Debug.LogError("register repeat questcomplete create func, Quest_Complete_Type type: " + nType);
            }
            // The indexer adds a new key or overwrites an existing one, where Dictionary.Add would
            // throw on a repeat.
            m_DicComplete[nType] = cm;
        }

        /// <summary>
        /// Returns whatever the registered delegate produces for the type, or null when nothing is
        /// registered; callers must handle the null case.
        /// </summary>
        public IQuestComplete Create(Quest_Complete_Type nType)
        {
            IQuestComplete xComplete = null;
            if (m_DicComplete.ContainsKey(nType))
            {
                CreateQuestComplete cm = m_DicComplete[nType];
                // The delegate runs on each call, so the result is whatever that delegate hands
                // back at that moment.
                xComplete = cm();
                // Catches a table entry that points at the wrong class; the mismatched object is
                // still returned, with only a log as warning.
                if (xComplete.CompleteType != nType)
                {
                    Debug.LogError("register invalid questcomplete create func, Quest_Complete_Type type: " + nType);
                }
            }
            else
            {
                // With no registration, xComplete stays null and is returned as such after this
                // log.
                Debug.LogError("register none questcomplete create func, Quest_Complete_Type type: " + nType);
            }
            return xComplete;
        }

        /// <summary>
        /// Parameterless producer signature that each registered Create method must match.
        /// </summary>
        public delegate IQuestComplete CreateQuestComplete();
    }
}
