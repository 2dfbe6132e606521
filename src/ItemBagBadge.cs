using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Item;

/// <summary>
/// One badge slot of the item bag (or the wedding ring slot): open or closed at its position, and
/// when open the badge it holds, shown by its icon.
/// </summary>
public class ItemBagBadge : MonoBehaviour
{
    [SerializeField]
    private UITexture m_Icon = null;
    [SerializeField]
    private GameObject m_LockObj = null;

    private bool m_IsOpen;
    private ushort m_BadgePos;
    private CEquipItem m_BadgeItem;
    private string m_IconName;

    public bool IsOpen
    {
        get { return m_IsOpen; }
    }

    public ushort BadgePos
    {
        get { return m_BadgePos; }
    }

    public CEquipItem BadgeItem
    {
        get { return m_BadgeItem; }
    }

    public void SetAsOpen(bool isOpen, ushort pos)
    {
        m_IsOpen = isOpen;
        m_BadgePos = pos;
        if (m_LockObj != null)
        {
            m_LockObj.SetActive(!isOpen);
        }
        if (!isOpen)
        {
            InitBadge(null);
        }
    }

    public void InitBadge(CEquipItem item)
    {
        ReleaseTexture();
        m_BadgeItem = item;
        if (item != null && item.ItemInfo != null)
        {
            m_IconName = item.ItemInfo.m_strIcon;
            if (m_Icon != null)
            {
                m_Icon.mainTexture = IconLoader.GetTexture(m_IconName);
            }
        }
    }

    public void ReleaseTexture()
    {
        if (!string.IsNullOrEmpty(m_IconName))
        {
            IconLoader.ReleaseTexture(m_IconName, null);
            m_IconName = null;
        }
        if (m_Icon != null)
        {
            m_Icon.mainTexture = null;
        }
    }
}
