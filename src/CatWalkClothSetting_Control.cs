/*
 * Builds the cat-walk outfit grid window for the role in CatWalkEquipData, which may be the local
 * player or another role. Showing the window, or a successful delete reply from the server, tears
 * everything down through ReleaseAllItem and reruns CreateAllItem. CreateAllItem creates one
 * shared off-screen player model, then fills each slot through RefreshAllItems. Every slot renders
 * its photo by redressing that same model, and the full-screen preview redresses it again with one
 * outfit's clothes. Editor mode lets the owner tick filled slots and send one delete request for
 * them, and the window rebuilds when the reply arrives.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using System.Collections;
using PrideLor.Client.Logic.Role;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkClothSetting_Control : UIWnd
{
    public override UIFlag UIID { get { return UIFlag.ui_catwalkclothsetting; } }

    [SerializeField]
    private UIFullScreenPreviewPlayer m_UIFullScreenPreviewPlayer;
    [SerializeField]
    private GameObject m_BtnGoEditorMode;
    [SerializeField]
    private GameObject m_BtnSelectAll;
    [SerializeField]
    private GameObject m_BtnDelete;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UISprite m_TitleBg;
    /// <summary>
    /// Slots in display order; a slot's position decides whether it is a base or VIP grid and which
    /// entry of ListArrClothItem it shows.
    /// </summary>
    [SerializeField]
    private CatWalkClothSetting_Item[] m_listSettingItems = new CatWalkClothSetting_Item[8];

    //UI正面人物摄影相关
    private PlayerBase m_playerBase = null;

    /// <summary>
    /// True between opening and leaving editor mode; while it is set, the close button leaves
    /// editor mode instead of closing the window.
    /// </summary>
    private bool m_isEditorMode = false;
    /// <summary>
    /// Pose names chosen by sex in PrepareFaceAnimation.
    /// </summary>
    private string m_strBoyFaceAniName = "R_POSE01";
    private string m_strGirlFaceAniName = "L_POSE01";

    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        // Registers the delete-reply handler once for the component's lifetime; a Success reply
        // rebuilds the grid.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes, OnCatWalkDeleteClothGroup);
    }

    /// <summary>
    /// ExData is read as the other role's name. When wndData is null the name stays null, and
    /// string concatenation treats null as empty, so the title becomes just the tip text.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        string strTitle = null;
        if (wndData != null)
        {
            strTitle = (string)wndData.ExData;
        }

        bool isSelf = CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID);
        // The edit button appears only for the owner during the Preparing stage.
        if (CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
        {
            m_BtnGoEditorMode.SetActive(isSelf);
        }
        else
        {
            m_BtnGoEditorMode.SetActive(false);
        }

        if (isSelf)
        {
            m_Title.text = SystemTips.GetTipsContent("CatWalkMain_MyClothSetting");
            m_TitleBg.cachedTransform.localScale = new Vector3(196f, 46f, 1f);
        }
        else
        {
            string strOtherClothSetting = strTitle + SystemTips.GetTipsContent("CatWalkMain_OtherClothSetting");
            m_Title.text = strOtherClothSetting;
            // The wider background fits the name that is prefixed to the title: 290 wide, against
            // 196 for the owner's fixed title.
            m_TitleBg.cachedTransform.localScale = new Vector3(290f, 46f, 1f);
        }

        // Releasing first stops any build still running from an earlier show, so two builds never
        // redress the shared model at the same time.
        ReleaseAllItem();

        StartCoroutine("CreateAllItem");

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        ReleaseAllItem();
        base.OnHideWnd();
    }

    /// <summary>
    /// Any result other than Success is ignored, and the grid keeps its current state.
    /// </summary>
    private void OnCatWalkDeleteClothGroup(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_DeleteClothGroupRes tempMsg = msg as GameMsg_S2C_TShow_DeleteClothGroupRes;
        if (tempMsg != null)
        {
            if (tempMsg.m_eResult == ETShowDeleteClothGroupRes.ETShowDeleteClothGroupRes_Success)
            {
                ReleaseAllItem();

                StartCoroutine("CreateAllItem");
            }
        }
    }

    #region default 显示当前穿着
    /// <summary>
    /// Creates the model only when none exists, and ReleaseAllItem clears it, so each show or
    /// delete builds a new one. The steps run in order: create the logic, load physics, switch the
    /// style, wait one second, move the model to the UI layer, rescale it, then fill the slots.
    /// </summary>
    IEnumerator CreateAllItem()
    {
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = null;
        if (m_playerBase == null)
        {
            BriefAttr tempAttr = new BriefAttr();
            tempAttr.m_strRoleName = "CatWalkClothSetting_Player";
            tempAttr.m_bIsBoy = CatWalkEquipData.IsBoy;
            m_playerBase = PlayerManager.CreateLogic(tempAttr);
            // The model sits 3600 units below the window's origin.
            m_playerBase.cachedTransform.localPosition = new Vector3(0, -3600, 0);
            itor = m_playerBase.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_playerBase.CurrentStyle = PlayerStyleType.Transform;
            yield return new WaitForSeconds(1.0f);
            m_playerBase.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.NONE);

            ResetRoleSize(m_playerBase);
        }
        itor = RefreshAllItems();
        while (itor.MoveNext())
        {
            yield return null;
        }
        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// Slots the player may fill number MaxGroups plus the VIP privilege's extra count. Example:
    /// MaxGroups 4 and a privilege adding 2 give nCount 6, so with 8 slots, indices 6 and 7 show
    /// the mask unless they already hold data.
    /// </summary>
    IEnumerator RefreshAllItems()
    {
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = null;
        int nCount = CatWalkEquipData.MaxGroups;

        PlayerAttr gtRoleAttr = CommonLogicData.MainPlayer.RoleAttr;
        
        if (gtRoleAttr != null && gtRoleAttr.IsVIP)
        {
            CVIPPrivilegeInfo infoPrivilege = VIPData.Instance.GetVIPPrivilegeInfoByLevel(gtRoleAttr.VIPLevel);
            if (infoPrivilege != null)
            {
                nCount += infoPrivilege.m_nMaxCatWalkClothCount;
            }
        }

        // Only the owner during Preparing gets add buttons on empty slots.
        bool isSelf = CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID) && CatWalkData.TimeStage == CatWalkTimeStage.Preparing;

        List<byte> listArrClothItem = CatWalkEquipData.ListArrClothItem;
        for (int nIndex = 0; nIndex < m_listSettingItems.Length; ++nIndex)
        {
            // Slots past the base groups carry a VIP range label, and the grid index counts from
            // 1. With MaxGroups 4, slot 4 asks for grid 1 and slot 7 asks for grid 4.
            if (nIndex >= CatWalkEquipData.MaxGroups)
            {
                //计算这个VIPID
                byte nGridIndex = (byte)(nIndex - CatWalkEquipData.MaxGroups + 1);
                List<ushort> gtVipLevelRange = CatWalkEquipData.GetVipLevelsByGridIndex(nGridIndex);
                if (gtVipLevelRange != null && gtVipLevelRange.Count > 0)
                {
                    int tmpIndex = gtVipLevelRange.Count - 1;
                    // The label uses the first and last entries of the returned list, so a list of
                    // 3, 4, 5 shows VIP3-5.
                    m_listSettingItems[nIndex].ShowVipLogo(gtVipLevelRange[0], gtVipLevelRange[tmpIndex]);
                }
                else 
                {
                    m_listSettingItems[nIndex].HideVipLogo();
                }
            }
            else
            {
                m_listSettingItems[nIndex].HideVipLogo();
            }

            // Saved data takes precedence over every other case, so a filled slot past nCount
            // still shows its outfit.
            if (listArrClothItem != null && nIndex < listArrClothItem.Count) // 显示换装数据
            {
                m_listSettingItems[nIndex].EnableAddBtn(false);
                m_listSettingItems[nIndex].EnableMask(false);
                // The slot receives the group byte stored in the list, not its own position.
                // Because each slot redresses the shared model to photograph it, the slots load
                // one after another.
                itor = m_listSettingItems[nIndex].InitItem(listArrClothItem[nIndex], m_playerBase);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (nIndex >= nCount) // 显示VIP提示
            {
                m_listSettingItems[nIndex].EnableAddBtn(false);
                m_listSettingItems[nIndex].EnableMask(true);
            }
            else if (isSelf) // 显示可以挂衣服
            {
                m_listSettingItems[nIndex].EnableAddBtn(true);
                m_listSettingItems[nIndex].EnableMask(false);
            }
            else // 显示sorry
            {
                m_listSettingItems[nIndex].EnableAddBtn(false);
                m_listSettingItems[nIndex].EnableMask(true);
            }
        }
        LoadingMgr.ShowLoading(false);
    }
    #endregion

    #region FullScreen
    /// <summary>
    /// Started by name. ReleaseAllItem's StopAllCoroutines also cancels this coroutine if the
    /// window is rebuilt while it is loading.
    /// </summary>
    public void CallShowFullScreenPreview(Dictionary<ItemCloth_Type, CEquipItem> dicCloth)
    {
        StartCoroutine("ChangeClothAndShowFullScreenPreview", dicCloth);
    }

    /// <summary>
    /// Strips the shared model, loads each outfit part in dictionary order, then hands the model to
    /// the preview. A null dictionary shows the bare model.
    /// </summary>
    IEnumerator ChangeClothAndShowFullScreenPreview(Dictionary<ItemCloth_Type, CEquipItem> dicCloths)
    {
        LoadingMgr.ShowLoading(true);
        //裸人
        IEnumerator itor = m_playerBase.RevertBodyAsync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        //换装
        if (dicCloths != null)
        {
            foreach (var kv in dicCloths)
            {
                // The part's resource name is the atlas name with the .clh suffix.
                string partResName = kv.Value.m_ItemInfo.m_strAtlas + ".clh";
                itor = m_playerBase.LoadBodyPartAsync(kv.Value.m_ItemInfo.m_nType, (ItemCloth_Type)kv.Value.m_ItemInfo.GetClothPos(), partResName, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        m_UIFullScreenPreviewPlayer.ShowPlayer(m_playerBase);

        LoadingMgr.ShowLoading(false);
    }
    #endregion

    #region Btns
    void OnClickOpenEditorMode()
    {
        EnableEditorMode(true);
        m_BtnGoEditorMode.SetActive(false);
        m_BtnSelectAll.SetActive(true);
        m_BtnDelete.SetActive(true);
    }

    void CloseEditorMode()
    {
        EnableEditorMode(false);
        m_BtnGoEditorMode.SetActive(true);
        m_BtnSelectAll.SetActive(false);
        m_BtnDelete.SetActive(false);
    }

    /// <summary>
    /// Collects the IndexID of every filled slot whose box is ticked, sends them in one request,
    /// then waits for either the delete reply or the VIP delete message. Editor mode closes at once
    /// whether or not anything was sent, and the grid refreshes only when a Success reply arrives.
    /// </summary>
    void OnClickFinishEditorMode()
    {
        List<byte> listIndex = new List<byte>();
        for (int i = 0; i < m_listSettingItems.Length; ++i)
        {
            if (m_listSettingItems[i].IsClothView && m_listSettingItems[i].IsBeChoose)
            {
                listIndex.Add(m_listSettingItems[i].IndexID);
            }
        }

        if (listIndex.Count > 0)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_TShow_DeleteClothGroup
            {
                m_listGroups = listIndex,
            });

            MsgWaitMgr.StartWaiting(new GameMsgType[] {
                    GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes,
                    GameMsgType.MSG_S2C_TShow_DeleteClothGroupByVIP});
        }

        CloseEditorMode();
    }

    /// <summary>
    /// Ticks every filled slot; empty slots have their checkbox hidden and are skipped.
    /// </summary>
    void OnClickSelectAllItem()
    {
        for (int i = 0; i < m_listSettingItems.Length; ++i)
        {
            if (m_listSettingItems[i].IsClothView)
            {
                m_listSettingItems[i].EnableHook(true);
            }
        }
    }
    #endregion

    #region Others
    /// <summary>
    /// Stores the flag for OnClickClose and passes it to each slot, which shows checkboxes only
    /// when it is filled.
    /// </summary>
    void EnableEditorMode(bool isEnable)
    {
        m_isEditorMode = isEnable;
        for (int i = 0; i < m_listSettingItems.Length; ++i)
        {
            m_listSettingItems[i].EnableEditorMode(isEnable);
        }
    }

    void ReleaseAllItem()
    {
        StopAllCoroutines();

        if (m_playerBase != null)
        {
            // Destruction runs on a global coroutine runner because this window's coroutines were
            // just stopped and the window may be hidden. The field is cleared so the next build
            // creates a new model.
            MainCoroutine.mainCoroutine.StartCoroutine(m_playerBase.DestroyPlayer());
            m_playerBase = null;
        }

        for (int i = 0; i < m_listSettingItems.Length; ++i)
        {
            // Each slot drops its photo texture and cloth dictionary, so the next InitItem always
            // re-renders.
            m_listSettingItems[i].ReleaseItem();
        }

    }

    /// <summary>
    /// Clears the shared cat-walk data before hiding.
    /// </summary>
    void OnClickClose()
    {
        if (m_isEditorMode)
        {
            CloseEditorMode();
        }
        else
        {
            CatWalkEquipData.ReleaseData();
            UIMgr.HideUI(UIID);
        }

    }

    /// <summary>
    /// Males are scaled to 1.058 on every axis and females to 1.
    /// </summary>
    private void ResetRoleSize(PlayerBase player)
    {
        Vector3 roleSize = Vector3.one;
        if (GetPlayerSexType(player) == Sex_Type.Male)
        {
            roleSize = Vector3.one * 1.058f;
        }
        player.cachedTransform.localScale = roleSize;
    }

    /// <summary>
    /// Picks R_POSE01 for males and L_POSE01 for females and prepares it as a couple animation on
    /// the model's world style. A null player does nothing, and a null style only logs an error.
    /// </summary>
    private IEnumerator PrepareFaceAnimation(PlayerBase player)
    {
        if (player != null)
        {
            string tempAniName = string.Empty;
            Sex_Type tempSexType = GetPlayerSexType(player);
            if (tempSexType == Sex_Type.Male)
            {
                tempAniName = m_strBoyFaceAniName;
            }
            else
            {
                tempAniName = m_strGirlFaceAniName;
            }
            PlayerWorldStyle tempStyle = (PlayerWorldStyle)player.RoleStyle;
            if (tempStyle != null)
            {
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(tempAniName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }

    /// <summary>
    /// Sex comes from the model's own attributes, which were set from CatWalkEquipData.IsBoy when
    /// the model was created.
    /// </summary>
    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        return player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
    }
    #endregion
}
