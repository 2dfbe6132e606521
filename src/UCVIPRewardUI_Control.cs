using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

/// <summary>
/// The UC VIP reward window, shown when the server has sent the reward state of the player's UC
/// VIP levels: each level in order with its state; a level's button asks for its rewards, which
/// the reward window shows. A taken reward refreshes the states.
/// </summary>
public class UCVIPRewardUI_Control : UIWnd
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UILabel m_VIPLevelLabel;

    private DragpanelItemCache<UCVIPRewardUI_Item> m_ItemCache;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_ucvipreward; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_VIPLevelLabel.text = UCVIPData.getInstance().UCVIPLevel.ToString();
        InitLevelList();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGainUCVIPRewardSuc);
    }

    private void OnGainUCVIPRewardSuc(GameMsgBase msg)
    {
        InitLevelList();
    }

    private void InitLevelList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<UCVIPRewardUI_Item>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        foreach (UCVIPInfo info in UCVIPData.getInstance().UCVIPCacheDic.Values)
        {
            UCVIPRewardUI_Item item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.gameObject.name = "Level" + info.mLevel;
                item.InitLevelItem(info, this);
            }
        }
    }

    public void RequestRewardDetail(int level)
    {
        GameMsg_C2S_GetUCVIPRewardDetail msg = new GameMsg_C2S_GetUCVIPRewardDetail();
        msg.level = level;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
