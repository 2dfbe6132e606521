using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// What the photo wall window is opened with from a bless card: the couple's card, and for
    /// another couple's wall the server's reply that carries it.
    /// </summary>
    public class PhotoWallWndParam
    {
        public WeddingBlessCardInfo m_weddingInfo;
        public GameMSG_S2C_ViewPhotoWallResult m_othersPhotoWallData;

        public PhotoWallWndParam(WeddingBlessCardInfo weddingInfo)
        {
            m_weddingInfo = weddingInfo;
        }

        public PhotoWallWndParam(WeddingBlessCardInfo weddingInfo, GameMSG_S2C_ViewPhotoWallResult othersPhotoWallData)
        {
            m_weddingInfo = weddingInfo;
            m_othersPhotoWallData = othersPhotoWallData;
        }
    }
}
