/*
 * Fills one promotion option in the selection grid: its title, condition text, challenge button
 * state and cost slots. It also hooks the option's parts into the beginner guide. InitItem and
 * RefreshItem both run FillData on the CPromoteWay held for the row, and the challenge button
 * hands that same object to the select control's StartChallenge. The guide hook reaches the guide
 * manager only through the control given in SetOverlappedItemCtrl, so without that call no guide
 * data attaches.
 */
using System;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;

using UnityEngine;

public class UILWStar_PromoionSelectItem : OverlappedItemBase
{
    [SerializeField]
    private UIImageButton mImageBtnChallenge = null;//切磋按钮

    [SerializeField]
    private UILabel mLTitleName = null;        //称号标题名

    [SerializeField]
    private UILabel mLContent = null;  //晋级条件内容

    [SerializeField]
    private GlobUI_GoodsItem[] mConsumItemArr = null; //消耗物品显示

    //如果存在消耗物品，先显示消耗物品，其余空余的位置，使用GlobUI_GoodsItem进行显示Money ,Mcoin 等资源

    [SerializeField]
    private UILabel mLblBtnContent = null;    //显示按钮的文本

    [SerializeField]
    private UILabel mLblConsum = null;   //消耗：的Lable

    [SerializeField]
    private LWStarGuideSectionGroup[] m_GuideSectionGroup = null;    //局段引导：标题，描述，道具消耗，按钮

    private CPromoteWay mPromoteWay = null;

    private UILWStar_PromotionSelectCtrl mPromotionSelectCtrl = null;

    public override void InitItem(object data)
    {
        if (data != null)
        {
            mPromoteWay = (CPromoteWay)data;

            FillData();
           
        }
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        mPromoteWay = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        mPromotionSelectCtrl = (UILWStar_PromotionSelectCtrl)ctrl;
    }


    void FillData()
    {
        if(mPromoteWay != null)
        {
            // A way whose charm level the player already has or exceeds is treated as done: its
            // button is disabled and labelled as challenged.
            if(mPromoteWay.CharmLevel <= LWStarData.CharmLevel)
            {
                UIUtils.SetButtonEnable(mImageBtnChallenge, false);
                UIUtils.LabelShow(mLblBtnContent, "LWStar_HasChallenged");
            }
            else
            {
                UIUtils.LabelShow(mLblBtnContent, "LWStar_Challenge");
                UIUtils.SetButtonEnable(mImageBtnChallenge, true);
            }
            // The title shown is looked up from the way's charm level through its title ID.
            UIUtils.LabelShow(mLTitleName, TitleDataMgr.GetTitleNameByTitleID(LWStarDataMgr.GetTitleIDByCharmLv(mPromoteWay.CharmLevel)));

            UIUtils.LabelShow(mLContent, mPromoteWay.PromotionContent);

            if(mConsumItemArr != null)
            {
                //这个变量代表的是  道具Grid 已经显示过的数量
                int showCount = 0;
                if(mPromoteWay.ConsumItemList != null)
                {
                    for(int i = 0 ; i < mPromoteWay.ConsumItemList.Count ; i++)
                    {
                        if(mPromoteWay.ConsumItemList[i] != null && i < mConsumItemArr.Length)
                        {
                            showCount++;
                            UIUtils.SetActive(mConsumItemArr[i] , true);
                            mConsumItemArr[i].InitGlobItem(mPromoteWay.ConsumItemList[i]);
                        }
                    }

                }
                // A currency cost takes the first slot after the items, but only if one is free.
                // With three slots, one item and a gold coin cost, slot 0 shows the item, slot 1
                // the gold, and slot 2 is hidden below.
                if(showCount != mConsumItemArr.Length)
                {
                    if(mPromoteWay.ConsumCurrencyType != 0)
                    {
                        UIUtils.SetActive(mConsumItemArr[showCount] , true);
                        if(mPromoteWay.ConsumCurrencyType == (int)Money_Type.GoldCoin)
                        {
                            mConsumItemArr[showCount].InitMoney(mPromoteWay.ConsumCurrencyValue);
                        }
                        else if(mPromoteWay.ConsumCurrencyType == (int)Money_Type.MB)
                        {
                            mConsumItemArr[showCount].InitMcoin(mPromoteWay.ConsumCurrencyValue);
                        }else if(mPromoteWay.ConsumCurrencyType == (int)Money_Type.MBbind)
                        {
                            mConsumItemArr[showCount].InitMbindcoin(mPromoteWay.ConsumCurrencyValue);
                        }
                        showCount++;
                    }
                }
                //将多余的GlobUI_GoodsItem进行隐藏
                for(int i = showCount ; i < mConsumItemArr.Length ; i++)
                {
                    UIUtils.SetActive(mConsumItemArr[i] , false);
                }
            }

            // The cost caption shows when there is any item or a nonzero currency value.
            UIUtils.SetActive<UILabel>(mLblConsum,
                (mPromoteWay.ConsumItemList != null && mPromoteWay.ConsumItemList.Count > 0) || mPromoteWay.ConsumCurrencyValue != 0);
        }

        AttachGuideData();
    }

    //关联新手引导数据
    void AttachGuideData()
    {
        //新手引导模块结束之前取消本关联
        if (CurIndex != 0) return;

        // Each link of the control chain is checked here, since AttachGuideDataForSingle
        // dereferences it without checks.
        if (mPromotionSelectCtrl == null) return;
        if (mPromotionSelectCtrl.PromoteControl == null) return;
        if (mPromotionSelectCtrl.PromoteControl.MainCtrl == null) return;
        if (mPromotionSelectCtrl.PromoteControl.MainCtrl.GuideMgr == null) return;

        // 标题
        AttachGuideDataForSingle(GetGuideSectionGroup(ELWStarGuideStep.Promotion_Guide_PointTitle));
        // 描述
        AttachGuideDataForSingle(GetGuideSectionGroup(ELWStarGuideStep.Promotion_Guide_PointDesciption));
        // 道具消耗
        AttachGuideDataForSingle(GetGuideSectionGroup(ELWStarGuideStep.Promotion_Guide_PointCostItem));
        // 按钮
        AttachGuideDataForSingle(GetGuideSectionGroup(ELWStarGuideStep.Promotion_Guide_PointChallengeBtn));
    }

    /// <summary>
    /// Returns the first serialized group whose step matches, or null when none does or the array
    /// is unset. A null result makes AttachGuideDataForSingle skip that step.
    /// </summary>
    private LWStarGuideSectionGroup GetGuideSectionGroup(ELWStarGuideStep step)
    {
        if (m_GuideSectionGroup != null)
        {
            for (int i = 0; i < m_GuideSectionGroup.Length; i++)
            {
                if (m_GuideSectionGroup[i].m_GuideStep == step)
                {
                    return m_GuideSectionGroup[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// (Single, 方向组件， 矩形工具)
    /// </summary>
    private void AttachGuideDataForSingle(LWStarGuideSectionGroup guide)
    {
        if (guide != null)
        {
            // Registers the group's arrow and rectangle transforms with the guide manager under
            // its step.
            mPromotionSelectCtrl.PromoteControl.MainCtrl.GuideMgr.AttachTransform(
                guide.m_GuideStep, guide.m_GuideArrow, guide.m_GuideTL_BR);
        }
    }
    void OnClickChallengeBtn()
    {
        //挑战按钮，带过去晋级消息
        if (mPromotionSelectCtrl != null)
            mPromotionSelectCtrl.StartChallenge(mPromoteWay);
    }
}
