/*
 * Decodes the main-plot zone list: a ushort-counted list of LanternPictureInfo entries, then a
 * ushort-counted list of LanternInstanceZoneBriefInfo entries.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The main zones with their pictures.
    /// </summary>
    public class GameMsg_S2C_RequestMainStageListRes : GameMsgBase
    {
        public List<LanternPictureInfo> m_MainPicNameList = new List<LanternPictureInfo>();
        public List<LanternInstanceZoneBriefInfo> m_MainStageList = new List<LanternInstanceZoneBriefInfo>();

        public GameMsg_S2C_RequestMainStageListRes()
            : base(GameMsgType.MSG_S2C_RequestMainStageListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both lists are cleared before they are filled, so decoding again replaces their
            // contents instead of appending to them.
            m_MainPicNameList.Clear();
            // The count is read once, as the loop starts; a count of 0 leaves the list empty and
            // moves straight on to the zone count.
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                LanternPictureInfo item = new LanternPictureInfo();
                item.DoDecode(DataIn);
                m_MainPicNameList.Add(item);
            }
            m_MainStageList.Clear();
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                // Each zone entry decodes itself, so the number of bytes it reads decides where
                // the next entry starts.
                LanternInstanceZoneBriefInfo item = new LanternInstanceZoneBriefInfo();
                item.DoDecode(DataIn);
                m_MainStageList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMainStageListRes();
        }
    }
}
