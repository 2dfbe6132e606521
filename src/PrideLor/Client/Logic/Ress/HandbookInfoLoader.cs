using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the handbook table into StaticData.HandbookInfoMgr: "item" rows (the cloth's item
    /// type, where it is got, then the clothes recommended with it for a boy and for a girl, each a
    /// comma-separated list of item types, empty for none, then the cloth's attribute and its value,
    /// 0 for none), and "attr" rows (the attribute group of the search's filter, an attribute of
    /// it, its sprite), in the group's order.
    /// </summary>
    public class HandbookInfoLoader : TxtRowLoader
    {
        protected override void LoadRow(string[] cols)
        {
            if (cols[0] == "item" && cols.Length >= 7)
            {
                CHandbookInfo info = new CHandbookInfo();
                info.mItemType = uint.Parse(cols[1]);
                info.mStrGetWay = cols[2];
                info.mMaleRecommendedGroups = ParseList(cols[3], uint.Parse);
                info.mFemaleRecommendedGroups = ParseList(cols[4], uint.Parse);
                byte attrID = byte.Parse(cols[5]);
                info.mClothAttr = attrID != 0 ? new ClothAttributeInfo(attrID, uint.Parse(cols[6])) : null;
                StaticData.HandbookInfoMgr.AddHandbookInfo(info);
            }
            else if (cols[0] == "attr" && cols.Length >= 4)
            {
                StaticData.HandbookInfoMgr.AddGroupAttr(byte.Parse(cols[1]), byte.Parse(cols[2]), cols[3]);
            }
        }
    }
}
