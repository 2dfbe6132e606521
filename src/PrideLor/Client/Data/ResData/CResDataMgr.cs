/*
 * Loads effect records and animation-playback records from one stream and looks them up by ID.
 * Load creates new dictionaries and passes them to the base class's _Load, effect records first
 * and animation records second. The getters then read those dictionaries and return defaults for
 * unknown IDs. CResEffectInfo reads one effect record: its ID, bundle resource name and size.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.ResData
{
    /// <summary>
    /// 资源管理器
    /// </summary>
    public class CResDataMgr : StaticDataMgrBase, IXQFileLoadable
    {
        /// <summary>
        /// 特效块字典
        /// </summary>
        private Dictionary<uint, CResEffectInfo> m_ResEffectInfoDic;

        private Dictionary<uint, PrideLor.Client.Data.Child.PlayAnimationInfo> m_AnimationPlayInfoDic;
        /// <summary>
        /// 加载资源
        /// </summary>
        public bool Load(XQFileStream file)
        {
            // A null or closed stream returns false and keeps the previous dictionaries.
            if (file == null || !file.IsOpen())
                return false;

            // New dictionaries replace any earlier ones, so a second Load drops the old entries.
            m_ResEffectInfoDic = new Dictionary<uint, CResEffectInfo>();
            m_AnimationPlayInfoDic = new Dictionary<uint, Child.PlayAnimationInfo>();

            // These two calls follow the order of the blocks in the stream; swapping them would
            // read each block with the wrong record type.
            _Load<CResEffectInfo>(file, m_ResEffectInfoDic);
            _Load<Child.PlayAnimationInfo>(file, m_AnimationPlayInfoDic);
            return true;
        }

        public Vector2 GetEffectSize(uint id)
        {
            CResEffectInfo info = GetEffectInfo(id);
            // An unknown ID gives Vector2.one, that is (1, 1), rather than a zero size.
            return info != null ? info.Size : Vector2.one;
        }

        public string GetEffectName(uint id)
        {
            CResEffectInfo info = GetEffectInfo(id);
            // Returns null when the ID is unknown or nothing has been loaded.
            return info != null ? info.ResName : null;
        }

        private CResEffectInfo GetEffectInfo(uint id)
        {
            return m_ResEffectInfoDic != null && m_ResEffectInfoDic.ContainsKey(id) ? m_ResEffectInfoDic[id] : null;
        }

        public Child.PlayAnimationInfo GetAniInfoByID(uint id)
        {
            return m_AnimationPlayInfoDic != null && m_AnimationPlayInfoDic.ContainsKey(id) ? m_AnimationPlayInfoDic[id] : null;
        }
    }

    /// <summary>
    /// 特效块信息
    /// </summary>
    public class CResEffectInfo : IStaticDataBase, IXQFileLoadable
    {
        /// <summary>
        /// 特效块ID
        /// </summary>
        public uint ID { get; private set; }

        /// <summary>
        /// Bundle资源名
        /// </summary>
        public string ResName { get; private set; }

        /// <summary>
        /// 上传图片大小
        /// </summary>
        public Vector2 Size { get; private set; }

        /// <summary>
        /// 加载
        /// </summary>
        public bool Load(XQFileStream file)
        {
            // The record layout is a uint ID, a string resource name and a Vector2 size.
            if (file == null || !file.IsOpen())
                return false;

            ID = file.ReadUInt();
            ResName = file.ReadString();
            Size = file.ReadVector2();

            return true;
        }

    }
}
