/*
 * Tracks which items have been tried and the use count. doDecode adds every decoded id through
 * AddItem, ClearData empties both fields, and HasUsedItem searches the list.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Experience
{
    public class ExperienceCardInfo
    {
        /// <summary>
        /// 已经试玩过的物品列表
        /// </summary>
        public List<uint> m_ListExperiencedItem = new List<uint>();
        /// <summary>
        /// 已经使用的次数
        /// </summary>
        public ushort m_HasUsedTime;

        public ExperienceCardInfo()
        {

        }

        /// <summary>
        /// Reads a ushort item count, that many uint ids, then the use count. Ids are added to
        /// whatever the list already holds, so calling ClearData first leaves a list holding only
        /// this payload.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            // 列表
            ushort nExperiencedItemNum = DataIn.GetUShort();
            uint nItemNum = 0;
            for (int i = 0; i < nExperiencedItemNum; i++)
            {
                nItemNum = DataIn.GetUInt();
                AddItem(nItemNum);
            }

            // 使用次数
            m_HasUsedTime = DataIn.GetUShort();
        }

        /// <summary>
        /// 增加一个道具
        /// </summary>
        /// <param name="itemType"></param>
        public void AddItem(uint itemType)
        {
            m_ListExperiencedItem.Add(itemType);
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearData()
        {
            m_ListExperiencedItem.Clear();
            m_HasUsedTime = 0;
        }

        /// <summary>
        /// 是否试玩过指定的道具
        /// </summary>
        public bool HasUsedItem(uint itemType)
        {
            // Searches the list in order; duplicates are allowed, and the first match returns
            // true. A null list, possible because the field is public, returns false.
            if (null != m_ListExperiencedItem)
            {
                for (int i = 0; i < m_ListExperiencedItem.Count; i++)
                {
                    if (m_ListExperiencedItem[i] == itemType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
