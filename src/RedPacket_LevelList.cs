using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network.RedPacket;

/// <summary>
/// 红包的多级祝福进度列表
/// The tiers of a packet type along the progress bar, a label of each tier's coins, laid by the
/// grid a cell apart.
/// </summary>
public class RedPacket_LevelList : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private GameObject m_Prefab;

    private List<GameObject> m_Items = new List<GameObject>();

    /// <summary>
    /// Lists the type's tiers and gives the send form the first (the least coins and its people
    /// range). Returns the progress marker's x in the grid: at the tier of each blessing level the
    /// spending has reached, and that part of the way on to the next level.
    /// </summary>
    public float InitData(List<RedPacketConfig> configList, List<uint> blessingProgress, RedPacket_TypeMgr typeMgr)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].SetActive(false);
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        for (int i = 0; i < configList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_Prefab);
            item.GetComponent<UILabel>().text = configList[i].m_MBCoin.ToString();
            m_Items.Add(item);
        }
        m_Grid.Reposition();
        if (configList.Count > 0)
        {
            typeMgr.OnSetCoin(configList[0]);
        }

        uint spending = RedPacketData.s_AggreConsump;
        float pos = 0f;
        for (int i = 1; i < blessingProgress.Count && spending > blessingProgress[i - 1]; i++)
        {
            pos += m_Grid.cellWidth * Mathf.Min(1f, (float)(spending - blessingProgress[i - 1]) / (blessingProgress[i] - blessingProgress[i - 1]));
        }
        return pos;
    }
}
