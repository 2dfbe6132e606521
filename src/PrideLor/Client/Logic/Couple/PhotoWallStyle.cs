using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// One photo wall style built from the server's wall config; the medal the config asks for is
    /// the item that unlocks it. The screen sets the lock, selection and unlock flags.
    /// </summary>
    public class PhotoWallStyle : IPhotoWallStyle
    {
        public bool LockState { get; set; }
        public bool Selected { get; set; }
        public bool Trying { get; set; }
        public int ID { get; set; }
        public int IntimacyIndex { get; set; }
        public int MaxNum { get; set; }
        public bool EnoughIntimacyIndex { get; set; }
        public bool EnoughMedal { get; set; }
        public RewardItemElem UnlockNeedItem { get; set; }

        public PhotoWallStyle(PhotoWallConfig config)
        {
            ID = config.m_nStyleID;
            IntimacyIndex = config.m_nNeedIntimacy;
            MaxNum = config.m_nMaxPhotoCount;
            UnlockNeedItem = config.m_needMedal;
        }
    }
}
