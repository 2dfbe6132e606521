/*
 * Decodes the couple photo wall state from the server: wall styles with their unlock costs, the
 * current style, frames holding photos, unlocked frames per style and the photo limit. Duplicate
 * IDs in the frame list and in both maps are logged and dropped instead of thrown on, and each
 * duplicate is still read in full so later fields stay aligned. PhotoWallConfig compares equal by
 * style ID alone, and GetPhotoWallConfigByID likewise finds configs by that ID.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network.Couple
{
    public class MsgPhotoWallInfo
    {
        public List<PhotoWallConfig> m_listWallConfig; 

        public int m_curWallStyleID = 0;   //PlayerInfo 仅使用这个字段

        public List<int> m_listFramesHasPhoto;//感情相册中有照片的相框id
        public Dictionary<int, List<int>> m_dicUnlockFrame; //相框下已经解锁的相框id
        public int m_curLimit; //当前相册可放置照片数量

        /// <summary>
        /// Resets the per-player fields but leaves m_listWallConfig as it was.
        /// </summary>
        public void Clear()
        {
            m_curWallStyleID = 0;
            m_listFramesHasPhoto = null;
            m_dicUnlockFrame = null;
            m_curLimit = 0;
        }

        /// <summary>
        /// Read order: a 16-bit config count and the configs, the current style ID, a 16-bit count
        /// of frame IDs, a 16-bit count of style entries each with its own 16-bit count of frame
        /// IDs, then the limit as an int. Every list and map is rebuilt, so a second decode
        /// replaces rather than merges.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            ushort nCount = 0;
            ushort nSecondCount = 0;
            int nWallStyleID = 0;
            int nFrameID = 0;
            int nPhotoID = 0;

            //相册配置列表
            nCount = DataIn.GetUShort();
            m_listWallConfig = new List<PhotoWallConfig>();
            PhotoWallConfig pPhotoWallInfo = null;
            for (int i = 0; i < nCount; i++)
            {
                pPhotoWallInfo = new PhotoWallConfig();
                pPhotoWallInfo.DoDecode(DataIn);
                m_listWallConfig.Add(pPhotoWallInfo);
            }

            //当前相册配置
            m_curWallStyleID = DataIn.GetInt();

            //有相片照片的相框
            m_listFramesHasPhoto = new List<int>();
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                nPhotoID = DataIn.GetInt();
                // Duplicates are skipped with a log; for IDs 3, 5, 3 the list becomes 3, 5 and one
                // error is logged.
                if (false == m_listFramesHasPhoto.Contains(nPhotoID))
                {
                    m_listFramesHasPhoto.Add(nPhotoID);
                }
                else
                {
                    UnityEngine.Debug.LogError("PhotoWallData->DoDecode->m_listFramesHasPhoto:  value  is already exist; value = " + nPhotoID);
                }
            }

            //亲密度相册相框下解锁的相框字典
            List<int> listSecond = null;
            m_dicUnlockFrame = new Dictionary<int, List<int>>();
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
			{
                nWallStyleID = DataIn.GetInt();
                nSecondCount = DataIn.GetUShort();
                listSecond = new List<int>();
                // The whole inner list is read before the key check, so a rejected style entry
                // still consumes its bytes.
                for (int j = 0; j < nSecondCount; j++)
                {
                    nFrameID = DataIn.GetInt();
                    if (listSecond.Contains(nFrameID))
                    {
                        UnityEngine.Debug.LogError("PhotoWallData->DoDecode->m_dicUnlockFrame->value->key is already exist; key = " + nFrameID);
                    }
                    else
                    {
                        listSecond.Add(nFrameID);
                    }
                }
                // On a duplicate style ID, the first entry's list is kept and the later one is
                // discarded.
                if (m_dicUnlockFrame.ContainsKey(nWallStyleID))
                {
                    UnityEngine.Debug.LogError("PhotoWallData->DoDecode->m_dicUnlockFrame->key is already exist; key = " + nWallStyleID);
                }
                else
                {
                    m_dicUnlockFrame.Add(nWallStyleID, listSecond);
                }
			}

            //当前已解锁同屏照片数量
            m_curLimit = DataIn.GetInt();
        }

        /// <summary>
        /// Linear search returning the first config whose style ID matches, or null when none
        /// matches or the list has not been decoded.
        /// </summary>
        public PhotoWallConfig GetPhotoWallConfigByID(int id)
        {
            PhotoWallConfig config = null;
            if (m_listWallConfig != null)
            {
                for (int i = 0; i < m_listWallConfig.Count; i++)
                {
                    if (m_listWallConfig[i].m_nStyleID == id)
                    {
                        config = m_listWallConfig[i];
                        break;
                    }
                }
            }
            return config;
        }
    }

    public class PhotoWallConfig : System.IEquatable<PhotoWallConfig>
    {
        public int m_nStyleID;
        public int m_nNeedIntimacy;
        public RewardItemElem m_needMedal;
        public int m_nMaxPhotoCount;
        public Dictionary<int, RewardItemElem> m_dicFrameUnlockCost;
        
        /// <summary>
        /// Reads the style ID, needed intimacy, the medal item and the max photo count, then a
        /// 16-bit count of frame ID and unlock-cost pairs.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nStyleID = DataIn.GetInt();
            m_nNeedIntimacy = DataIn.GetInt();
            m_needMedal = new RewardItemElem();
            m_needMedal.doDecode(DataIn);
            m_nMaxPhotoCount = DataIn.GetInt();
            
            m_dicFrameUnlockCost = new Dictionary<int, RewardItemElem>();
            ushort nCount = DataIn.GetUShort();
            int id = 0;
            RewardItemElem rItem = null;
            for (int i = 0; i < nCount; i++)
            {
                id = DataIn.GetInt();
                rItem = new RewardItemElem();
                // The cost item is decoded before the duplicate check, so the stream position
                // stays correct even when the pair is dropped.
                rItem.doDecode(DataIn);
                if (false == m_dicFrameUnlockCost.ContainsKey(id))
                {
                    m_dicFrameUnlockCost.Add(id, rItem);
                }
                else
                {
                    UnityEngine.Debug.LogError("PhotoWallInfo:DoDecode: key is already exist; key = " + id);
                }
            }
        }

        /// <summary>
        /// Two configs are equal when their style IDs match, whatever their costs; List methods
        /// such as Contains on PhotoWallConfig use this comparison.
        /// </summary>
        public bool Equals(PhotoWallConfig other)
        {
            return other != null
                && other.m_nStyleID == this.m_nStyleID;
        }
    }
}
