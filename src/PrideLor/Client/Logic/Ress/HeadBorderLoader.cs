using PrideLor.Client.Data;
using PrideLor.Client.Data.HeadBorder;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the head border table into StaticData.HeadBorderMgr: "tab" rows (id, the name on its
    /// button), in the screen's order, and "border" rows (id, tab, name, the preview's icon, the
    /// texture a photo wearing it shows, how it is got, stars, the seconds it is valid once got, -1
    /// for ever).
    /// </summary>
    public class HeadBorderLoader : TxtRowLoader
    {
        protected override void Clear()
        {
            StaticData.HeadBorderMgr.GetTabInfoList().Clear();
        }

        protected override void LoadRow(string[] cols)
        {
            if (cols[0] == "tab" && cols.Length >= 3)
            {
                StaticData.HeadBorderMgr.GetTabInfoList().Add(new CHeadBorderTabInfo { TabID = ushort.Parse(cols[1]), TabName = cols[2] });
            }
            else if (cols[0] == "border" && cols.Length >= 9)
            {
                CHeadBorderInfo info = new CHeadBorderInfo();
                info.PhotoBoxID = ushort.Parse(cols[1]);
                info.TabID = ushort.Parse(cols[2]);
                info.PhotoBoxName = cols[3];
                info.PhotoBoxIcon = cols[4];
                info.WayOfGain = cols[6];
                info.Rare = int.Parse(cols[7]);
                info.ValidTime = int.Parse(cols[8]);
                StaticData.HeadBorderMgr.AddHeadBorder(info, cols[5]);
            }
        }
    }
}
