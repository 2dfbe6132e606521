/*
 * Fills a pooled drag-panel list with the preset red packet commands from
 * RedPacketData.s_DefaultCommonds. Each item receives the shared radio-button root, the command
 * input field, and the arrow, background and blocking objects, so a click on an item can write its
 * text into the input and collapse the list. The input's placeholder text is also set from the
 * tips table.
 */
using System.Collections.Generic;

using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Data.Tips;

using UnityEngine;

public class RedPacket_DefaultCmdList : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private UISimpleGrid m_Grid;  
    [SerializeField]
    private UIInput m_CmdInput;
    [SerializeField]
    private Transform m_RadioButtonRoot;
    [SerializeField]
    private Transform m_Arrow;
    [SerializeField]
    private GameObject m_Background;
    [SerializeField]
    private GameObject m_Blocking;

    private DragpanelItemCache<RedPacket_DefaultCmdSelect> m_DragCache;

    /// <summary>
    /// The first call creates the cache, and later calls reset and refill it. A null command list
    /// leaves the list empty, but the placeholder is still set.
    /// </summary>
    public void InitData()
    {
        if (m_DragCache == null)
        {
            m_DragCache = new DragpanelItemCache<RedPacket_DefaultCmdSelect>(m_Prefab, m_Grid, m_Offset);
        }
        else
        {
            m_DragCache.ResetCache();
        }

        List<string> cmdList = RedPacketData.s_DefaultCommonds;
        RedPacket_DefaultCmdSelect item = null;

        if (cmdList != null)
        {
            for (int index = 0; index < cmdList.Count; ++index)
            {
                item = m_DragCache.OccupyItem();
                if (item != null)
                {
                    item.InitData(cmdList[index], m_RadioButtonRoot, m_CmdInput, m_Arrow, m_Background, m_Blocking); 
                }
            }
        }

        if (m_CmdInput != null)
        {
            m_CmdInput.defaultText = SystemTips.GetTipsContent("RedPacket_DefaultCmdTip");
        }
    }
}
