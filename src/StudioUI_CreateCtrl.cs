/*
 * Drives the studio-creation window. On show it asks the server for the player's existing studio,
 * loads the NPC texture and may place a guide arrow; on hide it releases the texture and removes
 * the arrow. The server's reply, kept in m_StudioType, marks which theme item is active, and a
 * close notice resets it to None. Clicking an item checks level and couple requirements. It then
 * enters the active studio, refuses when another theme is open, or checks the item cost before
 * sending the create request. m_TempType carries the chosen theme from SendCreateStudio to
 * OnYesCallBack.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Couple;

public class StudioUI_CreateCtrl : UIWnd
{
    /// <summary>
    /// Theme items, each set active or inactive by SetItemState.
    /// </summary>
    [SerializeField]
    private StudioUI_CreateItem[] m_CreateItems;

    [SerializeField] private UITexture m_TextureNpc;

    //New guide
    [SerializeField] private Transform m_NewGuidePhotoDock;
    [SerializeField] private Transform m_NewGuideReturnDock;

    /// <summary>
    /// Theme held between SendCreateStudio and OnYesCallBack, which may run later from a
    /// confirmation box.
    /// </summary>
    private StudioType m_TempType;
    /// <summary>
    /// Theme of the studio the player already has; None until the server reports one.
    /// </summary>
    private StudioType m_StudioType = StudioType.None;

    /// <summary>
    /// Texture key used both to load and to release the NPC image.
    /// </summary>
    string photoName = "sheying_npc";

    public override UIFlag UIID
    {
        get { return UIFlag.ui_studio_create; }
    }

    /// <summary>
    /// Handlers are attached in Start, so replies are handled only once the component has started.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateStudioFail, new NetMsgProcessor(OnStudioCreateFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterMyStudioFail, new NetMsgProcessor(OnTryEnterMyStudioFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, new NetMsgProcessor(OnGetMyStudioInfoSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoFail, new NetMsgProcessor(OnGetMyStudioInfoFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioClosedNotification, new NetMsgProcessor(OnStudioCloseNotification));
    }

    private void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail respond = msg as GameMsg_S2C_CreateStudioFail;
        if (respond != null)
        {
            CreateStudioError errorType = (CreateStudioError)respond.m_ErrorType;
            string content = "Studio_CreateFail_" + errorType.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(content), null);
        }
    }
    private void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail fail = msg as GameMsg_S2C_TryEnterMyStudioFail;
        if (fail != null)
        {
            TryEnterMyStudioError errorType = (TryEnterMyStudioError)fail.m_ErrorType;

            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_EnterRoomError_" + errorType.ToString()), null);
        }
    }

    private void OnGetMyStudioInfoSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetMyStudioInfoSuc sucMsg = msg as GameMsg_S2C_GetMyStudioInfoSuc;
        if (sucMsg != null)
        {
            // The theme ID byte is read directly as a StudioType.
            m_StudioType = (StudioType)sucMsg.m_StudioThemeID;

            SetItemState(m_StudioType);
        }
    }

    private void OnGetMyStudioInfoFail(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_GetStudioInfoFail"), null);
    }

    private void OnStudioCloseNotification(GameMsgBase msg)
    {
        m_StudioType = StudioType.None;

        SetItemState(m_StudioType);
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_GetMyStudioInfo msg = new GameMsg_C2S_GetMyStudioInfo();
        NetworkMgr.SendMsg(msg);

        // Waits on either the success or the failure reply to the info request sent just above.
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetMyStudioInfoSuc, GameMsgType.MSG_S2C_GetMyStudioInfoFail });

        StartCoroutine(LoadNPCTexture());
        ShowNewGuideArrow();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // The widget's texture is cleared before the texture is released.
        m_TextureNpc.mainTexture = null;
        UIWndLoader.ReleaseTexture(photoName);

        HideNewGuideArrow();
        base.OnHideWnd();
    }

    IEnumerator LoadNPCTexture()
    {
        // The widget stays hidden until loading ends and is shown only if a texture was obtained.
        m_TextureNpc.gameObject.SetActive(false);

        IEnumerator itor = UIWndLoader.LoadTexture(photoName);
        // Advances the loader enumerator one step per frame until it finishes.
        while (itor.MoveNext())
            yield return null;

        Texture tex = UIWndLoader.GetTexture(photoName);
        if (tex != null)
        {
            m_TextureNpc.mainTexture = tex;
            m_TextureNpc.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only items whose type equals the given type become active; with None, every item becomes
    /// inactive unless one reports None.
    /// </summary>
    private void SetItemState(StudioType type)
    {
        for (int i = 0; i < m_CreateItems.Length; i++)
        {
            StudioUI_CreateItem studioItem = m_CreateItems[i];
            if (studioItem.GetStudioType() == type)
            {
                studioItem.SetState(true);
            }
            else
            {
                studioItem.SetState(false);
            }
        }
    }

    public void OnItemClickEvent(StudioType type, bool isActive)
    {
        PlayerBase localPlayer = CommonLogicData.MainPlayer;
        if (localPlayer == null)
        {
            Debug.LogError("StudioUI_CreateCtrl OnItemClickEvent, NewPlayer can not be null.");
            return;
        }
        // Without theme info the required level stays 0, so the level check passes.
        int levelRequired = 0;
        CStudioThemeInfo studioInfo = StudioInfoMgr.GetThemeInfoByID((byte)type);
        if (studioInfo != null)
        {
            levelRequired = studioInfo.m_RequiredLevel;
        }
        if (localPlayer.RoleAttr.Level < levelRequired)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_LevelLow", new string[] { string.Empty, levelRequired.ToString()}), null);
        }
        else if(type == StudioType.Lover && !CoupleData.m_HasCouple)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"), null);
        }
        else 
        {
            if (isActive)
            {
                GameMsg_C2S_TryEnterMyStudio msg = new GameMsg_C2S_TryEnterMyStudio();
                msg.m_StudioType = (byte)type;
                NetworkMgr.SendMsg(msg);
            }
            else if (m_StudioType != StudioType.None && m_StudioType != type)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HasOpenOther"), null);
            }
            else
            {
                SendCreateStudio(type);
            }
        }
    }

    private void SendCreateStudio(StudioType sType)
    {
        m_TempType = sType;

        // With no theme info nothing is sent. A zero item cost creates at once. Otherwise the
        // player's count of item 31020 is compared with the cost, e.g. holding 2 against a cost of
        // 3 leads to the buy prompt instead of the yes/no confirmation.
        CStudioThemeInfo studioInfo = StudioInfoMgr.GetThemeInfoByID((byte)sType);
        if (studioInfo != null)
        {
            if (studioInfo.m_nRequiredItemCount == 0)
            {
                OnYesCallBack();
            }
            else
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null)
                {
                    uint itemCount = player.RoleItem.GetAllItemTotalCount(31020);
                    ushort needCount = studioInfo.m_nRequiredItemCount;
                    if (itemCount >= needCount)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_CreateTips", new string[]{string.Empty, studioInfo.m_nRequiredItemCount.ToString()}), new CallBKNoData(OnYesCallBack), null);
                    }
                    else
                    {
                        string itemName = string.Empty;
                        PrideLor.Client.Data.Item.CItemInfo itemInfo = ItemDataMgr.GetByID(31020);
                        if(itemInfo != null)
                        {
                            itemName = itemInfo.m_strName;
                        }
                        
                        string content = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, itemName});
                        // The item ID is passed as boxed uint data, so OnGotoMallCart can unbox it
                        // with a direct cast.
                        TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), new CallBKWithData(OnGotoMallCart), (uint)31020);
                    }
                }
                else
                {
                    Debug.LogError("StudioUI_CreateCtrl SendCreateStudio, NewPlayer can not be null.");
                }
            }
        }
    }

    private void OnGotoMallCart(object idObj)
    {
        uint itemID = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.DanceStudio, new System.Collections.Generic.List<uint>() { itemID });
    }

    private void OnYesCallBack()
    {
        GameMsg_C2S_CreateStudio msg = new GameMsg_C2S_CreateStudio();
        msg.m_nStudioType = (byte)m_TempType;
        NetworkMgr.SendMsg(msg);
    }

    private void OnBackBtnClickEvent()
    {
        // Leaves the building through the current scene's WorldScene component; does nothing if
        // there is no current scene or it has no such component.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene ws = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (ws != null)
            {
                ws.LeaveBuilding(UIID);
            }
        }
    }

    private void ShowNewGuideArrow()
    {
        // Steps below 4 point at the photo dock and step 4 at the return dock, in both cases only
        // while the guide step is GuidePhoto.
        if (NewGuideData.m_CurrentStep < 4)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, GuideArrowDir.OBJ_RIGHT_UP);
            }
        }
        else if (NewGuideData.m_CurrentStep == 4)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideReturnDock, GuideArrowDir.MIDDLE_LEFT);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Uses the same step range as ShowNewGuideArrow, up to 4, so an arrow attached on show is
        // removed on hide.
        if (NewGuideData.m_CurrentStep <= 4)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_NewGuideStep == NewGuideStep.GuidePhoto;
    }
}
