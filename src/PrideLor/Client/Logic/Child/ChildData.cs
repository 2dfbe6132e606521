/*
 * Holds the static client-side state for the player's children: the attribute records sent by the
 * server and the NewChild objects created from them. SerializeHomeInfo rebuilds both the ChildID
 * index and the ordered list from a full server list. RefreshChildAttr, ChangeChildName and
 * DeletChildInfo update those same ChildAttr objects in place. CreateNewChild, ReleaseChild and
 * the loading flags manage one NewChild per record, and ClearData drops all of it. Containers
 * start as null and are created on first use, so readers check for null first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using PrideLor.Client.Common;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Itembag;

namespace PrideLor.Client.Logic.Child
{
    public class ChildData
    {
        public static ItembagNewItem mItemBagNewItem = new ItembagNewItem();

        public static uint WishLetterID
        {
            get { return m_WishLetterID; }
            set { m_WishLetterID = value; }
        }
        private static uint m_WishLetterID = 0;

        /// <summary>
        /// 心愿信
        /// </summary>
        public static uint WishCardID
        {
            get { return m_wishCardID; }
            set { m_wishCardID = value; }
        }
        private static uint m_wishCardID = 0;

        /// <summary>
        /// 是否处于动画中
        /// </summary>
        public static bool IsInCG { get; set; }
        /// <summary>
        /// 是否可以获得祝福
        /// </summary>
        public static bool CanGetXinYuan { get; set; }

        /// <summary>
        /// Index from ChildID to the same ChildAttr objects held in m_ChildAttrList, so an update
        /// made through either is seen by both.
        /// </summary>
        static Dictionary<uint, ChildAttr> m_AllChildInfoDic = null;
        /// <summary>
        /// 获取全部孩子列表， 缺少的性别会自动补一个空的孩子
        /// </summary>
        public static List<ChildAttr> GetAllChildList()
        {
            List<ChildAttr> list = new List<ChildAttr>();
            List<Sex_Type> tempTypeList = new List<Sex_Type>();
            ChildAttr attr = null;
            if (m_ChildAttrList != null)
            {
                list.AddRange(m_ChildAttrList);
                // The copy is sorted by two keys passed to SortComparer: first whether the child's
                // BringOutID equals the main player's ID, then ChildID. The stored list keeps its
                // server order.
                SortComparer<ChildAttr> sort = new SortComparer<ChildAttr>(
                    new GetComparable<ChildAttr>[]
                    {
                        (t) => { return t != null ? t.BringOutID == CommonLogicData.MainPlayerID : false; },
                        (t) => { return t != null ? t.ChildID : 0; }
                    },
                    new bool[] { true, true });
                list.Sort(sort);
            }


            for (int i = 0, len = list.Count; i < len; i++)
            {
                attr = list[i];
                if (attr == null)
                    continue;

                if (tempTypeList != null)
                {
                    if (!tempTypeList.Contains(attr.SexType))
                    {
                        tempTypeList.Add(attr.SexType);
                    }
                }
            }
            // Each Sex_Type from Male up to, but not including, Max that no listed child has gets
            // one empty ChildAttr appended after the sorted children. For example, with two
            // children of the same sex, one placeholder is added for each other sex.
            for (Sex_Type i = Sex_Type.Male; i < Sex_Type.Max; ++i)
            {
                if (!tempTypeList.Contains(i))
                {
                    attr = new ChildAttr();
                    attr.SexType = i;
                    list.Add(attr);
                }
            }
            return list;
        }

        public static ChildAttr GetAttrByBringOutID(uint id)
        {
            // Linear search that returns the first child whose BringOutID matches. res is reset
            // after each miss, so no match yields null. Entries are never null here because
            // SerializeHomeInfo skips nulls.
            ChildAttr res = null;
            for (int i = 0,len = m_ChildAttrList != null ? m_ChildAttrList.Count : 0; i < len; ++i)
            {
                res = m_ChildAttrList[i];
                if (res.BringOutID == id) {
                    break;
                }
                res = null;
            }
            return res;
        }
        /// <summary>
        /// 还原孩子的所有衣服
        /// </summary>
        public static IEnumerator RevertAllChildCloth()
        {
            IEnumerator itor = null;
            NewChild child = null;
            // A coroutine: each child with a created NewChild has RevertBodyAsync(true) run to
            // completion in turn, and every value it yields is passed on to the caller. Children
            // never passed to CreateNewChild are skipped.
            for (int i = 0, length = m_ChildAttrList != null ? m_ChildAttrList.Count : 0; i < length; i++)
            {
                child = GetNewChild(m_ChildAttrList[i]);
                if (child == null)
                    continue;
                itor = child.RevertBodyAsync(true);
                while (itor.MoveNext()) { yield return itor.Current; }
            }
        }

        public static bool ContainChild(ChildAttr attr)
        {
            return m_ChildAttrList != null && m_ChildAttrList.Contains(attr);
        }

        public static ChildAttr GetAttrByIndex(int index)
        {
            // Returns null when the list is missing or the index is past its end.
            return m_ChildAttrList != null && index < m_ChildAttrList.Count ? m_ChildAttrList[index] : null;
        }

        static ChildAttr GetAttrById(uint id)
        {
            return m_AllChildInfoDic != null && m_AllChildInfoDic.ContainsKey(id) ? m_AllChildInfoDic[id] : null;
        }

        /// <summary>
        /// 获取孩子角色
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static NewChild CreateNewChild(ChildAttr attr)
        {
            NewChild child = null;
            if (attr != null)
            {
                // The NewChild is built from a fresh ChildAttr filled by Refresh, while m_ChildDic
                // is keyed by the caller's attr, the key that GetNewChild and ReleaseChild look
                // up.
                ChildAttr temp = new ChildAttr();
                temp.Refresh(attr);
                child = ChildManager.CreatChildLogic(temp);
                if (m_ChildDic == null)
                {
                    m_ChildDic = new Dictionary<ChildAttr, NewChild>();
                }
                m_ChildDic[attr] = child; 
            }
            return child;
        }

        public static void SetLoading(NewChild child, bool isLoading)
        {
            if (m_IsLoading == null)
            {
                m_IsLoading = new Dictionary<NewChild, bool>();
            }
            // Loading flags are stored per NewChild; IsLoading reports false for any child never
            // passed here.
            m_IsLoading[child] = isLoading;
        }

        public static bool IsLoading(NewChild child)
        {
            return m_IsLoading != null && m_IsLoading.ContainsKey(child)
                ? m_IsLoading[child] : false;
        }

        public static void ReleaseChild(ChildAttr attr)
        {
            // Releasing removes the mapping and the loading flag before DestroyChildObj runs; an
            // attr with no created child is ignored.
            if (attr != null && m_ChildDic != null && m_ChildDic.ContainsKey(attr))
            {
                NewChild child = m_ChildDic[attr];
                m_ChildDic.Remove(attr);
                if (child != null)
                {
                    if (m_IsLoading != null)
                    {
                        m_IsLoading.Remove(child);
                    }
                    child.DestroyChildObj();
                }
            }
        }

        static Dictionary<ChildAttr, NewChild> m_ChildDic = null;

        static Dictionary<NewChild, bool> m_IsLoading = null;

        static List<ChildAttr> m_ChildAttrList = null;

        public static NewChild GetNewChild(ChildAttr attr)
        {
            return m_ChildDic != null && m_ChildDic.ContainsKey(attr) ? m_ChildDic[attr] : null;
        }

        /// <summary>
        /// Replaces all stored records with a full list from the server: both containers are
        /// emptied, then null entries and ChildID 0 are skipped. Created NewChild objects in
        /// m_ChildDic are left untouched. With duplicate ChildIDs the index keeps the last record
        /// while the list keeps both.
        /// </summary>
        public static void SerializeHomeInfo(List<ChildAttr> attrList)
        {
            if (m_AllChildInfoDic == null)
            {
                m_AllChildInfoDic = new Dictionary<uint, ChildAttr>();
            }
            else
            {
                m_AllChildInfoDic.Clear();
            }
            if (m_ChildAttrList == null)
            {
                m_ChildAttrList = new List<ChildAttr>();
            }
            else
            {
                m_ChildAttrList.Clear();
            }
            ChildAttr attr = null;

            for (int i = 0, count = attrList != null ? attrList.Count : 0; i < count; i++)
            {
                attr = attrList[i];
                if (attr == null || attr.ChildID <= 0)
                    continue;
                m_AllChildInfoDic[attr.ChildID] = attr;
                m_ChildAttrList.Add(attr);
            }
        }

        /// <summary>
        /// 刷新孩子属性
        /// </summary>
        /// <param name="attrList"></param>
        public static void RefreshChildAttr(List<ChildAttr> attrList)
        {
            for (int i = 0, count = attrList != null ? attrList.Count : 0; i < count; i++)
            {
                SynRefreshChildAtte(attrList[i]);
            }
        }
        /// <summary>
        /// 同步刷新孩子属性
        /// </summary>
        /// <param name="newAttr"></param>
        public static void SynRefreshChildAtte(ChildAttr newAttr)
        {
            if (newAttr == null)
                return;
            uint id = newAttr.ChildID;
            if (id <= 0)
                return;

            // Only children already known from SerializeHomeInfo are updated, in place through
            // Refresh. An unknown ID is ignored, so new children do not appear through this path.
            ChildAttr oldAttr = m_AllChildInfoDic != null && m_AllChildInfoDic.ContainsKey(id) ? m_AllChildInfoDic[id] : null;
            if (oldAttr == null)
            {
                return;
            }
            else
            {
                oldAttr.Refresh(newAttr);
            }
        }

        /// <summary>
        /// 改名
        /// </summary>
        internal static void ChangeChildName(uint id, string name)
        {
            ChildAttr attr = GetAttrById(id);
            if (attr != null)
            {
                attr.StrChildName = name;
            }
        }

        /// <summary>
        /// 判断是否可以显示好友请求
        /// </summary>
        /// <returns></returns>
        public static bool CanShowRequest()
        {
            // True only when the player is not in a stage, none of the listed UI windows is shown,
            // and IsInCG is false. A missing UnityLogic makes both the stage and the window checks
            // report false.
            return !JudgeInStage() && !IsInShow(UIFlag.ui_room) && !IsInShow(UIFlag.ui_weddingroom) && !IsInShow(UIFlag.ui_amusementroom) && 
                   !IsInShow(UIFlag.ui_catwalkroom) && !IsInShow(UIFlag.ui_lanternworld) && !IsInShow(UIFlag.ui_dancegroupceremonyroom) && !IsInCG;
        }

        static bool JudgeInStage()
        {
            bool bRet = false;
            if (CommonLogicData.UnityLogic != null)
            {
                bRet = CommonLogicData.UnityLogic.JudgeInStage();
            }
            return bRet;
        }

        public static bool IsInShow(UIFlag uiFlag)
        {
            bool bRet = false;
            if (CommonLogicData.UnityLogic != null)
            {
                bRet = CommonLogicData.UnityLogic.IsInShowUI(uiFlag);
            }
            return bRet;
        }

        static bool IsInShow(UIFlag[] arrUIFlag)
        {
            for (int i = 0, count = arrUIFlag.Length; i < count; i++)
            {
                if (IsInShow(arrUIFlag[i]))
                    return true;
            }
            return false;
        }

        #region  删除
        public static void DeletChildInfo(uint childID)
        {
            // The record is looked up before removal because the index cannot find it afterwards.
            // For an unknown ID, attr is null and ReleaseChild does nothing.
            ChildAttr attr = GetAttrById(childID);
            // 刷新属性
            if (m_AllChildInfoDic != null)
            {
                m_AllChildInfoDic.Remove(childID);
            }
            if (m_ChildAttrList != null)
            {
                m_ChildAttrList.Remove(attr);
            }

            ReleaseChild(attr);
        }
        #endregion

        #region clear
        public static void ClearChildData()
        {
            ClearData();
        }
        public static void ClearData()
        {
            m_AllChildInfoDic = null;
            m_ChildAttrList = null;
            // ReleaseAllChild reads m_ChildDic, so it must run before that dictionary is set to
            // null; otherwise the NewChild objects would not be destroyed.
            ReleaseAllChild();
            m_ChildDic = null;
            m_IsLoading = null;
            IsInCG = false;
        }

        public static void ReleaseAllChild()
        {
            if (m_ChildDic != null)
            {
                // Destroys every created child object but leaves the entries in m_ChildDic;
                // ClearData drops the dictionary afterwards.
                foreach (NewChild child in m_ChildDic.Values)
                {
                    child.DestroyChildObj();
                }
            }
        }
        #endregion
    }
}
