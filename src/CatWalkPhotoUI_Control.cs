using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The catwalk's photo stage window after a fight, given the photo-info reply: whether the
/// player's group won, and the fight's top dancers, a row each; from it the player goes back to
/// the back room (if the back room refuses, the tip's OK enters the show again).
/// </summary>
public class CatWalkPhotoUI_Control : UIWnd
{
    [SerializeField]
    private GameObject m_Win;
    [SerializeField]
    private GameObject m_Lose;
    [SerializeField]
    private UIGrid m_Grid;

    /// <summary>
    /// The row of a dancer, hidden; a copy of it goes into the grid for each dancer.
    /// </summary>
    [SerializeField]
    private UILabel m_ItemPrefab;

    private List<GameObject> m_Items = new List<GameObject>();

    public override UIFlag UIID
    {
        get { return UIFlag.ui_catwalkphoto; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_S2C_TShow_GetPhotoInfoRes photoInfo = wndData.ExData as GameMsg_S2C_TShow_GetPhotoInfoRes;
        bool win = photoInfo != null && photoInfo.m_isWin;
        m_Win.SetActive(win);
        m_Lose.SetActive(!win);

        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        m_ItemPrefab.gameObject.SetActive(false);
        if (photoInfo != null && photoInfo.m_listTopFightPlayers != null)
        {
            foreach (CatWalkBattlePlayerInfo player in photoInfo.m_listTopFightPlayers)
            {
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab.gameObject);
                item.GetComponent<UILabel>().text = player.m_strName;
                item.SetActive(true);
                m_Items.Add(item);
            }
        }
        m_Grid.Reposition();
        base.OnShowWnd(wndData);
    }

    private void OnClickEnterBackroom()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_EnterBackroom());
    }
}
