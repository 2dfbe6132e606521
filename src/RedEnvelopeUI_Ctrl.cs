using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;

/// <summary>
/// 红包界面: the dance group's red envelopes, asked for on show, a row each; a row's open and
/// detail answers go to the row and to the detail.
/// </summary>
public class RedEnvelopeUI_Ctrl : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_redenvelope;
        }
    }

    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private RedEnvelope_DetailCtrl m_DetailCtrl;

    private List<RedEnvelope_Item> m_Items = new List<RedEnvelope_Item>();

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnGetRedEnvelopeList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OnOpenRedEnvelopeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult, OnGetRedEnvelopeDetail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_DetailCtrl.Init();
        RequestRedEnvelopeList();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 关闭开红包的结果: the rows are asked for again, so that each shows its state.
    /// </summary>
    public void OnCloseOpenResult()
    {
        RequestRedEnvelopeList();
    }

    private void RequestRedEnvelopeList()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_GetRedEnvelopeList());
    }

    /// <summary>
    /// One row an envelope, the rows made before used again; the ones left over hide.
    /// </summary>
    private void OnGetRedEnvelopeList(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeListResult res = msg as GameMsg_S2C_GetRedEnvelopeListResult;
        if (res != null)
        {
            for (int i = 0; i < res.m_ListRedEnvelopeInfo.Count; i++)
            {
                if (i == m_Items.Count)
                {
                    GameObject go = Object.Instantiate(m_ItemPrefab) as GameObject;
                    m_Grid.AddItemToGrid(go);
                    m_Items.Add(go.GetComponent<RedEnvelope_Item>());
                }
                m_Items[i].gameObject.SetActive(true);
                m_Items[i].InitItem(res.m_ListRedEnvelopeInfo[i], this);
            }
            for (int i = res.m_ListRedEnvelopeInfo.Count; i < m_Items.Count; i++)
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnOpenRedEnvelopeResult(GameMsgBase msg)
    {
        GameMsg_S2C_OpenRedEnvelopeResult res = msg as GameMsg_S2C_OpenRedEnvelopeResult;
        RedEnvelope_Item item = res != null ? m_Items.Find(i => i.gameObject.activeSelf && i.RedEnvelopeID == res.m_RedEnvelopeId) : null;
        if (item != null)
        {
            item.ShowOpenResult(res);
        }
    }

    private void OnGetRedEnvelopeDetail(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeDetailResult res = msg as GameMsg_S2C_GetRedEnvelopeDetailResult;
        if (res != null)
        {
            m_DetailCtrl.ShowDetail(res);
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
