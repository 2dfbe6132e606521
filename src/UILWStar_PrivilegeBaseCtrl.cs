/*
 * Fills a privilege panel from a CLWStarPrivilegeInfo and then stacks its labels top to bottom.
 * InitUI sets the title and introduction. It builds the self and other effect texts by joining one
 * tip per effect entry with a separator tip, and falls back to a "none" tip when a text ends up
 * empty. It then fills the goods slots from the consume list. Last, it walks a running y offset
 * down from mStartDock through the fixed labels and the self, other and consume labels via
 * UpdateTransfPos, and puts the item node a further gap below. The layout step reads each label's
 * size only after its text has been assigned.
 */
using System.Collections.Generic;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// 情花特权界面的基础类
/// </summary>
public class UILWStar_PrivilegeBaseCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel mLblLittleTitlet;         // 左侧小标题
    [SerializeField]
    private UILabel mLblIntroduction;         
    [SerializeField]
    private UILabel mLblSelf;
    [SerializeField]
    private UILabel mLblOther;
    [SerializeField]
    private UILabel mLblConsum;

    /// <summary>
    /// Slots are filled in list order, one consume per slot, and any consume beyond the array
    /// length is not shown.
    /// </summary>
    [SerializeField]
    private GlobUI_GoodsItem[] mGoodsItemArr; // 物品组

    [SerializeField]
    private Transform mStartDock;             

    [SerializeField]
    private Transform mItemNode;              //物品的显示

    /// <summary>
    /// These are laid out first, in array order, before the self, other and consume labels.
    /// </summary>
    [SerializeField]
    private UILabel[] mFixedLblArr;           //显示的固定文本控件数组

    /// <summary>
    /// 固定文本之间的间距
    /// </summary>
    [SerializeField]
    private float mFixedGap = 10f;

    /// <summary>
    /// 固定文本与物品列表控件的间隔
    /// </summary>
    [SerializeField]
    private float mFixedItemNodeGap = 60f;


    /// <summary>
    /// 初始化界面UI
    /// </summary>
    public void InitUI(CLWStarPrivilegeInfo privilegeInfo, bool isView)
    {
        // A null info leaves every label, slot and position as it was.
        if (null != privilegeInfo)
        {
            //小标题
            UIUtils.LabelShow(mLblLittleTitlet, privilegeInfo.Name);

            //介绍
            UIUtils.LabelShow(mLblIntroduction, privilegeInfo.Introduction);

            //自己的特权效果
            bool IsNoFiestEffect = true;
            // Starts as null; C# string += treats null as empty, so the first append needs no
            // special case.
            string self = null;
            if (null != privilegeInfo.SelfEffect)
            {
                foreach (KeyValuePair<byte, int> effectItem in privilegeInfo.SelfEffect)
                {
                    // The flag is true only before the first entry, so the separator goes between
                    // entries. For example, entries {1:5, 2:10} give effect tip 1 (5) + separator
                    // + effect tip 2 (10).
                    if (!IsNoFiestEffect)
                    {
                        self += SystemTips.GetTipsContent("LWStar_Separator");
                    }
                    else
                    {
                        IsNoFiestEffect = false;
                    }
                    // The key picks the tip id, for example key 3 gives
                    // "LWStar_PrivilegeEffect_3", and the value is passed to that tip as its
                    // argument.
                    self += SystemTips.GetTipsContent("LWStar_PrivilegeEffect_" + effectItem.Key, effectItem.Value);
                }
            }

            //他人的特权效果
            IsNoFiestEffect = true;
            // Built the same way as the self text.
            string other = null;
            if (null != privilegeInfo.OtherEffect)
            {
                foreach (KeyValuePair<byte, int> effectItem in privilegeInfo.OtherEffect)
                {
                    if (!IsNoFiestEffect)
                    {
                        other += SystemTips.GetTipsContent("LWStar_Separator");
                    }
                    else
                    {
                        IsNoFiestEffect = false;
                    }
                    other += SystemTips.GetTipsContent("LWStar_PrivilegeEffect_" + effectItem.Key, effectItem.Value);
                }
            }

            // Empty happens when the effect dictionary is null or has no entries.
            if (string.IsNullOrEmpty(self))
            {//获取默认显示
                self = SystemTips.GetTipsContent("LWStar_NoneTips");
            }
            if (string.IsNullOrEmpty(other))
            {//获取默认显示
                other = SystemTips.GetTipsContent("LWStar_NoneTips");
            }
            //拼接特权效果
            UIUtils.LabelShow(mLblSelf, "LWStar_SelfEffect", self);
            UIUtils.LabelShow(mLblOther, "LWStar_OtherEffect", other);

            //特权消耗
            bool HasConsums = (null != privilegeInfo.Consumes && privilegeInfo.Consumes.Count != 0);
            // The consume label is shown only when the list holds at least one entry.
            UIUtils.SetActive(mLblConsum, HasConsums);

            if (null != mGoodsItemArr)
            {
                int itemCount = 0;
                if (HasConsums)
                {
                    CItemReward rewardItem = null;
                    for (int i = 0; i < privilegeInfo.Consumes.Count; i++)
                    {
                        // Index i maps to slot i; a null entry leaves its slot untouched and is
                        // not counted.
                        if (i < mGoodsItemArr.Length)
                        {  
                            rewardItem = privilegeInfo.Consumes[i];
                            if (null != rewardItem)
                            {
                                ++itemCount;
                                UIUtils.SetActive(mGoodsItemArr[i], true);
                                mGoodsItemArr[i].InitGlobItem(rewardItem);
                            }
                        }
                    }
                }         

                //将数组激活状态一致进行更改
                for (int i = itemCount; i < mGoodsItemArr.Length; i++)
                {
                    // Slots from itemCount onward are hidden, for example 2 consumes with 4 slots
                    // hide slots 2 and 3.
                    UIUtils.SetActive(mGoodsItemArr[i], false);
                }
            }

            //根据控件info计算坐标
            float iconOffsetY = mStartDock.localPosition.y;
            // Each call moves the running offset down, so the order of these calls is the vertical
            // order on screen.
            if (null != mFixedLblArr)
            {
                for (int i = 0; i < mFixedLblArr.Length; i++)
                {
                    UpdateTransfPos(mFixedLblArr[i], ref iconOffsetY);
                }                
            }

            // Self, other and consume labels always follow the fixed labels, in that order.
            UpdateTransfPos(mLblSelf, ref iconOffsetY);

            UpdateTransfPos(mLblOther, ref iconOffsetY);

            UpdateTransfPos(mLblConsum, ref iconOffsetY);

            if (null != mItemNode)
            {
                // The offset already includes one mFixedGap after the last label, so the node sits
                // mFixedGap + mFixedItemNodeGap below it.
                iconOffsetY -= mFixedItemNodeGap;

                Vector3 node = mItemNode.localPosition;
                node.y = iconOffsetY;
                mItemNode.transform.localPosition = node;
            }

        }
    }

    /// <summary>
    /// 辅助方法，用原来的起始点y的值减去该label的相对高度
    /// </summary>
    private void UpdateTransfPos(UILabel label, ref float offsetY)
    {
        // A null label is skipped and takes up no space.
        if (null != label)
        {
            Vector3 lblPos = Vector3.zero;
            lblPos = label.cachedTransform.localPosition;
            lblPos.y = offsetY;
            label.cachedTransform.localPosition = lblPos;

            // The label is placed at the current offset, then the offset drops by its scaled
            // height plus mFixedGap. Example: start y 0 and two labels of relativeSize.y 2 at
            // scale 20 put the first at 0 and the second at -50. The item node then goes to -160.
            offsetY -= Vector3.Scale(label.relativeSize, label.cachedTransform.localScale).y;
            offsetY -= mFixedGap;
        }
    }
}
