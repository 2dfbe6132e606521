using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// 照片墙. The photo wall screens take the photo wall replies themselves.
    /// </summary>
    public class PhotoWallLogic : BaseLogic
    {
        public PhotoWallLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static PhotoWallLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new PhotoWallLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }

        /// <summary>
        /// Called after a style change: the frames of the old style hold no photos any more. No
        /// request in the tree clears photos on the server, so only the kept list is emptied here.
        /// </summary>
        public static void ClearPhotosOnLoaclAndOnServer()
        {
            MsgPhotoWallInfo info = CoupleData.GetPhotoWallInfo();
            if (info != null && info.m_listFramesHasPhoto != null)
            {
                info.m_listFramesHasPhoto.Clear();
            }
        }
    }
}
