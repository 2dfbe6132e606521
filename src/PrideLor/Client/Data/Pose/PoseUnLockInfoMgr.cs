/*
 * Creates unlock-condition objects from a PoseUnlockType. A single instance, built on first use,
 * registers one factory per supported type. Each GetPostUnLockInfo call runs the matching factory,
 * so every caller gets a fresh object, and then stamps the requested type on it.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Pose
{
    public class PoseUnLockInfoMgr
    {
        private static PoseUnLockInfoMgr m_Instance = null;

        public static PoseUnLockInfoBase GetPostUnLockInfo(PoseUnlockType type)
        {
            PoseUnLockInfoMgr mgr = Instance;
            if (mgr == null)
            {
                Debug.LogError("PoseUnLockInfoMgr.GetPostUnLockInfo ");

                return null;
            }

            return mgr.GetPostUnLockInstance(type);
        }

        public PoseUnLockInfoMgr()
        { }

        /// <summary>
        /// The first access creates the instance and registers its factories, so the dictionary is
        /// filled before any lookup.
        /// </summary>
        private static PoseUnLockInfoMgr Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new PoseUnLockInfoMgr();

                    m_Instance.RegistPoseUnLockValue();
                }
                return m_Instance;
            }
        }

        private Dictionary<PoseUnlockType, CallbackReturn<PoseUnLockInfoBase>> m_InstanceDic;

        /// <summary>
        /// Returns null when the type has no registered factory. UnlockType is set here because the
        /// factories only construct the object.
        /// </summary>
        private PoseUnLockInfoBase GetPostUnLockInstance(PoseUnlockType type)
        {
            if (m_InstanceDic != null && m_InstanceDic.ContainsKey(type))
            {
                CallbackReturn<PoseUnLockInfoBase> instanceCB = m_InstanceDic[type];
                if (instanceCB != null)
                {
                    PoseUnLockInfoBase info = instanceCB();

                    info.UnlockType = type;

                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Registers None, StarShowLevel and Item; a type byte outside these three produces no
        /// unlock object.
        /// </summary>
        private void RegistPoseUnLockValue()
        {
            m_InstanceDic = new Dictionary<PoseUnlockType, CallbackReturn<PoseUnLockInfoBase>>();

            AddProductLine(PoseUnlockType.None, PoseUnLockNone.CreateInstance);
            AddProductLine(PoseUnlockType.StarShowLevel, PoseUnLockByModelLevel.CreateInstance);
            AddProductLine(PoseUnlockType.Item, PoseUnlockByItem.CreateInstance);
        }

        /// <summary>
        /// A type that is already registered keeps its first factory, and later registrations for
        /// it are ignored.
        /// </summary>
        private void AddProductLine(PoseUnlockType type, CallbackReturn<PoseUnLockInfoBase> instanceCB)
        {
            if (m_InstanceDic != null)
            {
                if (!m_InstanceDic.ContainsKey(type))
                {
                    m_InstanceDic.Add(type, instanceCB);
                }
            }
        }
    }
}
