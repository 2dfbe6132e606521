using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Buff;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the buff table into StaticData.BuffDataMgr: "tab" rows (id, name, icon), in the order
    /// the personal board's buff slots (BuffPos) are, "buff" rows (buff type, detail text) and
    /// "source" rows (source type, icon, scale); an icon as BuffIcon reads it.
    /// </summary>
    public class BuffInfoLoader : TxtRowLoader
    {
        protected override void Clear()
        {
            StaticData.BuffDataMgr.GetBuffTabList().Clear();
        }

        protected override void LoadRow(string[] cols)
        {
            CBuffDataMgr mgr = StaticData.BuffDataMgr;
            if (cols[0] == "tab" && cols.Length >= 4)
            {
                CBuffTab tab = new CBuffTab();
                tab.BuffTabID = byte.Parse(cols[1]);
                tab.TabName = cols[2];
                tab.IconInfo = new BuffIcon(cols[3]);
                mgr.GetBuffTabList().Add(tab);
            }
            else if (cols[0] == "buff" && cols.Length >= 3)
            {
                CBuffInfo info = new CBuffInfo();
                info.BuffType = ushort.Parse(cols[1]);
                info.Infomation = cols[2];
                mgr.AddBuffInfo(info);
            }
            else if (cols[0] == "source" && cols.Length >= 4)
            {
                CBuffSrcInfo src = new CBuffSrcInfo();
                src.BuffSrcType = byte.Parse(cols[1]);
                src.IconInfo = new BuffIcon(cols[2]);
                src.Scale = float.Parse(cols[3], System.Globalization.CultureInfo.InvariantCulture);
                mgr.AddBuffSrcInfo(src);
            }
        }
    }
}
