using System.Collections;
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;

/// <summary>
/// The mall's badge slot on the fitting player: the badge, wedding ring or vehicle tried on there,
/// shown by its icon; clicking it takes the item off again.
/// </summary>
public class MallBadgeGrid : MonoBehaviour
{
    [SerializeField]
    private UITexture m_Icon = null;

    private int m_BadgePos;
    private CItemInfo m_BadgeItem;
    private string m_IconName;

    public int BadgePos
    {
        get { return m_BadgePos; }
        set { m_BadgePos = value; }
    }

    public CItemInfo BadgeItem
    {
        get { return m_BadgeItem; }
    }

    /// <summary>
    /// Empties the slot.
    /// </summary>
    public void InitBadgeGrid()
    {
        SetBadgeItem(null);
    }

    public void SetBadgeItem(CItemInfo itemInfo)
    {
        if (!string.IsNullOrEmpty(m_IconName))
        {
            IconLoader.ReleaseTexture(m_IconName, null);
            m_IconName = null;
        }
        m_BadgeItem = itemInfo;
        if (itemInfo != null)
        {
            m_IconName = itemInfo.m_strIcon;
        }
        if (m_Icon != null)
        {
            m_Icon.mainTexture = m_IconName != null ? IconLoader.GetTexture(m_IconName) : null;
        }
    }

    /// <summary>
    /// A wedding ring shows in the slot as a badge does, once its icon is loaded.
    /// </summary>
    public IEnumerator SetWeddingRingItem(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            IEnumerator itor = IconLoader.LoadTextureSync(itemInfo.m_strIcon);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        SetBadgeItem(itemInfo);
    }
}
