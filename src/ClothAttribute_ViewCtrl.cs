/*
 * Drives the attribute panel of a cloth or stone view. SetClothAttrView shows the panel only when
 * the cloth has handbook info. It picks the tip text and the active state from the old-effect flag
 * and the stone ID, then fills the tag with the cloth's base attribute value scaled by the stone's
 * level score. Showing the panel applies the configured scales and positions to the listed
 * objects. SetNoneAttrView hides the panel and restores unit scale and the original positions, and
 * HasAttrInfo reports which of the two was applied last.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Handbook;
public class ClothAttribute_ViewCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_GoAttrInfo;
    [SerializeField]
    private ClothAttribute_TagItem m_tagItem;
    [SerializeField]
    private ClothAttribute_ChooseItem m_chooseItem;
    [SerializeField]
    private UILabel m_LabelTips;
    private bool m_bHasAttrInfo;

    /// <summary>
    /// The three Vector3 lists below pair with this list by index. An object with no matching entry
    /// keeps its current scale or position.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_listGameObject = new List<GameObject>();
    [SerializeField]
    private List<Vector3> m_listNewScale = new List<Vector3>();
    [SerializeField]
    private List<Vector3> m_listOrgPosition = new List<Vector3>();
    [SerializeField]
    private List<Vector3> m_listNewPosition = new List<Vector3>();

    public bool HasAttrInfo
    {
        get { return m_bHasAttrInfo; }
    }
    public void SetNoneAttrView()
    {
        m_bHasAttrInfo = false;
        m_GoAttrInfo.SetActive(false);

        for (int i = 0; i < m_listGameObject.Count; ++i)
        {
            GameObject goItem = m_listGameObject[i];
            if (goItem != null)
            {
                goItem.transform.localScale = Vector3.one;
                if (i < m_listOrgPosition.Count)
                {
                    goItem.transform.localPosition = m_listOrgPosition[i];
                }
            }
        }
    }

    public void SetStoneAttrView(uint stoneID)
    {
        bool bShowAttr = EffectInfoMgr.m_ClothEffectStaticDataMgr.CheckHasEffectStone(stoneID);
        bShowAttr = false;
        if (bShowAttr)
        {
            StoneAttrView(stoneID);
        }
        else
        {
            SetNoneAttrView();
        }
    }
    public void SetClothAttrView(uint clothID, uint stoneID, bool isOldEffect)
    {
        CHandbookInfo handbookInfo = HandbookInfoMgr.GetHandBookInfo(clothID);
        if (handbookInfo != null)
        {
            ClothAttrView(clothID, stoneID, isOldEffect);
        }
        else
        {
            SetNoneAttrView();
        }
    }

    private void StoneAttrView(uint stoneID)
    {
        m_bHasAttrInfo = true;
        m_GoAttrInfo.SetActive(true);
        m_LabelTips.gameObject.SetActive(true);
        m_LabelTips.text = SystemTips.GetTipsContent("ClothAttribute_StoneActive");

        if (m_tagItem != null)
        {
            m_tagItem.gameObject.SetActive(false);
        }
        ResetPosition();
    }

    private void ClothAttrView(uint clothID, uint stoneID, bool isOldEffect)
    {
        m_bHasAttrInfo = true;
        m_GoAttrInfo.SetActive(true);

        bool actived = false;
        // Old-effect cloth counts as active and shows no tip. Otherwise a stone ID of 0 means not
        // active, and any other ID means active, with a tip that names the stone when item data
        // for it exists.
        if (isOldEffect)
        {
            actived = true;
            m_LabelTips.gameObject.SetActive(false);
        }
        else
        {
            m_LabelTips.gameObject.SetActive(true);
            if (stoneID == 0)
            {
                actived = false;
                m_LabelTips.text = SystemTips.GetTipsContent("ClothAttribute_NotActive");
            }
            else
            {
                actived = true;

                CItemInfo stone = ItemDataMgr.GetByID(stoneID);
                if (stone != null)
                {
                    m_LabelTips.text = SystemTips.GetTipsContent("ClothAttribute_Actived_Name", new string[] { string.Empty, stone.m_strName });
                }
                else
                {
                    m_LabelTips.text = SystemTips.GetTipsContent("ClothAttribute_Actived");
                }
            }
        }

        // The choose item is hidden in the cloth view. The tag is shown only when an attribute was
        // found; otherwise it keeps whatever visibility it had before.
        m_chooseItem.gameObject.SetActive(false);
        ClothAttributeInfo attrInfo = CalculateClothAttr(clothID, stoneID);
        if (m_tagItem != null && attrInfo != null)
        {
            m_tagItem.gameObject.SetActive(true);
            m_tagItem.InitAttributeTag(attrInfo.m_nAttrID, attrInfo.m_nAttrValue, true, false, actived);
        }

        ResetPosition();
    }

    /// <summary>
    /// Returns null when ItemDataMgr has no attribute for the cloth. The stone scaling is applied
    /// to the record returned by CopyClothAttributeInfo.
    /// </summary>
    private ClothAttributeInfo CalculateClothAttr(uint clothID, uint stoneID)
    {
        ClothAttributeInfo clothAttrInfo = null;

        // 基础属性
        ClothAttributeInfo baseAttrInfo = ItemDataMgr.GetClothAttrById(clothID);
        if (baseAttrInfo != null)
        {
            clothAttrInfo = ClothAttributeInfo.CopyClothAttributeInfo(baseAttrInfo);
        }

        // 宝石属性
        if (stoneID != 0 && clothAttrInfo != null)
        {
            ushort stoneLevel = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(stoneID);
            uint levelScore = ItemDataMgr.GetEffectLevelScore(stoneLevel);
            // The level score acts as a percentage: a base value of 80 with a score of 150 gives
            // 80 * 150 / 100 = 120. Multiplying before dividing keeps precision, integer division
            // drops any remainder, and a product beyond the uint range wraps.
            clothAttrInfo.m_nAttrValue = (clothAttrInfo.m_nAttrValue * levelScore) / 100;
        }

        return clothAttrInfo;
    }

    /// <summary>
    /// Applies the new scale and position for each index. It is the counterpart of the restore loop
    /// in SetNoneAttrView.
    /// </summary>
    private void ResetPosition()
    {
        for (int i = 0; i < m_listGameObject.Count; ++i)
        {
            GameObject goItem = m_listGameObject[i];
            if (goItem != null)
            {
                if (i < m_listNewScale.Count)
                {
                    goItem.transform.localScale = m_listNewScale[i];
                }
                if (i < m_listNewPosition.Count)
                {
                    goItem.transform.localPosition = m_listNewPosition[i];
                }
            }
        }
    }
}
