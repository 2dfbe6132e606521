using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Pose;

namespace PrideLor.Client.Logic.Pose
{
    /// <summary>
    /// 姿势数据: the poses the main player has unlocked, and those unlocked since they were last
    /// used (shown as new).
    /// </summary>
    public class PoseData
    {
        private static List<byte> m_UnlockedPoses = new List<byte>();
        private static List<byte> m_NewPoses = new List<byte>();

        /// <summary>
        /// The server's full list of unlocked poses; a pose not in the previous list counts as new.
        /// </summary>
        public static void UpdateUnlockedPoses(byte[] unlockedPoses)
        {
            List<byte> unlocked = new List<byte>(unlockedPoses);
            for (int i = 0; i < unlocked.Count; i++)
            {
                if (!m_UnlockedPoses.Contains(unlocked[i]) && !m_NewPoses.Contains(unlocked[i]))
                {
                    m_NewPoses.Add(unlocked[i]);
                }
            }
            m_UnlockedPoses = unlocked;
        }

        /// <summary>
        /// The unlocked poses at the head of the create-role message's "playerInfo" block, read
        /// as the unlock message sends them (a ushort count of pose ids); none counts as new.
        /// </summary>
        public static void SerializePoseData(NetReadBuffer dataIn)
        {
            ClearData();
            if (dataIn == null)
            {
                return;
            }
            ushort count = dataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_UnlockedPoses.Add(dataIn.GetByte());
            }
        }

        /// <summary>
        /// A pose without an unlock condition is always open.
        /// </summary>
        public static bool IsUnlockPos(PoseInfo info)
        {
            return info.UnlockType == PoseUnlockType.None || m_UnlockedPoses.Contains(info.PoseId);
        }

        public static bool IsNew(byte poseID)
        {
            return m_NewPoses.Contains(poseID);
        }

        public static void RemoveFromNewList(byte poseID)
        {
            m_NewPoses.Remove(poseID);
        }

        public static List<PoseInfo> GetMainPlayerPoseList()
        {
            return StaticData.PoseMgr.GetPoseList(CommonLogic.GetMainPlayerSexType());
        }

        public static void SendUnlockPose(byte poseID)
        {
            GameMsg_C2S_UnlockPose msg = new GameMsg_C2S_UnlockPose();
            msg.m_PoseId = poseID;
            NetworkMgr.SendMsg(msg);
        }

        public static void ClearData()
        {
            m_UnlockedPoses = new List<byte>();
            m_NewPoses = new List<byte>();
        }
    }
}
