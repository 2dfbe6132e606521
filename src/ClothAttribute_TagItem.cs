/*
 * Shows one attribute tag whose sprite depends on whether the attribute is active, with the value
 * label and the up arrow toggled by flags.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class ClothAttribute_TagItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SpriteTag;
    [SerializeField]
    private UISprite m_SpriteUp;
    [SerializeField]
    private UILabel m_LabelValue;
    private bool m_bIsActived;

    public void InitAttributeTag(byte attrID, uint attrValue, bool showValue, bool showLevUp, bool actived)
    {
        // This must be stored before GetTagSpriteName runs, because that method reads it to pick
        // the sprite.
        m_bIsActived = actived;
        if (m_SpriteTag != null)
        {
            m_SpriteTag.spriteName = GetTagSpriteName(attrID);
        }
        if (m_LabelValue != null)
        {
            if (showValue)
            {
                m_LabelValue.gameObject.SetActive(true);
            }
            else
            {
                m_LabelValue.gameObject.SetActive(false);
            }
        }
        if (m_SpriteUp)
        {
            m_SpriteUp.gameObject.SetActive(showLevUp);
        }
    }
    private string GetTagSpriteName(byte attrID)
    {
        string spriteName = string.Empty;
        if (m_bIsActived)
        {
            spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attrID);
        }
        else
        {
            // Inactive tags use the same sprite name with "_a" appended, so the atlas needs both
            // variants for each attribute ID.
            spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attrID) + "_a";
        }

        return spriteName;
    }
}
