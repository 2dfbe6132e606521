/*
 * Keeps a static map from share UI flag to whether a first social share is allowed. The map is
 * filled from server messages, read by flag and emptied by DestroyData.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;

namespace PrideLor.Client.Logic.Share
{
    public class ShareData
    {
        public static string ExData { get; set; }
        public static Dictionary<ShareUIFlag, bool> m_MapShareState = new Dictionary<ShareUIFlag, bool>();

        public static void UpdateShareState(Network.Share.GameMsg_S2C_CanSocialShareFirst msg)
        {
            // The message's integer UI flag is cast to the enum to key the map.
            var shareUIFlag = (ShareUIFlag)msg.m_nUIFlag;
            if (!m_MapShareState.ContainsKey(shareUIFlag))
            {
                m_MapShareState.Add(shareUIFlag, false);
            }

            // A new key is first added as false, but the value stored is always the one from the
            // message.
            m_MapShareState[shareUIFlag] = msg.m_bCanDoFirstShare;
        }

        public static bool GetShareState(ShareUIFlag uiFlag)
        {
            // Linear scan of the map. A flag the server never reported returns false, so it counts
            // as unable to do a first share.
            foreach (var pair in m_MapShareState)
            {
                if (pair.Key == uiFlag)
                {
                    return pair.Value;
                }
            }
            return false;
        }

        public static void DestroyData()
        {
            m_MapShareState.Clear();
        }
    }

}
