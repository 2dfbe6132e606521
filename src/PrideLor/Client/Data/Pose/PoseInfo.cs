/*
 * Describes one pose for one sex and reads the paired boy and girl poses from a record. PoseInfo
 * holds the ID, icon, animation name and unlock info, and it reads Count and UnlockType through
 * the unlock info. PoseInfoParam.Load reads one record and gets from PoseUnLockInfoMgr an unlock
 * object that matches the stored type byte. That object reads its own data, and then a PoseInfo is
 * built for each sex whose icon and animation name are both set. PoseInfoMgr reuses one
 * PoseInfoParam for all records and reads BoyPoseInfo and GirlPoseInfo after each Load.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Pose
{
    /// <summary>
    /// 单个姿势信息
    /// </summary>
    public class PoseInfo
    {
        private byte m_nPoseID;
        private string m_StrIcon;
        private string m_StrAniName;
        private PoseUnLockInfoBase m_UnlockInfo;

        public PoseInfo(byte poseID, string strIcon, string strAniName, PoseUnLockInfoBase unlockInfo)
        {
            m_nPoseID = poseID;
            m_StrIcon = strIcon;
            m_StrAniName = strAniName;
            m_UnlockInfo = unlockInfo;
        }

        /// <summary>
        /// 姿势ID
        /// </summary>
        public byte PoseId
        {
            get
            {
                return m_nPoseID;
            }
        }

        /// <summary>
        /// 姿势ICON
        /// </summary>
        public string StrIcon
        {
            get
            {
                return m_StrIcon;
            }
        }

        /// <summary>
        /// 动画名字
        /// </summary>
        public string StrAniName
        {
            get
            {
                return m_StrAniName;
            }
        }

        /// <summary>
        /// 解锁信息
        /// </summary>
        public PoseUnLockInfoBase UnlockInfo
        {
            get
            {
                return m_UnlockInfo;
            }
        }

        /// <summary>
        /// 解锁需求数量(用于提示文字和访问者ui显示解锁情况)
        /// </summary>
        public uint Count
        {
            get
            {
                // Without unlock info the count is 0. Otherwise it is the TotalCount reported by
                // the concrete unlock type, such as the stored level or the summed item count.
                if (m_UnlockInfo != null)
                {
                    return m_UnlockInfo.TotalCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// 解锁类型
        /// </summary>
        public PoseUnlockType UnlockType
        {
            get
            {
                // Falls back to PoseUnlockType.None when no unlock info was given.
                if (m_UnlockInfo != null)
                {
                    return m_UnlockInfo.UnlockType;
                }
                return PoseUnlockType.None;
            }
        }
    }

    /// <summary>
    /// 用来加载姿势参数用的
    /// </summary>
    public class PoseInfoParam : IXQFileLoadable
    {
        /// <summary>
        /// Either field is null when that sex has no pose in the record read last.
        /// </summary>
        private PoseInfo m_BoyPoseInfo;
        private PoseInfo m_GirlPoseInfo;

        /// <summary>
        /// Reads, in order: the pose ID byte, boy icon, girl icon, boy animation, girl animation,
        /// unlock type byte, and then the unlock payload. On a null or closed stream it returns
        /// false and leaves the previous BoyPoseInfo and GirlPoseInfo in place.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                //姿势Id
                byte nPoseID = file.ReadByte();

                //男生动作
                string strBoyIconName = file.ReadString();
                string strGirlIconName = file.ReadString();
                string StrBoyAniName = file.ReadString();
                string StrGirlAniName = file.ReadString();

                // The type byte chooses which unlock class is created, and that class's Load
                // decides how many further bytes belong to this record.
                PoseUnLockInfoBase unlockInfo = PoseUnLockInfoMgr.GetPostUnLockInfo((PoseUnlockType)file.ReadByte());
                unlockInfo.Load(file);

                // A side is built only when both its icon and animation name are non-empty.
                // Otherwise it is set to null, so a pose from the previous record is not carried
                // over. Both sides share the same unlock object.
                if (!string.IsNullOrEmpty(strBoyIconName) && !string.IsNullOrEmpty(StrBoyAniName))
                {
                    m_BoyPoseInfo = new PoseInfo(nPoseID, strBoyIconName, StrBoyAniName, unlockInfo);
                }
                else
                {
                    m_BoyPoseInfo = null;
                }

                if (!string.IsNullOrEmpty(strGirlIconName) && !string.IsNullOrEmpty(StrGirlAniName))
                {
                    m_GirlPoseInfo = new PoseInfo(nPoseID, strGirlIconName, StrGirlAniName, unlockInfo);
                }
                else
                {
                    m_GirlPoseInfo = null;
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// 男生姿势信息
        /// </summary>
        public PoseInfo BoyPoseInfo
        {
            get
            {
                return m_BoyPoseInfo;
            }
        }
        /// <summary>
        /// 女生姿势信息
        /// </summary>
        public PoseInfo GirlPoseInfo
        {
            get
            {
                return m_GirlPoseInfo;
            }
        }
    }
}
