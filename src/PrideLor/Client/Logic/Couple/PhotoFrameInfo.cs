using PrideLor.Client.Common;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// One frame of a photo wall style, by its 1-based index on that style's wall; the screen sets
    /// its state.
    /// </summary>
    public class PhotoFrameInfo : IPhotoFrameInfo
    {
        public int ID { get; set; }
        public int StyleID { get; set; }
        public EPhotoFrameState State { get; set; }
        public bool MeetTheNeedsOfUnlock { get; set; }
        public RewardItemElem NeedItem { get; set; }

        public PhotoFrameInfo(int id, int styleID)
        {
            ID = id;
            StyleID = styleID;
        }
    }
}
