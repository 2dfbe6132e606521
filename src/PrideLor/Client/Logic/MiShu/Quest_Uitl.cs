/*
 * Builds the text and the progress numbers that the client shows for a quest's completion
 * conditions. Three public dispatchers, GetCompleteString, GetTargetCount and GetCompleteCount,
 * branch on each condition's CompleteType. Kinds they recognise go to private helpers here, and
 * every other kind goes back to the condition's own methods. The helpers read shared client state
 * at call time: the main player's items and attributes, the friend list, the friend-circle call
 * count, bless-card intimacy, dance-group data, and the quest's own per-ID counters from
 * GetTargetTimes. Lists of items or songs are built by appending each part plus a separator, then
 * trimming the trailing separator and adding a heading through GetFixedString.
 */
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Data.Scene;
using static PrideLor.Client.Data.StaticData;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideLor.Client.Logic.MiShu
{
    /// <summary>
    /// Holds no fields of its own; every method is static and reads either its arguments or global
    /// client data, so calling the same method twice can give different results if that data
    /// changed in between.
    /// </summary>
    public class Quest_Uitl
    {
        /// <summary>
        /// Returns how many of the required item the player counts as holding for this quest. A
        /// quest in the Finished or Removed state always reports exactly QuantityRequired, whatever
        /// the inventory holds. Otherwise the single entry returned by GetItemByType decides the
        /// count, and a missing entry gives 0.
        /// </summary>
        private static uint GetItemCount(PlayerItem roleItem, QuestCompleteItem item, QuestItem questItem)
        {
            uint newCount = 0;
            CItemBase pItemBase = roleItem.GetItemByType(item.Item.ItemID);
            if (questItem.m_nState == (byte)EQuestStatus.Finished || questItem.m_nState == (byte)EQuestStatus.Removed)
            {
                //这里是判断是否是已完成或者已提交的任务,如果是已完成任务则按最大值显示
                newCount = item.Item.QuantityRequired;
            }
            else if (pItemBase != null)
            {
                if (pItemBase.IsEquip())
                {//如果是装备，则只有没有穿戴的装备才有效
                    // An equipment entry with m_nMatune at zero or below counts its full stack.
                    // Any positive m_nMatune makes the entry count as 0 even when Count is larger.
                    // Non-equipment entries skip this check entirely.
                    if (pItemBase.m_nMatune <= 0)
                    {
                        newCount = pItemBase.Count;
                    }
                    else
                    {
                        newCount = 0;
                    }
                }
                else
                {
                    newCount = pItemBase.Count;
                }
            }
            return newCount;
        }
        /// <summary>
        /// Joins a heading to a list body. The body's trailing separator characters are removed
        /// first, so a list of n parts shows n-1 separators. An empty builder yields the heading
        /// alone.
        /// </summary>
        private static string GetFixedString(string head, StringBuilder sbDesc, string end)
        {
            StringBuilder sbFixed = new StringBuilder();
            sbFixed.Append(head);
            // TrimEnd takes the separator as a set of characters, not as a suffix. Any run of
            // those characters at the tail is stripped, including ones that belong to the last
            // part's own text.
            sbFixed.Append(sbDesc.ToString().TrimEnd(end.ToCharArray()));
            return sbFixed.ToString();
        }
        /// <summary>
        /// Returns a non-empty string only when the condition set contains at least one of the four
        /// star-show praise or flowers condition kinds; in every other case, including null
        /// arguments, the result is empty. qItem is only null-checked here.
        /// </summary>
        public static string PreGetCompleteString(Dictionary<Quest_Complete_Type, IQuestComplete> completes, QuestItem qItem)
        {
            string str = string.Empty;
            if (null == completes || null == qItem)
            {
                return str;
            }
            // Both outcomes of this test return str; the test matters only because it may
            // overwrite str with the fixed praise-and-flowers text.
            if (PreHandleStringPraiseAndFlowers(ref str, completes))
            {
                return str;
            }
            return str;
        }
        /// <summary>
        /// Picks a description builder by CompleteType and downcasts comp with "as". A null comp
        /// throws when CompleteType is read. The three public dispatchers do not cover the same
        /// kinds: Music_Complete_Scene and FashionValue get their text here, but their targets and
        /// counts come from the condition itself. A new kind may need a branch in each dispatcher.
        /// </summary>
        public static string GetCompleteString(IQuestComplete comp, QuestItem questItem)
        {
            string str = null;
            Quest_Complete_Type type = comp.CompleteType;
            if (type == Quest_Complete_Type.Quest_Complete_FriendCount)
            {
                str = QuestCompleteFriendCountDesc(comp as QuestCompleteFriendCount);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_HasItems)
            {
                str = Quest_Complete_HasItemsDesc(comp as QuestCompleteHasItems, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseCloth)
            {
                str = Quest_Complete_UseClothDesc(comp as QuestCompleteUseCloth, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseItem)
            {
                str = Quest_Complete_UseItemDesc(comp as QuestCompleteUseItem, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_ObtainItem)
            {
                str = Quest_Complete_ObtainItemDesc(comp as QuestCompleteObtainItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseMusic)
            {
                str = Quest_Complete_UseMusicDesc(comp as QuestCompleteUseMusic, questItem);
            }
            else if (type == Quest_Complete_Type.Music_Complete_Scene)
            {
                str = Music_Complete_SceneDesc(comp as MusicCompleteScene);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_Item)
            {
                str = Quest_Complete_ItemDesc(comp as QuestCompleteItem, questItem);
            }
            else if (type == Quest_Complete_Type.FashionValue)
            {
                str = Quest_Complete_FashionValueDesc(comp as QuestCompleteFashionValue);
            }
            else if (type == Quest_Complete_Type.EQuest_Complete_DoCallNum)
            {
                str = Quest_Complete_BeCalledDesc(comp as QuestCompleteDoCallNum);
            }
            else
            {
                // Kinds not listed above, including level, VIP level, intimacy and dance-group
                // conditions, take their wording from the condition object itself.
                str = comp.GetCompleteString(questItem);
            }
            return str;
        }
        /// <summary>
        /// Returns the number the player must reach for one condition. Item-based kinds sum
        /// QuantityRequired over their item entries, music sums each song's CompleteCount, and
        /// friend and call-count kinds read the single value on the condition. All other kinds ask
        /// the condition through GetCompleteTarget.
        /// </summary>
        public static int GetTargetCount(IQuestComplete comp, QuestItem questItem)
        {
            int target = 0;
            Quest_Complete_Type type = comp.CompleteType;
            if (type == Quest_Complete_Type.Quest_Complete_FriendCount)
            {
                target = QuestFriendTargetCount(comp as QuestCompleteFriendCount);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_HasItems)
            {
                target = Quest_HasItems_TargetCount(comp as QuestCompleteHasItems);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseCloth)
            {
                target = Quest_UseCloth_TargetCount(comp as QuestCompleteUseCloth);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseItem)
            {
                target = Quest_UseItem_TargetCount(comp as QuestCompleteUseItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_ObtainItem)
            {
                target = Quest_ObtainItem_TargetCount(comp as QuestCompleteObtainItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseMusic)
            {
                target = Quest_UseMusic_TargetCount(comp as QuestCompleteUseMusic, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_Item)
            {
                target = Quest_Item_TargetCount(comp as QuestCompleteItem);
            }
            else if (type == Quest_Complete_Type.EQuest_Complete_DoCallNum)
            {
                target = QuestDoCallTargetCount(comp as QuestCompleteDoCallNum);
            }
            else
            {
                target = comp.GetCompleteTarget(questItem);
            }
            return target;
        }
        /// <summary>
        /// Returns the player's current progress toward one condition, to be shown against
        /// GetTargetCount. Only the has-items and use-cloth paths cap each item at its requirement.
        /// Friend count, call count, use-item, obtain-item, item and music counts are not capped
        /// and can exceed the target.
        /// </summary>
        public static int GetCompleteCount(IQuestComplete comp, QuestItem questItem)
        {
            int completeCount = 0;
            Quest_Complete_Type type = comp.CompleteType;
            if (type == Quest_Complete_Type.Quest_Complete_FriendCount)
            {
                completeCount = QuestFriendCompleteCount(comp as QuestCompleteFriendCount);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_HasItems)
            {
                completeCount = Quest_HasItems_CompleteCount(comp as QuestCompleteHasItems, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseCloth)
            {
                // comp is downcast to QuestCompleteUseCloth, so overload resolution picks the
                // use-cloth variant of Quest_HasItems_CompleteCount, not the has-items one named
                // the same.
                completeCount = Quest_HasItems_CompleteCount(comp as QuestCompleteUseCloth, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseItem)
            {
                completeCount = Quest_UseItem_CompleteCount(comp as QuestCompleteUseItem, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_ObtainItem)
            {
                completeCount = Quest_ObtainItem_CompleteCount(comp as QuestCompleteObtainItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_UseMusic)
            {
                completeCount = Quest_UseMusic_CompleteCount(comp as QuestCompleteUseMusic, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_Item)
            {
                completeCount = Quest_Item_CompleteCount(comp as QuestCompleteItem, questItem);
            }
            else if (type == Quest_Complete_Type.Quest_Complete_Level)
            {
                // The level, VIP, intimacy and dance-group branches ignore comp and questItem and
                // read global player or group state only.
                completeCount = Quest_Level_CompleteCount();
            }
            else if (type == Quest_Complete_Type.Quest_Complete_VipLevel)
            {
                completeCount = Quest_VIPLevel_CompleteCount();
            }
            else if (type == Quest_Complete_Type.Quest_Complete_Intimacy)
            {
                completeCount = Quest_Intimacy_CompleteCount();
            }
            else if (type == Quest_Complete_Type.Quest_Complete_DanceGroupContribution)
            {
                completeCount = Quest_Contribution_CompleteCount();
            }
            else if (type == Quest_Complete_Type.Quest_Complete_DanceGroupTotalContribution)
            {
                completeCount = Quest_TotalContribution_CompleteCount();
            }
            else if (type == Quest_Complete_Type.Quest_Complete_DanceGroupTotalHonor)
            {
                completeCount = Quest_TotalHonor_CompleteCount();
            }
            else if (type == Quest_Complete_Type.EQuest_Complete_DoCallNum)
            {
                completeCount = QuestDoCallCount(comp as QuestCompleteDoCallNum);
            }
            else
            {
                completeCount = comp.GetCompleteCount(questItem);
            }
            return completeCount;
        }
        /// <summary>
        /// Only the presence of these keys is checked; the condition objects stored under them are
        /// never read.
        /// </summary>
        private static bool PreHandleStringPraiseAndFlowers(
          ref string str,
          Dictionary<Quest_Complete_Type, IQuestComplete> completes)
        {
            bool handled = false;
            if (completes.ContainsKey(Quest_Complete_Type.EQuest_Complete_StarShow_BeFlowers) || completes.ContainsKey(Quest_Complete_Type.EQuest_Complete_StarShow_BePraise) || completes.ContainsKey(Quest_Complete_Type.EQuest_Complete_StarShow_Flowers) || completes.ContainsKey(Quest_Complete_Type.EQuest_Complete_StarShow_Praise))
            {
                str = CompleteString.Instance.cs_praise_flowers;
                handled = true;
            }
            return handled;
        }
        /// <summary>
        /// Shows the current friend-list size against the required FriendCount. Unlike the target
        /// helper, this one does not null-check comp.
        /// </summary>
        private static string QuestCompleteFriendCountDesc(QuestCompleteFriendCount comp)
        {
            return string.Format(CompleteString.Instance.cs_FriendCount, FriendData.m_FriendList.Count, comp.FriendCount);
        }
        private static int QuestFriendTargetCount(QuestCompleteFriendCount comp)
        {
            int target = 0;
            if (null != comp)
            {
                target = comp.FriendCount;
            }
            return target;
        }
        /// <summary>
        /// comp is ignored. The result is the whole friend list's size, so a player with 12 friends
        /// against a target of 10 reports 12.
        /// </summary>
        private static int QuestFriendCompleteCount(QuestCompleteFriendCount comp)
        {
            return FriendData.m_FriendList.Count;
        }
        /// <summary>
        /// Lists each required item as its owned count against its requirement. The player and
        /// RoleItem must exist, or an error is logged and the text is empty. Counts come from
        /// GetItemCount, so a finished quest shows full amounts and a positive m_nMatune entry
        /// shows 0. Shown counts are not capped: holding 7 of a required 3 displays 7.
        /// </summary>
        private static string Quest_Complete_HasItemsDesc(QuestCompleteHasItems gtQCUC, QuestItem questItem)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if ((mainPlayer == null) || (mainPlayer.RoleItem == null))
            {
                UnityEngine.Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
                return string.Empty;
            }
            StringBuilder sbDesc = new StringBuilder();
            int count = gtQCUC.Items.Count;
            IQuestComplete item = null;
            QuestCompleteItem qItem = null;
            for (int i = 0; i < count; i++)
            {
                item = gtQCUC.Items[i];
                if (null != item)
                {
                    // Entries of any other condition kind are skipped silently. Only null entries
                    // are logged, and neither case stops the loop.
                    if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                    {
                        continue;
                    }
                    qItem = item as QuestCompleteItem;
                    if (null != qItem)
                    {
                        uint itemCount = GetItemCount(mainPlayer.RoleItem, qItem, questItem);
                        sbDesc.Append(Quest_Complete_ItemCountDesc(qItem, itemCount));
                        sbDesc.Append(CompleteString.Instance.cs_End);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Quest_Complete_HasItems GetCompleteString failed.IQuestComplete can not be null.");
                }
            }
            // The separator after the last item is trimmed, and the has-items heading is put in
            // front.
            return GetFixedString(CompleteString.Instance.cs_HasItems, sbDesc, CompleteString.Instance.cs_End);
        }
        /// <summary>
        /// Sums QuantityRequired over entries of the item kind only. For example, item entries
        /// needing 2 and 3 plus one entry of another kind give 5. A null condition or item list
        /// gives 0.
        /// </summary>
        private static int Quest_HasItems_TargetCount(QuestCompleteHasItems gtQCUC)
        {
            int target = 0;
            if (null != gtQCUC && null != gtQCUC.Items)
            {
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        qItem = item as QuestCompleteItem;
                        if (null != qItem)
                        {
                            target += qItem.Item.QuantityRequired;
                        }
                    }
                }
            }
            return target;
        }
        private static int Quest_HasItems_CompleteCount(QuestCompleteHasItems gtQCUC, QuestItem questItem)
        {
            int completeCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // With no main player or item container the result is 0 rather than an error. When the
            // player exists, gtQCUC and its Items must be non-null, because they are not checked
            // here.
            if ((mainPlayer != null) && (mainPlayer.RoleItem != null))
            {
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        qItem = item as QuestCompleteItem;
                        if (null != qItem)
                        {
                            uint itemCount = GetItemCount(mainPlayer.RoleItem, qItem, questItem);
                            // A uint count is cast to int. Each item's owned count (capped at its
                            // QuantityRequired) is summed across all listed items. For example,
                            // items needing 2 and 3, with 1 and 3 owned, give 4 against a target
                            // of 5.
                            completeCount += Math.Min((int)itemCount, qItem.Item.QuantityRequired);
                        }
                    }
                }
            }
            return completeCount;
        }
        /// <summary>
        /// Builds the same per-item list as the has-items description, using GetItemCount, but
        /// under the use-cloth heading. It has the same player precondition and skip rules.
        /// </summary>
        private static string Quest_Complete_UseClothDesc(QuestCompleteUseCloth gtQCUC, QuestItem questItem)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if ((mainPlayer == null) || (mainPlayer.RoleItem == null))
            {
                UnityEngine.Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
                return string.Empty;
            }
            StringBuilder sbDesc = new StringBuilder();
            int count = gtQCUC.Items.Count;
            for (int i = 0; i < count; i++)
            {
                IQuestComplete item = gtQCUC.Items[i];
                if (null != item)
                {
                    if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                    {
                        continue;
                    }
                    QuestCompleteItem qItem = item as QuestCompleteItem;
                    if (null != qItem)
                    {
                        uint itemCount = GetItemCount(mainPlayer.RoleItem, qItem, questItem);
                        sbDesc.Append(Quest_Complete_ItemCountDesc(qItem, itemCount));
                        sbDesc.Append(CompleteString.Instance.cs_End);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("QuestCompleteUseCloth GetCompleteString failed.IQuestComplete can not be null.");
                }
            }
            return GetFixedString(CompleteString.Instance.cs_UseCloth, sbDesc, CompleteString.Instance.cs_End);
        }

        /// <summary>
        /// Sums QuantityRequired over item-kind entries. Null input or a null list gives 0.
        /// </summary>
        private static int Quest_UseCloth_TargetCount(QuestCompleteUseCloth gtQCUC)
        {
            int target = 0;
            if (null != gtQCUC && null != gtQCUC.Items)
            {
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        qItem = item as QuestCompleteItem;
                        if (null != qItem)
                        {
                            target += qItem.Item.QuantityRequired;
                        }
                    }
                }
            }
            return target;
        }
        private static int Quest_HasItems_CompleteCount(QuestCompleteUseCloth gtQCUC, QuestItem questItem)
        {
            int completeCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if ((mainPlayer != null) && (mainPlayer.RoleItem != null))
            {
                // As in the has-items variant, only the player is checked here; gtQCUC and its
                // Items must already be non-null.
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        qItem = item as QuestCompleteItem;
                        if (null != qItem)
                        {
                            uint itemCount = GetItemCount(mainPlayer.RoleItem, qItem, questItem);
                            // The worn-item rule in GetItemCount applies here as well. A worn
                            // piece of clothing adds 0 to the count; each count is capped at
                            // its QuantityRequired.
                            completeCount += Math.Min((int)itemCount, qItem.Item.QuantityRequired);
                        }
                    }
                }
            }
            return completeCount;
        }
        /// <summary>
        /// Progress for each item comes from Quest_Complete_ItemDesc, which reads the quest's own
        /// counter, not the inventory. An item unknown to ItemDataMgr adds an empty part, but its
        /// separator is still appended.
        /// </summary>
        private static string Quest_Complete_UseItemDesc(QuestCompleteUseItem gtQCUI, QuestItem questItem)
        {
            int count = gtQCUI.Items.Count;
            StringBuilder sbDesc = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                // A direct cast is used here, so every entry must be a QuestCompleteItem or null;
                // any other IQuestComplete type throws InvalidCastException. Null entries pass the
                // cast and are logged.
                QuestCompleteItem item = (QuestCompleteItem)gtQCUI.Items[i];
                if (null != item)
                {
                    sbDesc.Append(Quest_Complete_ItemDesc(item, questItem));
                    sbDesc.Append(CompleteString.Instance.cs_End);
                }
                else
                {
                    UnityEngine.Debug.LogError("Quest GetCompleteString failed.IQuestComplete can not be null.");
                }
            }
            return GetFixedString(CompleteString.Instance.cs_UseItem, sbDesc, CompleteString.Instance.cs_End);
        }
        /// <summary>
        /// Each entry must be a non-null QuestCompleteItem, because the cast and the
        /// QuantityRequired read here have no guard.
        /// </summary>
        private static int Quest_UseItem_TargetCount(QuestCompleteUseItem gtQCUI)
        {
            int target = 0;
            if (null != gtQCUI && null != gtQCUI.Items)
            {
                int count = gtQCUI.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    QuestCompleteItem item = (QuestCompleteItem)gtQCUI.Items[i];
                    target += item.Item.QuantityRequired;
                }
            }
            return target;
        }
        /// <summary>
        /// Adds questItem.GetTargetTimes for each item ID without capping, so an item needing 2 and
        /// used 5 times adds 5. The uint counters are cast to int, which in an unchecked context
        /// turns values above int.MaxValue negative.
        /// </summary>
        private static int Quest_UseItem_CompleteCount(QuestCompleteUseItem gtQCUI, QuestItem questItem)
        {
            int completeCount = 0;
            if (null != gtQCUI && null != gtQCUI.Items)
            {
                int count = gtQCUI.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    QuestCompleteItem item = (QuestCompleteItem)gtQCUI.Items[i];
                    uint allItemCount = questItem.GetTargetTimes(item.Item.ItemID);
                    completeCount += (int)allItemCount;
                }
            }
            return completeCount;
        }
        /// <summary>
        /// Counts here come from RoleItem.GetAllItemTotalCount for the item ID. So neither the
        /// finished-quest substitution nor the m_nMatune rule of GetItemCount applies, and the text
        /// tracks the inventory even after the quest is done.
        /// </summary>
        private static string Quest_Complete_ObtainItemDesc(QuestCompleteObtainItem gtQCOI)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if ((mainPlayer == null) || (mainPlayer.RoleItem == null))
            {
                UnityEngine.Debug.LogError("GetCompleteString NewPlayer == null || NewPlayer.RoleItem == null");
                return string.Empty;
            }
            StringBuilder sbDesc = new StringBuilder();
            int count = gtQCOI.Items.Count;
            IQuestComplete item = null;
            QuestCompleteItem qItem = null;
            for (int i = 0; i < count; i++)
            {
                item = gtQCOI.Items[i];
                if (null != item)
                {
                    if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                    {
                        continue;
                    }
                    qItem = item as QuestCompleteItem;
                    if (null != qItem)
                    {
                        uint itemCount = mainPlayer.RoleItem.GetAllItemTotalCount(qItem.Item.ItemID);
                        sbDesc.Append(Quest_Complete_ItemCountDesc(qItem, itemCount));
                        sbDesc.Append(CompleteString.Instance.cs_End);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Quest_Complete_ObtainItemDesc GetCompleteString failed.IQuestComplete can not be null.");
                }
            }
            return GetFixedString(CompleteString.Instance.cs_ObtainItem, sbDesc, CompleteString.Instance.cs_End);
        }
        /// <summary>
        /// Sums QuantityRequired over item-kind entries, with the same null handling as the other
        /// target helpers.
        /// </summary>
        private static int Quest_ObtainItem_TargetCount(QuestCompleteObtainItem gtQCUC)
        {
            int target = 0;
            if (null != gtQCUC && null != gtQCUC.Items)
            {
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        qItem = item as QuestCompleteItem;
                        if (null != qItem)
                        {
                            target += qItem.Item.QuantityRequired;
                        }
                    }
                }
            }
            return target;
        }
        /// <summary>
        /// Sums uncapped inventory totals. Owning 5 of an item that needs 2 adds 5 against a target
        /// of 2, unlike the capped has-items count.
        /// </summary>
        private static int Quest_ObtainItem_CompleteCount(QuestCompleteObtainItem gtQCUC)
        {
            int completeCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if ((null != gtQCUC) && (null != gtQCUC.Items))
            {
                int count = gtQCUC.Items.Count;
                IQuestComplete item = null;
                QuestCompleteItem qItem = null;
                for (int i = 0; i < count; i++)
                {
                    item = gtQCUC.Items[i];
                    if (null != item)
                    {
                        if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                        {
                            continue;
                        }
                        // The player check sits inside the loop, so a missing player makes every
                        // item add nothing and the result is 0.
                        if ((mainPlayer != null) && (mainPlayer.RoleItem != null))
                        {
                            qItem = item as QuestCompleteItem;
                            if (null != qItem)
                            {
                                uint itemCount = mainPlayer.RoleItem.GetAllItemTotalCount(qItem.Item.ItemID);
                                completeCount += (int)itemCount;
                            }
                        }
                    }
                }
            }
            return completeCount;
        }
        /// <summary>
        /// Builds one numbered block per song in MusicList enumeration order. Each block has the
        /// music prefix, then each sub-goal's own description separated by cs_End, then the song
        /// name with play count and required count. Blocks are separated by cs_EndAll, the last one
        /// is trimmed, and the use-music heading is put in front.
        /// </summary>
        private static string Quest_Complete_UseMusicDesc(QuestCompleteUseMusic gtQCM, QuestItem questItem)
        {
            int songNumber = 1;
            StringBuilder sbDesc = new StringBuilder();
            foreach (KeyValuePair<ushort, CompleteMusicInfo> pair in gtQCM.MusicList)
            {
                StringBuilder completeDesc = new StringBuilder();
                string musicName = string.Empty;
                // An ID with no music data is shown with the generic any-song wording instead of a
                // name.
                CMusicInfo info = CMusicInfoManager.MusicDataMgr.GetMusicByID(pair.Value.MusicID);
                if (null == info)
                {
                    musicName = CompleteString.Instance.cs_MusicAny;
                }
                else
                {
                    musicName = info.m_strMusicName;
                }
                completeDesc.Append(CompleteString.Instance.cs_MusicPre);
                // Sub-goals go back through the public GetCompleteString dispatcher, so a per-song
                // scene condition reaches Music_Complete_SceneDesc.
                foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> subGoal in pair.Value.MusicQuest)
                {
                    completeDesc.Append(Quest_Uitl.GetCompleteString(subGoal.Value, questItem));
                    completeDesc.Append(CompleteString.Instance.cs_End);
                }
                string songDesc = completeDesc.ToString();
                // Strips only the trailing cs_End characters. When a song has no sub-goals the
                // prefix's own tail is exposed to the same character-set trim.
                songDesc = songDesc.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
                // The play count comes from the quest counter keyed by MusicID and is shown
                // uncapped against the song's CompleteCount.
                songDesc = songDesc + string.Format(CompleteString.Instance.cs_MusicName, musicName, questItem.GetTargetTimes(pair.Value.MusicID), pair.Value.CompleteCount);
                // Numbering starts at 1 and counts every song in the list. Two songs give "(1)"
                // and "(2)", with a cs_EndAll between the blocks.
                sbDesc.Append("(");
                sbDesc.Append(songNumber++);
                sbDesc.Append(")");
                sbDesc.Append(songDesc);
                sbDesc.Append(CompleteString.Instance.cs_EndAll);
            }
            return GetFixedString(CompleteString.Instance.cs_UseMusic, sbDesc, CompleteString.Instance.cs_EndAll);
        }
        /// <summary>
        /// Sums CompleteCount over all songs. questItem is not used, and gtQCM must be non-null.
        /// </summary>
        private static int Quest_UseMusic_TargetCount(QuestCompleteUseMusic gtQCM, QuestItem questItem)
        {
            int target = 0;
            foreach (KeyValuePair<ushort, CompleteMusicInfo> pair in gtQCM.MusicList)
            {
                target += pair.Value.CompleteCount;
            }
            return target;
        }
        /// <summary>
        /// Adds each song's uncapped play counter. A null condition gives 0, but questItem must be
        /// non-null.
        /// </summary>
        private static int Quest_UseMusic_CompleteCount(QuestCompleteUseMusic gtQCM, QuestItem questItem)
        {
            int completeCount = 0;
            if (null != gtQCM)
            {
                foreach (KeyValuePair<ushort, CompleteMusicInfo> pair in gtQCM.MusicList)
                {
                    uint allItemCount = questItem.GetTargetTimes(pair.Value.MusicID);
                    completeCount += (int)allItemCount;
                }
            }
            return completeCount;
        }
        /// <summary>
        /// Formats the scene name for a per-song scene condition. An unknown scene still produces
        /// the formatted text with an empty name.
        /// </summary>
        private static string Music_Complete_SceneDesc(MusicCompleteScene gtMCS)
        {
            string str = string.Empty;
            // SceneID is narrowed to byte for the lookup, so in an unchecked context only its low
            // eight bits are used: an ID of 300 would look up scene 44.
            CSceneInfo pInfo = SceneDataMgr.GetSceneByID((byte)gtMCS.SceneID);
            if (null != pInfo)
            {
                str = pInfo.m_strSceneName;
            }
            return string.Format(CompleteString.Instance.cs_MusicScene, str);
        }
        /// <summary>
        /// Text for a single item condition: the item's name, the quest's own counter for that ID,
        /// and the required quantity. An item unknown to ItemDataMgr gives an empty string.
        /// </summary>
        private static string Quest_Complete_ItemDesc(QuestCompleteItem gtQCI, QuestItem questItem)
        {
            CItemInfo info = ItemDataMgr.GetByID(gtQCI.Item.ItemID);
            if (info != null)
            {
                //引导中的物品，从任务完成需求中获取，避免通表取不到的问题
                uint allItemCount = questItem.GetTargetTimes(gtQCI.Item.ItemID);
                return string.Format(CompleteString.Instance.cs_Item, info.m_strName, allItemCount, gtQCI.Item.QuantityRequired);
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns QuantityRequired, or 0 when the condition or its Item is null.
        /// </summary>
        private static int Quest_Item_TargetCount(QuestCompleteItem gtQCI)
        {
            int target = 0;
            if ((gtQCI != null) && (gtQCI.Item != null))
            {
                target += gtQCI.Item.QuantityRequired;
            }
            return target;
        }
        /// <summary>
        /// Returns the quest's counter for the item ID, uncapped. questItem must be non-null.
        /// </summary>
        private static int Quest_Item_CompleteCount(QuestCompleteItem gtQCI, QuestItem questItem)
        {
            int completeCount = 0;
            if ((gtQCI != null) && (null != gtQCI.Item))
            {
                //引导中的物品，从任务完成需求中获取，避免通表取不到的问题
                uint allItemCount = questItem.GetTargetTimes(gtQCI.Item.ItemID);
                completeCount += (int)allItemCount;
            }
            return completeCount;
        }
        /// <summary>
        /// Same format as Quest_Complete_ItemDesc, but the caller supplies the count. This is how
        /// inventory-based and GetItemCount-based paths share the wording. An unknown item ID gives
        /// an empty string.
        /// </summary>
        private static string Quest_Complete_ItemCountDesc(QuestCompleteItem gtQCI, uint itemCount)
        {
            CItemInfo info = ItemDataMgr.GetByID(gtQCI.Item.ItemID);
            if (info != null)
            {
                return string.Format(CompleteString.Instance.cs_Item, info.m_strName, itemCount, gtQCI.Item.QuantityRequired);
            }
            return string.Empty;
        }
        /// <summary>
        /// Reads the current fashion value, 0 when the player or its attributes are missing, and
        /// leaves the wording to the condition's GetCompleteStringEx. comp must be non-null.
        /// </summary>
        private static string Quest_Complete_FashionValueDesc(QuestCompleteFashionValue comp)
        {
            PlayerBase player = MainPlayer();
            uint currentValue = 0;
            if ((null != player) && (null != player.RoleAttr))
            {
                currentValue = player.RoleAttr.FashionValue;
            }
            return comp.GetCompleteStringEx(currentValue);
        }
        /// <summary>
        /// Shows the global friend-circle call count against the number the condition requires.
        /// </summary>
        private static string Quest_Complete_BeCalledDesc(QuestCompleteDoCallNum comp)
        {
            return string.Format(CompleteString.Instance.cs_DoCallNum, FriendCircleData.DoCallNum, comp.DoCallNum);
        }
        private static int QuestDoCallTargetCount(QuestCompleteDoCallNum comp)
        {
            int target = 0;
            if (comp != null)
            {
                target = comp.DoCallNum;
            }
            return target;
        }
        /// <summary>
        /// comp is ignored; the global call count is cast to int and returned uncapped.
        /// </summary>
        private static int QuestDoCallCount(QuestCompleteDoCallNum comp)
        {
            return (int)FriendCircleData.DoCallNum;
        }
        /// <summary>
        /// Reports the player's level as progress, or 0 when there is no player or attribute block.
        /// </summary>
        private static int Quest_Level_CompleteCount()
        {
            int level = 0;
            PlayerBase player = MainPlayer();
            if ((null != player) && (null != player.RoleAttr))
            {
                level = player.RoleAttr.Level;
            }
            return level;
        }
        private static int Quest_VIPLevel_CompleteCount()
        {
            int vipLevel = 0;
            PlayerBase player = MainPlayer();
            if ((null != player) && (null != player.RoleAttr))
            {
                vipLevel = player.RoleAttr.VIPLevel;
            }
            return vipLevel;
        }
        /// <summary>
        /// Intimacy comes from the bless-card data and falls back to 0 when no card info is loaded.
        /// </summary>
        private static int Quest_Intimacy_CompleteCount()
        {
            int intimacy = 0;
            if (null != BlessCardData.m_BlessCardInfo)
            {
                intimacy = (int)BlessCardData.m_BlessCardInfo.m_intimacy;
            }
            return intimacy;
        }
        /// <summary>
        /// Returns the stored personal contribution as-is, with no null checks needed since only a
        /// field of the static class is read.
        /// </summary>
        private static int Quest_Contribution_CompleteCount()
        {
            return (int)MyDanceGroupData.m_MyContribution;
        }
        /// <summary>
        /// Reads contribution from the group member map entry for the main player's RoleID. A
        /// missing player, missing attributes or no entry for that role all give 0.
        /// </summary>
        private static int Quest_TotalContribution_CompleteCount()
        {
            int contribution = 0;
            PlayerBase player = MainPlayer();
            // ContainsKey is checked before indexing, so a player outside the member map does not
            // throw.
            if ((null != player) && (null != player.RoleAttr) && MyDanceGroupData.m_GroupMemberMap.ContainsKey(player.RoleAttr.RoleID))
            {
                contribution = (int)MyDanceGroupData.m_GroupMemberMap[player.RoleAttr.RoleID].m_nContribution;
            }
            return contribution;
        }

        /// <summary>
        /// m_MyGroupInfo is read without a null check, so group info must already be loaded before
        /// this condition kind is counted.
        /// </summary>
        private static int Quest_TotalHonor_CompleteCount()
        {
            return (int)MyDanceGroupData.m_MyGroupInfo.m_nHonor;
        }
        /// <summary>
        /// Returns CommonLogicData.MainPlayer. Some helpers above read that property directly, and
        /// the two routes give the same value.
        /// </summary>
        private static PlayerBase MainPlayer()
        {
            return CommonLogicData.MainPlayer;
        }
    }
}
