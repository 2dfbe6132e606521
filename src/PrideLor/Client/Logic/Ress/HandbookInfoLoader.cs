using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the handbook table into StaticData.HandbookInfoMgr: "item" rows (the cloth's item
    /// type, where it is got, then the clothes recommended with it for a boy and for a girl, each a
    /// comma-separated list of item types, empty for none).
    /// </summary>
    public class HandbookInfoLoader : TxtRowLoader
    {
        protected override void LoadRow(string[] cols)
        {
            if (cols[0] == "item" && cols.Length >= 5)
            {
                CHandbookInfo info = new CHandbookInfo();
                info.mItemType = uint.Parse(cols[1]);
                info.mStrGetWay = cols[2];
                info.mMaleRecommendedGroups = ParseList(cols[3], uint.Parse);
                info.mFemaleRecommendedGroups = ParseList(cols[4], uint.Parse);
                StaticData.HandbookInfoMgr.AddHandbookInfo(info);
            }
        }
    }
}
