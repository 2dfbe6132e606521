/*
 * Builds the pose catalogue for each sex and answers queries about it. Load reads a count, lets
 * one shared PoseInfoParam read each record, and passes the boy and girl poses to AddPoseInfo.
 * AddPoseInfo fills two structures: a list per sex in load order for display, and a dictionary
 * keyed by sex and pose ID for lookup. Both are created on the first non-null pose and are not
 * cleared between loads. GetPoseList, GetPoseAniNameList and GetPoseByID read them afterwards.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Pose
{
    /// <summary>
    /// 姿势管理器
    /// </summary>
    public class PoseInfoMgr: StaticDataMgrBase
    {
        /// <summary>
        /// The key is a struct, so two keys with the same sex and pose ID are equal under the
        /// default field-by-field equality.
        /// </summary>
        private struct PoseInfoSearchKey
        {
            public Sex_Type m_SexType;
            public byte m_PoseId;
        }

        /// <summary>
        /// 存储所有姿势用于界面显示
        /// </summary>
        private Dictionary<Sex_Type, List<PoseInfo>> m_PoseInfoListDic;
        /// <summary>
        /// 快速查找
        /// </summary>
        private Dictionary<PoseInfoSearchKey, PoseInfo> m_PoseInfoDic;

        /// <summary>
        /// 加载动作信息
        /// </summary>
        /// <param name="file">文件流对象</param>
        public bool Load(XQFileStream file)
        {
            // Returns false on a null or closed stream. Otherwise it reads a ushort count, adds
            // every record and closes the stream. If no non-null pose was added, both structures
            // stay null.
            if (file != null && file.IsOpen())
            {
                ushort uNum = file.ReadUShort();

                PoseInfoParam poseInfoParam = new PoseInfoParam();
                PoseInfo pPoseInfo = null;
                for (ushort i = 0; i < uNum; ++i)
                {
                    //读取本条
                    poseInfoParam.Load(file);

                    //加入男生动作
                    pPoseInfo = poseInfoParam.BoyPoseInfo;
                    AddPoseInfo(pPoseInfo, Sex_Type.Male);

                    //加入女生动作
                    pPoseInfo = poseInfoParam.GirlPoseInfo;
                    AddPoseInfo(pPoseInfo, Sex_Type.Female);
                }

                file.Close();

                return true;
            }
            return false;
        }

        /// <summary>
        /// A null info, meaning that sex has no pose in the record, is ignored. In the lookup
        /// dictionary, the first pose stored under a given sex and ID wins. The list check uses
        /// Contains, which compares PoseInfo by reference, so a second record with the same ID
        /// still lands in the list. For example, two male records with ID 3 give a male list of two
        /// entries, while GetPoseByID(3, Male) returns the first.
        /// </summary>
        private void AddPoseInfo(PoseInfo info, Sex_Type sex_Type)
        {
            if (info != null)
            {
                List<PoseInfo> poseInfoList = null;
                if (m_PoseInfoDic == null)
                {
                    m_PoseInfoDic = new Dictionary<PoseInfoSearchKey, PoseInfo>();
                }
                PoseInfoSearchKey searchKey;
                searchKey.m_SexType = sex_Type;
                searchKey.m_PoseId = info.PoseId;

                if (!m_PoseInfoDic.ContainsKey(searchKey))
                {
                    m_PoseInfoDic.Add(searchKey, info);
                }

                if (m_PoseInfoListDic == null)
                {
                    m_PoseInfoListDic = new Dictionary<Sex_Type, List<PoseInfo>>();
                }

                // If the list for this sex is missing or null, a new empty one replaces it before
                // the pose is appended.
                if (!m_PoseInfoListDic.ContainsKey(sex_Type))
                {
                    m_PoseInfoListDic.Add(sex_Type, new List<PoseInfo>());
                }
                else
                {
                    if (m_PoseInfoListDic[sex_Type] == null)
                    {
                        m_PoseInfoListDic[sex_Type] = new List<PoseInfo>();
                    }
                }

                poseInfoList = m_PoseInfoListDic[sex_Type];

                if (!poseInfoList.Contains(info))
                {
                    poseInfoList.Add(info);
                }

                if (m_PoseInfoDic == null)
                {
                    m_PoseInfoDic = new Dictionary<PoseInfoSearchKey, PoseInfo>();
                }
            }
        }

        /// <summary>
        /// 获取动作列表
        /// </summary>
        /// <returns>动作列表</returns>
        public List<PoseInfo> GetPoseList(Sex_Type sexType)
        {
            if (m_PoseInfoListDic != null && m_PoseInfoListDic.ContainsKey(sexType))
            {
                return m_PoseInfoListDic[sexType];
            }

            return null;
        }

        /// <summary>
        /// Always returns a new list, which is empty when nothing is loaded for that sex and
        /// otherwise holds the animation names in display order.
        /// </summary>
        public List<string> GetPoseAniNameList(Sex_Type sexType)
        {
            List<string> liName = new List<string>();
            if (m_PoseInfoListDic != null && m_PoseInfoListDic.ContainsKey(sexType))
            {
                List<PoseInfo> poseInfoList = m_PoseInfoListDic[sexType];
                if (poseInfoList != null)
                {
                    for (int i = 0; i < poseInfoList.Count; i++)
                    {
                        liName.Add(poseInfoList[i].StrAniName);
                    }
                }
            }

            return liName;
        }

        /// <summary>
        /// Returns null when nothing is loaded or no pose has that sex and ID.
        /// </summary>
        public PoseInfo GetPoseByID(byte id, Sex_Type sex)
        {
            if (m_PoseInfoDic != null)
            {
                PoseInfoSearchKey searchKey;
                searchKey.m_SexType = sex;
                searchKey.m_PoseId = id;
                if (m_PoseInfoDic.ContainsKey(searchKey))
                {
                    return m_PoseInfoDic[searchKey];
                }
            }
            return null;
        }
    }
}
