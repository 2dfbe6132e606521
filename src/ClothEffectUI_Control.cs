using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// The cloth effect window, opened from a stored cloth of the bag on one of its zones. Replacing
/// puts the lowest seal that betters the cloth's effect on it; levelling up raises the effect to
/// its next level, the cloth shown in the level-up material list. Each zone takes only a cloth
/// that its seed allows, and asks the server only when there is a seal or a next level; the
/// replies refresh the window or show their error.
/// </summary>
public class ClothEffectUI_Control : UIWnd
{
    [SerializeField]
    private GameObject m_ReplaceZone;
    [SerializeField]
    private GameObject m_LevelUpZone;
    [SerializeField]
    private UILabel m_EffectNameLabel;
    [SerializeField]
    private UILabel m_NewEffectNameLabel;
    [SerializeField]
    private ClotEffectLevelUp_StuffList m_StuffList;
    [SerializeField]
    private UIImageButton m_BtnReplace;
    [SerializeField]
    private UIImageButton m_BtnLevelUp;

    private ClothEffectUIParam m_Param;
    private CEquipItem m_Cloth;
    // The replace zone's seal effect for the cloth's position, the level-up zone's next effect.
    private uint m_NewEffectId;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_clotheffect; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Param = wndData.ExData as ClothEffectUIParam;
        m_Cloth = null;
        InitZone();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectResult, OnReplaceClothEffectResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectFail, OnClothEffectFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectResult, OnLevelUpEffectResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectFail, OnClothEffectFail);
    }

    private bool IsReplace
    {
        get { return m_Param == null || m_Param.m_Zone == ClothEffectUIParam.Zone.Replace; }
    }

    /// <summary>
    /// The zone's cloth is the first stored cloth of the opening item's type that the zone's seed
    /// lists; the window keeps it once found, as a cloth at its effect's top level leaves the
    /// level-up seed's list.
    /// </summary>
    private void InitZone()
    {
        m_ReplaceZone.SetActive(IsReplace);
        m_LevelUpZone.SetActive(!IsReplace);
        m_NewEffectId = 0;

        PlayerBase player = CommonLogicData.MainPlayer;
        PlayerItem playerItem = player != null ? player.RoleItem : null;
        if (m_Cloth == null)
        {
            IClothEffectSeed seed = IsReplace ? (IClothEffectSeed)new ClothEffectReplaceSeed(playerItem) : new ClothEffectLevelUpSeed(playerItem);
            foreach (CItemBase item in seed.GetClothList())
            {
                if (m_Param != null && item.ItemInfo.m_nType == m_Param.m_itemType)
                {
                    m_Cloth = item as CEquipItem;
                    break;
                }
            }
        }

        ClothEffectStaticDataMgr clothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        ClothEffectInfo newInfo = null;
        if (m_Cloth != null && IsReplace)
        {
            ItemCloth_Type clothType = (ItemCloth_Type)m_Cloth.GetClothPos();
            List<CItemBase> seals = new ClothEfffectReplaceSealSeed(playerItem, clothType, m_Cloth.m_EffectId).GetSealList();
            if (seals.Count > 0)
            {
                m_NewEffectId = clothEffectMgr.GetClothEffectSealInfo(seals[0].ItemInfo.m_nType).GetEffectId(clothType);
                newInfo = clothEffectMgr.GetClothEffectInfoByEffectId(m_NewEffectId);
            }
        }
        else if (m_Cloth != null)
        {
            newInfo = clothEffectMgr.GetLevelUpInfo(m_Cloth.m_EffectId);
            m_NewEffectId = newInfo != null ? newInfo.m_EffectID : 0;
            m_StuffList.InitIcon(m_Cloth);
        }

        ClothEffectInfo info = m_Cloth != null ? clothEffectMgr.GetClothEffectInfoByEffectId(m_Cloth.m_EffectId) : null;
        m_EffectNameLabel.text = info != null ? info.m_EffectName : string.Empty;
        m_NewEffectNameLabel.text = newInfo != null ? newInfo.m_EffectName : string.Empty;
        m_BtnReplace.isEnabled = IsReplace && m_NewEffectId != 0;
        m_BtnLevelUp.isEnabled = !IsReplace && m_NewEffectId != 0;
    }

    /// <summary>
    /// The cloth now carries the seal's effect asked for.
    /// </summary>
    private void OnReplaceClothEffectResult(GameMsgBase msg)
    {
        if (m_Cloth != null)
        {
            m_Cloth.m_EffectId = m_NewEffectId;
        }
        InitZone();
    }

    /// <summary>
    /// The cloth now carries its next effect.
    /// </summary>
    private void OnLevelUpEffectResult(GameMsgBase msg)
    {
        GameMsg_S2C_LevelUpEffectResult res = msg as GameMsg_S2C_LevelUpEffectResult;
        if (res != null && m_Cloth != null && m_Cloth.ItemInfo.m_nType == res.m_ItemType)
        {
            m_Cloth.m_EffectId = res.m_EffectId;
        }
        InitZone();
    }

    private void OnClothEffectFail(GameMsgBase msg)
    {
        int error = msg is GameMsg_S2C_ReplaceClothEffectFail ? ((GameMsg_S2C_ReplaceClothEffectFail)msg).m_nError
            : ((GameMsg_S2C_LevelUpEffectFail)msg).m_nError;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemError_" + error));
    }

    private void OnClickReplace()
    {
        if (IsReplace && m_Cloth != null && m_NewEffectId != 0)
        {
            GameMsg_C2S_ReplaceClothEffect msg = new GameMsg_C2S_ReplaceClothEffect();
            msg.m_nClothColumn = m_Cloth.m_nColumn;
            msg.m_nClothSlot = m_Cloth.m_nIndex;
            msg.m_nEffectId = m_NewEffectId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ReplaceClothEffectResult, GameMsgType.MSG_S2C_ReplaceClothEffectFail);
        }
    }

    private void OnClickLevelUp()
    {
        if (!IsReplace && m_Cloth != null && m_NewEffectId != 0)
        {
            GameMsg_C2S_LevelUpEffect msg = new GameMsg_C2S_LevelUpEffect();
            msg.m_nColumn = m_Cloth.m_nColumn;
            msg.m_nSlot = m_Cloth.m_nIndex;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_LevelUpEffectResult, GameMsgType.MSG_S2C_LevelUpEffectFail);
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
