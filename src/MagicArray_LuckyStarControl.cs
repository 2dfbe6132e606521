/*
 * Init shows the lucky-star panel, hands the star list to the overlapped grid with this control as
 * owner, and sets the refresh-time label from a tips key. The close button only deactivates the
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Logic.VIP;

public class MagicArray_LuckyStarControl : MonoBehaviour 
{
    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;
    [SerializeField]
    private UILabel m_labelRefreshTime;

    
    public void Init(List<MagicArrayLuckyStarInfo> luckyStarList)
    {
        gameObject.SetActive(true);
        m_OverlappedGrid.RefreshGrid(luckyStarList, this, null);
        UIUtils.LabelShow(m_labelRefreshTime, string.Intern("MagicArray_LuckyStarRefreshTime"));
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
