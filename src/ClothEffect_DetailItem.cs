/*
 * Shows one selectable level entry in a detail preview. InitItem stores the level and the owning
 * preview, writes the label from a tips template and clears the selection mark. A click hands this
 * entry back to the preview.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class ClothEffect_DetailItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelLevel;
    [SerializeField]
    private GameObject m_CkExtern;

    private ushort m_Level;
    public ushort Level
    {
        get 
        {
            return m_Level; 
        }
    }
    

    private ClothEffect_DetailPreview m_Preview;

    public void InitItem(ushort level, ClothEffect_DetailPreview priview)
    {
        m_Level = level;
        m_Preview = priview;
        // The template gets an empty first argument and the level as its second.
        m_LabelLevel.text = SystemTips.GetTipsContent("ClothEffect_Level", new string[] { string.Empty, level.ToString() });

        OnChooseItem(false);
    }

    public void OnChooseItem(bool state)
    {
        if (m_CkExtern != null)
        {
            m_CkExtern.SetActive(state);
        }
    }

    // Unity Event
    void OnClickItem()
    {
        // A click before InitItem does nothing, because no preview is stored yet.
        if (m_Preview != null)
        {
            m_Preview.RefreshClothEffectItem(this);
        }
    }
}
