using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Equalize (hourglass) results waiting for their window: MainLogic pushes each result's list as
    /// it arrives, the window takes the oldest when it shows; null when none waits. Results that come
    /// while the reward window shows wait for it to hide.
    /// </summary>
    public class RewardData
    {
        private static Queue<List<EqualizeInfo>> s_EqualizeInfos = new Queue<List<EqualizeInfo>>();

        public static void PushEqualizeInfo(List<EqualizeInfo> infos)
        {
            s_EqualizeInfos.Enqueue(infos);
        }

        public static bool HasEqualizeInfo
        {
            get { return s_EqualizeInfos.Count > 0; }
        }

        public static List<EqualizeInfo> PopEqualizeInfo()
        {
            return s_EqualizeInfos.Count > 0 ? s_EqualizeInfos.Dequeue() : null;
        }
    }
}
