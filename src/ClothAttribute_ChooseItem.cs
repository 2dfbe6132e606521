/*
 * Shows one attribute choice. The first tag sprite gets the attribute's sprite name, and the two
 * flags switch the tips label and the level-up sprite on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class ClothAttribute_ChooseItem : MonoBehaviour
{
    [SerializeField]
    private List<UISprite> m_ListSpriteTag;
    [SerializeField]
    private UISprite m_SpriteLevUp;
    [SerializeField]
    private UILabel m_LabelTips;

    public void InitAttributeTag(byte attrID, bool showTips, bool showLevUp)
    {
        string spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attrID);
        // Only index 0 of the list is used, and an empty list throws here instead of being
        // skipped.
        if (m_ListSpriteTag[0] != null)
        {
            m_ListSpriteTag[0].spriteName = spriteName;
        }
        if (m_LabelTips != null)
        {
            m_LabelTips.gameObject.SetActive(showTips);
        }
        if (m_SpriteLevUp != null)
        {
            m_SpriteLevUp.gameObject.SetActive(showLevUp);
        }
    }
}
