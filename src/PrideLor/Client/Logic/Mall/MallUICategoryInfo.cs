/*
 * Describes the child props and child precious mall categories, giving each a display name read
 * from system tips and the single goods type it lists. Each GoodsTypes read builds a new array.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Mall
{
    class MallUICategoryInfoChildProps : IMallUICategoryInfo
    {
        public MallUICategoryInfoChildProps() { }

        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Props"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.ChildProps }; }
        }
    }

    class MallUICategoryInfoChildPrecious : IMallUICategoryInfo
    {
        public MallUICategoryInfoChildPrecious() { }

        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Precious"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.ChildPrecious }; }
        }
    }
}
