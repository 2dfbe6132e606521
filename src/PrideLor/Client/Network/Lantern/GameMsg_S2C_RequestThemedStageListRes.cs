/*
 * Decodes the themed-plot zone list, with the same layout as the main-plot list: counted pictures
 * first, then counted LanternInstanceZoneBriefInfo entries.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The themed zones with their pictures.
    /// </summary>
    public class GameMsg_S2C_RequestThemedStageListRes : GameMsgBase
    {
        public List<LanternPictureInfo> m_ThemedPicNameList = new List<LanternPictureInfo>();
        public List<LanternInstanceZoneBriefInfo> m_ThemedStageList = new List<LanternInstanceZoneBriefInfo>();

        public GameMsg_S2C_RequestThemedStageListRes()
            : base(GameMsgType.MSG_S2C_RequestThemedStageListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both lists are cleared before they are filled, so decoding again replaces their
            // contents instead of appending to them.
            m_ThemedPicNameList.Clear();
            // The count is read once, as the loop starts; a count of 0 leaves the list empty and
            // moves straight on to the zone count.
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                LanternPictureInfo item = new LanternPictureInfo();
                item.DoDecode(DataIn);
                m_ThemedPicNameList.Add(item);
            }
            m_ThemedStageList.Clear();
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                // Each zone entry decodes itself, so the number of bytes it reads decides where
                // the next entry starts.
                LanternInstanceZoneBriefInfo item = new LanternInstanceZoneBriefInfo();
                item.DoDecode(DataIn);
                m_ThemedStageList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestThemedStageListRes();
        }
    }
}
