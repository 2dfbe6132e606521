/*
 * A list cell for one mall good in a child shop grid. InitItem takes the good and RefreshItem
 * passes it to the serialized MallGoodsItem view. Clicks on the goods, desire and buy buttons go
 * to the ChildShopCtrl given through SetOverlappedItemCtrl. If that controller was never set, or
 * the object given was not a ChildShopCtrl, these click handlers do nothing.
 */
using UnityEngine;
using PrideLor.Client.Network.Mall;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class ChildShopItem : OverlappedItemBase
{
    [SerializeField]
    private MallGoodsItem m_ChildShopItem;

    private ChildShopCtrl m_ChildSgopCtrl;
    private MallGood m_MallGoodInfo;

    // --------------------- 属性 ----------------------
    public MallGood MallGoodInfo
    {
        get {
            return m_MallGoodInfo; }
    }

    // ------------------ item相关操作 -----------------
    public override void DestroyItem()
    {
    }

    public override void OnHideItem()
    {
        
    }
    public override void InitItem(object data)
    {
        // Data that is not a MallGood leaves the field null, and RefreshItem still passes that
        // null on to InitGoodItem.
        m_MallGoodInfo = data as MallGood;
        RefreshItem();
    }
    public override void RefreshItem()
    {
        if (m_ChildShopItem != null)
        {
            bool bNeedAni = false;
            // Only cells whose CurIndex is a multiple of 3 ask for the animation: indices 0, 3 and
            // 6 do, while 1 and 2 do not.
            if (CurIndex % 3 == 0)
            {
                bNeedAni = true;
            }
            m_ChildShopItem.InitGoodItem(m_MallGoodInfo, bNeedAni);
        } 
    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_ChildSgopCtrl = ctrl as ChildShopCtrl;
    }

    //----------------------- 点击响应 --------------------
    private void OnClickGoods()
    {
        if (m_ChildSgopCtrl != null)
        {
            m_ChildSgopCtrl.ClickItemRes(this);
        }
    }
    private void OnClickDesire()
    {
        if (m_ChildSgopCtrl != null)
        {
            m_ChildSgopCtrl.DesireMallGoods(this);
        }
    }
    private void OnClickDesireGrey()
    {
        if (m_ChildSgopCtrl != null)
        {
            // The greyed desire button only shows the Goods_Cannot_Desire tip. The controller is
            // checked for null here but is not called.
            ShowDesireTips();
        }
    }
    private void ShowDesireTips()
    {
        string content = SystemTips.GetTipsContent("Goods_Cannot_Desire");
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }
    private void OnClickBuy()
    {
        if (m_ChildSgopCtrl != null)
        {
            m_ChildSgopCtrl.BuyMallGoods(this);
        }
    }
    public void ClearItemData()
    {
        m_MallGoodInfo = null;
    }
}
