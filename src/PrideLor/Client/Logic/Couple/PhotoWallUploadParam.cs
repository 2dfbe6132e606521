using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// What the photo wall opens the frame's photo window (PhotoWallUI_photoEdit) with: whose wall
    /// it is, the frame, the couple.
    /// </summary>
    public class PhotoWallUploadParam
    {
        public EPhotoWallMode m_mode;
        public IPhotoFrameInfo m_frame;
        public uint m_pairID;

        public PhotoWallUploadParam(EPhotoWallMode mode, IPhotoFrameInfo frame, uint pairID)
        {
            m_mode = mode;
            m_frame = frame;
            m_pairID = pairID;
        }
    }
}
