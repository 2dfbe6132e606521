/*
 * Shows a small option panel next to a message box entry, with an open button and an ignore
 * button, and runs the action the entry carries when open is clicked. Refresh stores the entry,
 * moves the panel vertically so it stays between two marker transforms on screen, then adapts the
 * layout for single-button entries. Both click handlers pass the entry back to the item list and
 * hide the panel. Open then branches on the entry's UI flag, and when a room must be left first, a
 * yes/no tips box hands the room flag on to OnQuitOtherToLantern.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class MsgBoxUI_OptionList : MonoBehaviour
{
    //这里的偏移量不能完全精准的确定，只能按照模块做大概的筛选
    [SerializeField]
    private Camera m_ListCamera;
    /// <summary>
    /// Top and bottom markers set the vertical screen band the panel is kept inside; only their
    /// screen y values are compared.
    /// </summary>
    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private GameObject m_OptionOpenObj;
    [SerializeField]
    private GameObject m_OptionIgnoreObj;
    [SerializeField]
    private MsgBoxUI_ItemList m_ItemList;
    [SerializeField]
    private UISprite m_BackgroundSprite;

    /// <summary>
    /// Background scale for the two-button layout; the single-button layout subtracts m_CutSize
    /// from its y, so with the defaults the height goes from 136 to 82.
    /// </summary>
    [SerializeField]
    private Vector3 m_OriginalScale = new Vector3(136, 136, 0);
    [SerializeField]
    private float m_CutSize = 54;
    /// <summary>
    /// Local y added to the option parent when the open button is hidden, so the remaining button
    /// moves up 20 units by default.
    /// </summary>
    [SerializeField]
    private float m_OptionOpenParentAddSize = 20;

    private MsgBoxUI_Item m_CurMsgBoxItem;
    /// <summary>
    /// Option parent local position saved at the start of each Refresh, before this class moves it;
    /// OnBlockClickEvent puts it back.
    /// </summary>
    private Vector3 m_OptionParentTranPos = Vector3.zero;

    private void Start()
    {
        // Start runs once per component, so the handlers are subscribed once even if the panel is
        // shown and hidden many times.
        UIEventListener.Get(m_OptionOpenObj).onClick += MsgBoxOpenClickEvent;
        UIEventListener.Get(m_OptionIgnoreObj).onClick += MsgBoxIgnoreClickEvent;
    }

    public void Refresh(Transform targetTran, MsgBoxUI_Item msgBoxItem)
    {
        m_OptionParentTranPos = m_OptionParentTran.localPosition;
        gameObject.SetActive(true);
        m_CurMsgBoxItem = msgBoxItem;
        // Order matters: RefreshPosition sets the parent's world y outright, so the single-button
        // offset would be lost if these two calls were swapped.
        RefreshPosition(targetTran);

        HandleSingleBtn();
    }

    private void RefreshPosition(Transform targetTran)
    {
        //左上角屏幕坐标
        Vector3 ScreenTopLeft = m_ListCamera.WorldToScreenPoint(m_TopLeftTran.position);

        //右下角屏幕坐标
        Vector3 ScreenBottomRight = m_ListCamera.WorldToScreenPoint(m_BottonRightTran.position);

        // The target's local position mapped through its parent gives a world point; tagSize is
        // the screen-space difference between that point and the target's own position, both with
        // z forced to 0.
        Vector3 localPos = targetTran.localPosition;
        Vector3 positonworld = targetTran.parent.TransformPoint(localPos);
        positonworld.z = 0;

        //详谈坐标转换为世界坐标
        Vector3 targetP = targetTran.position;
        targetP.z = 0;

        //转换屏幕坐标
        Vector3 positonscreen = m_ListCamera.WorldToScreenPoint(targetP);

        //标签大小
        Vector3 tagSize = m_ListCamera.WorldToScreenPoint(positonworld) - positonscreen;

        // Screen y grows upward, so the top marker has the larger y. The centre moves just far
        // enough to keep half the tag inside the band; e.g. top 600, tag height 40 and centre 590
        // gives 590+20 > 600, so the centre becomes 580. The top check wins if both edges
        // overflow.
        if (positonscreen.y + tagSize.y / 2 > ScreenTopLeft.y)
        {
            positonscreen.y = ScreenTopLeft.y - tagSize.y / 2;
        }
        else if (positonscreen.y - tagSize.y / 2 < ScreenBottomRight.y)
        {
            positonscreen.y = ScreenBottomRight.y + tagSize.y / 2;
        }

        //转换世界坐标
        Vector3 setPosition = m_ListCamera.ScreenToWorldPoint(positonscreen);

        // Only y comes from the clamped point; the panel keeps its own x and z.
        Vector3 targetPosition = m_OptionParentTran.position;
        targetPosition.y = setPosition.y;
        m_OptionParentTran.position = targetPosition;
    }

    private void MsgBoxOpenClickEvent(GameObject go)
    {
        // With no current entry only an error is logged, and the panel is still hidden at the end.
        if (m_CurMsgBoxItem != null)
        {
            MsgBoxInfo curMsgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;

            // Runs before the action for every flag, so the item list is updated even when the
            // action only opens a tips box or sends a request.
            m_ItemList.RefreshItemWhenOpen(curMsgBoxInfo, curMsgBoxInfo.m_Type);

            // An entry with no UI flag calls a named method on its target object;
            // DontRequireReceiver stops Unity from raising an error when no such method exists.
            if (curMsgBoxInfo.m_UIFlag == UIFlag.none && curMsgBoxInfo.m_Target != null)
            {
                curMsgBoxInfo.m_Target.SendMessage(curMsgBoxInfo.m_FunctionName, curMsgBoxInfo.m_WndData, SendMessageOptions.DontRequireReceiver);
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_lanternworld)
            {
                // Finds the room currently shown. The checks run in this order and the first match
                // wins, so an amusement room takes precedence over the lobby if both report as
                // shown. Only the ceremony and big-mama rooms change the quit prompt text.
                UIFlag culentRoom = UIFlag.none;
                string quitRoomTips = SystemTips.GetTipsContent("Room_LeaveRoom");

                if (MsgBoxData.IsInShow(UIFlag.ui_amusementroom))
                {
                    culentRoom = UIFlag.ui_amusementroom;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_catwalkroom))
                {
                    culentRoom = UIFlag.ui_catwalkroom;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_lobby))
                {
                    culentRoom = UIFlag.ui_lobby;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_room))
                {
                    culentRoom = UIFlag.ui_room;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_weddingroom))
                {
                    culentRoom = UIFlag.ui_weddingroom;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_dancegroupceremonyroom))
                {
                    culentRoom = UIFlag.ui_dancegroupceremonyroom;
                    quitRoomTips = SystemTips.GetTipsContent("Ceremony_LeaveRoom");
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_dancegroupbigmama))
                {
                    culentRoom = UIFlag.ui_dancegroupbigmama;
                    quitRoomTips = SystemTips.GetTipsContent("BigMama_QuitRoom");
                }

                //如果当前没有释放 或者 在大厅的话,直接跳转
                if (culentRoom == UIFlag.none || culentRoom == UIFlag.ui_lobby)
                {
                    LanternData.RequestCreatLanternRoom();
                }
                //有房间需要释放
                else
                {
                    // The room flag goes along as the yes data, so OnQuitOtherToLantern knows
                    // which quit message to send when the player confirms.
                    TipsBoxMgr.ShowYesNoTipsBox(quitRoomTips, OnQuitOtherToLantern, culentRoom);
                }
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_catwalkmain)
            {
                // Requests the player's dance group from the server and starts waiting for the
                // matching response type.
                GameMsg_C2S_RequestMyDanceGroup req = new GameMsg_C2S_RequestMyDanceGroup();
                req.m_ClickPlace = 3;
                NetworkMgr.SendMsg(req);
                MsgWaitMgr.StartWaiting(GameMsgType.S2C_RequestMyDanceGroupRes);
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_lwstar)
            {
                // The message box is hidden before the scene is shown.
                UIMgr.HideUI(UIFlag.ui_msgbox);
                LWStarData.ShowLWStarPartScene(UIFlag.ui_world);
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_redpacket)
            {
                //直接显示OK提示框
                TipsBoxMgr.ShowOKTipsBox(curMsgBoxInfo.m_strTxt);
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_starfriend_accept)
            {
                // The choice depends on the runtime type of the window data: accept data only
                // shows the text, apply data opens the window, and any other data does nothing.
                if (curMsgBoxInfo.m_WndData is FriendUIStarAcceptData)
                {
                    //OK提示框
                    TipsBoxMgr.ShowOKTipsBox(curMsgBoxInfo.m_strTxt);
                }
                else if (curMsgBoxInfo.m_WndData is FriendUIStarApplyData)
                {
                    UIMgr.ShowUISync(curMsgBoxInfo.m_UIFlag, curMsgBoxInfo.m_WndData, UIFlag.ui_msgbox);
                }
            }
            else if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_childhome)
            {
                TipsBoxMgr.ShowOKTipsBox(curMsgBoxInfo.m_strTxt);
            }
            else
            {
                // The reward data is cast and its animation flag cleared before the window opens;
                // the cast throws if the data is not a RewardWndParam.
                if (curMsgBoxInfo.m_UIFlag == UIFlag.ui_reward)
                {
                    RewardWndParam rewardInfo = (RewardWndParam)(curMsgBoxInfo.m_WndData);
                    rewardInfo.m_PlayAni = false;
                }

                // Every other flag opens its window synchronously with the entry's data, passing
                // ui_msgbox as the third argument.
                UIMgr.ShowUISync(curMsgBoxInfo.m_UIFlag, curMsgBoxInfo.m_WndData, UIFlag.ui_msgbox);
            }
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxOpenClickEvent function can not be null.");
        }

        // Hidden on every path, including the null-entry error.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignore passes the entry to the item list the same way open does, but runs no action.
    /// </summary>
    private void MsgBoxIgnoreClickEvent(GameObject go)
    {
        if (m_CurMsgBoxItem != null)
        {
            MsgBoxInfo curMsgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;

            m_ItemList.RefreshItemWhenOpen(curMsgBoxInfo, curMsgBoxInfo.m_Type);
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxIgnoreClickEvent function can not be null.");
        }

        gameObject.SetActive(false);
    }

    private void OnBlockClickEvent()
    {
        // Restores the position saved by Refresh and the two-button background scale before
        // hiding.
        m_OptionParentTran.localPosition = m_OptionParentTranPos;
        m_BackgroundSprite.transform.localScale = m_OriginalScale;
        gameObject.SetActive(false);
    }

    private void OnQuitOtherToLantern(object yesData)
    {
        // The yes data is the room flag boxed by the tips box call in the open handler.
        UIFlag culentRoom = (UIFlag)(int)yesData;
        // Amusement and catwalk rooms share one branch; AmusementData.m_isCatWalk, not the flag,
        // picks the message. The catwalk path clears the back-stage HasRoom flag before asking to
        // quit to the back stage.
        if (culentRoom == UIFlag.ui_amusementroom || culentRoom == UIFlag.ui_catwalkroom)
        {
            if (AmusementData.m_isCatWalk)
            {
                InstanceBase<CatWalkBackStageData>.Instance.HasRoom = false;
                GameMsg_C2S_GroupAmuse_QuitRoom req = new GameMsg_C2S_GroupAmuse_QuitRoom();
                req.m_nQuitTo = RoomQuitTo.CatWalkBackStage;
                NetworkMgr.SendMsg(req);
            }
            else
            {
                GameMsg_C2S_QuitAmusementRoom req = new GameMsg_C2S_QuitAmusementRoom();
                req.m_HallId = RoomQuitToOther.Lantern;
                NetworkMgr.SendMsg(req);
            }

        }
        else if (culentRoom == UIFlag.ui_room)
        {
            // Normal and Fairy rooms use different quit messages with the same quit target; any
            // other room type sends nothing.
            if(RoomData.RoomType == CreateRoomType.Normal)
            {
                GameMsg_C2S_QuitRoom req = new GameMsg_C2S_QuitRoom();
                req.m_nQuitTo = 2;
                NetworkMgr.SendMsg(req);
            }
            else if(RoomData.RoomType == CreateRoomType.Fairy)
            {
                GameMsg_C2S_NewQuitRoom req = new GameMsg_C2S_NewQuitRoom();
                req.m_nQuitTo = 2;
                NetworkMgr.SendMsg(req);
            }
        }
        else if (culentRoom == UIFlag.ui_weddingroom)
        {
            GameMsg_C2S_QuitWeddingRoom req = new GameMsg_C2S_QuitWeddingRoom();
            req.m_HallId = EWeddingRoomQuitTo.QuitTo_LanternWorld;
            NetworkMgr.SendMsg(req);
        }
        else if (culentRoom == UIFlag.ui_dancegroupceremonyroom)
        {
            // A fake ceremony room is left through a coroutine on the shared main coroutine runner
            // instead of a server request.
            if(DanceGroupCeremonyData.IsFakeRoom)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.QuitTo_LanternWorld));
            }
            else
            {
                GameMsg_C2S_RequestQuitCeremony req = new GameMsg_C2S_RequestQuitCeremony();
                req.m_QuitTo = ECeremonyRoomQuitTo.QuitTo_LanternWorld;
                NetworkMgr.SendMsg(req);
            }
        }
        else if (culentRoom == UIFlag.ui_dancegroup_fairy)
        {
            GameMsg_C2S_NewQuitRoom req = new GameMsg_C2S_NewQuitRoom();
            req.m_nQuitTo = 2;
            NetworkMgr.SendMsg(req);
        }
        else if(culentRoom == UIFlag.ui_dancegroupbigmama)
        {
            // The big-mama room is left through a coroutine aimed at the lantern world.
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_lanternworld, false));
        }
    }

    private void HandleSingleBtn()
    {
        if (m_CurMsgBoxItem != null)
        {
            // Single-button entries hide the open button, shrink the background and raise the
            // remaining button. The raise adds to the parent's current local position, which
            // Refresh has just saved.
            if (m_CurMsgBoxItem.CurMsgBoxInfo.m_bSingleBtn)
            {
                m_OptionOpenObj.gameObject.SetActive(false);

                Vector3 backgroundSize = m_OriginalScale;
                backgroundSize.y -= m_CutSize;
                m_BackgroundSprite.transform.localScale = backgroundSize;

                Vector3 optionParentLocalPostion = m_OptionParentTran.transform.localPosition;
                optionParentLocalPostion.y += m_OptionOpenParentAddSize;
                m_OptionParentTran.transform.localPosition = optionParentLocalPostion;
            }
            else
            {
                // The two-button layout brings back the open button and the full background scale,
                // but leaves the parent where RefreshPosition put it.
                m_OptionOpenObj.gameObject.SetActive(true);
                m_BackgroundSprite.transform.localScale = m_OriginalScale;
            }
        }
    }
}
