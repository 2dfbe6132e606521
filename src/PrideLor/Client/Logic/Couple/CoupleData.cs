using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// 情侣数据: the main player's couple, the pair id and the couple's photo wall.
    /// </summary>
    public class CoupleData
    {
        public static CoupleInfo m_MyCoupleInfo = new CoupleInfo();
        public static bool m_HasCouple = false;
        public static uint m_pairId = 0;
        private static MsgPhotoWallInfo m_PhotoWallInfo = new MsgPhotoWallInfo();

        public static string CoupleName
        {
            get { return m_MyCoupleInfo.m_CoupleName; }
        }

        public static uint CoupleRoleId
        {
            get { return m_MyCoupleInfo.m_CoupleRoleId; }
        }

        public static uint SmallRoleId
        {
            get { return m_MyCoupleInfo.m_nSmallRoleId; }
        }

        public static MsgPhotoWallInfo GetPhotoWallInfo()
        {
            return m_PhotoWallInfo;
        }

        public static PhotoWallConfig GetPhotoWallConfigByID(int styleID)
        {
            return m_PhotoWallInfo.GetPhotoWallConfigByID(styleID);
        }

        /// <summary>
        /// The unlocked frames of a photo wall style; null when none is unlocked.
        /// </summary>
        public static List<int> GetUnlockFrame(int styleID)
        {
            List<int> frames = null;
            if (m_PhotoWallInfo.m_dicUnlockFrame != null)
            {
                m_PhotoWallInfo.m_dicUnlockFrame.TryGetValue(styleID, out frames);
            }
            return frames;
        }

        /// <summary>
        /// The couple's sex, the other one than the main player's (a boy when there is no main
        /// player).
        /// </summary>
        public static PrideLor.Client.Common.Sex_Type GetCoupleSex()
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            bool mainIsBoy = mainPlayer != null && mainPlayer.RoleAttr != null && mainPlayer.RoleAttr.IsBoy;
            return mainIsBoy ? PrideLor.Client.Common.Sex_Type.Female : PrideLor.Client.Common.Sex_Type.Male;
        }

        public static void BeCouple(CoupleInfo info, uint pairId)
        {
            m_MyCoupleInfo = info;
            m_pairId = pairId;
            m_HasCouple = true;
        }

        public static void BeSeparate()
        {
            m_MyCoupleInfo = new CoupleInfo();
            m_pairId = 0;
            m_HasCouple = false;
        }

        public static void BeMarried(uint weddingDate)
        {
            m_MyCoupleInfo.m_HasMarried = true;
            m_MyCoupleInfo.m_WeddingDate = weddingDate;
        }

        public static void UpdateIntimacy(uint intimacy)
        {
            m_MyCoupleInfo.m_Intimacy = intimacy;
        }

        public static void UpdateCoupleTitle(byte title, uint intimacy)
        {
            m_MyCoupleInfo.m_CoupleTitle = title;
            m_MyCoupleInfo.m_Intimacy = intimacy;
        }

        public static void UpdateCoupleName(string name)
        {
            m_MyCoupleInfo.m_CoupleName = name;
        }

        /// <summary>
        /// The couple block of the create-role message: the pair id, then the couple when the id
        /// is not 0, then the bless card styles and the photo wall's configs and state, paired or
        /// not.
        /// </summary>
        public static void SerializeCoupleData(NetReadBuffer buf)
        {
            if (buf == null)
            {
                return;
            }
            uint pairId = buf.GetUInt();
            if (pairId != 0)
            {
                CoupleInfo info = new CoupleInfo();
                info.DoDecode(buf);
                BeCouple(info, pairId);
            }
            else
            {
                BeSeparate();
            }
            WeddingBlessCard.BlessCardData.SerializeCardStyleData(buf);
            m_PhotoWallInfo.DoDecode(buf);
        }

        /// <summary>
        /// The text sent with a refused couple request, by the reason's number.
        /// </summary>
        public static string GetRefuseReason(int reason)
        {
            return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_RefuseReason_" + reason);
        }

        public static void ClearCoupleCache()
        {
            BeSeparate();
            // Clear keeps the wall styles' config, which does not change with the player.
            m_PhotoWallInfo.Clear();
        }
    }
}
