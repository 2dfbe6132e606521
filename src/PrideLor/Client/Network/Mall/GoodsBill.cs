using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The goods chosen for one purchase or renewal, keyed by goods id in the order they were
    /// added.
    /// </summary>
    public class GoodsBill
    {
        public XQHashtable m_aSelGoodMap = new XQHashtable();

        /// <summary>
        /// A good already on the bill is replaced by the one added.
        /// </summary>
        public void Add(MallGood aGood)
        {
            if (m_aSelGoodMap.Contains(aGood.m_nType))
            {
                m_aSelGoodMap.Remove(aGood.m_nType);
            }
            m_aSelGoodMap.Add(aGood.m_nType, aGood);
        }
    }
}
