using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// The handbook's clothes for one sex, counted by cloth type; the type filter shows a button
    /// only for a type that has any.
    /// </summary>
    public class AllTypeHandbookData
    {
        private bool m_IsBoy;

        public AllTypeHandbookData(bool isBoy)
        {
            m_IsBoy = isBoy;
        }

        public int GetHandbookCountByType(HandbookClothTypeFilter clothType)
        {
            return StaticData.HandbookInfoMgr.GetAllHandbookInfo().FindAll(info =>
            {
                CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(info.mItemType);
                return HandbookSeed.IsForSex(itemInfo, m_IsBoy) && HandbookSeed.IsOfClothType(itemInfo, clothType);
            }).Count;
        }
    }
}
