/*
 * One slot of the child home window: it shows a child's name, gender and bring-out state, builds
 * the child's model at an anchor, and handles the slot's buttons. ChildHomeCtrl calls SetChildInfo
 * with the attributes and itself as owner, then calls ChangePos; SetChildInfo redraws the labels
 * and starts a coroutine that builds the model behind a loading overlay. Server replies for
 * bring-out, attribute sync and renaming update CurrentAttr or redraw the slot. Clicks send
 * bring-out or send-away requests, open the dress-up bag through the owner, or show the rename
 * panel. ClearBaseData releases the child and drops the references when the owner finds the child
 * gone.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using System.Collections;
using UnityEngine;

/// <summary>
/// 孩子操作
/// </summary>
public class ChildOperateBase : NetMonoBehaviour
{
    [SerializeField]
    private UILabel m_ChildName;

    [SerializeField]
    private UISprite m_ChildGender;

    /// <summary>
    /// 带出状态
    /// </summary>
    [SerializeField]
    private UILabel m_OutState;

    [SerializeField]
    private UISprite m_OutBtnSprite;

    [SerializeField]
    private UISprite m_InBtnSprite;

    [SerializeField]
    private UIImageButton m_OutBtn;

    [SerializeField]
    private ChangeChildName m_ChildChangeNameObj;

    [SerializeField]
    private Transform m_childPos;

    [SerializeField]
    private int m_CameraLevel;

    [SerializeField]
    private GameObject m_Loading;

    [SerializeField]
    private GameObject m_Blocking;
    

    [SerializeField]
    private GameObject m_Child_Back;
    

    private uint m_CurrentChildId;

    /// <summary>
    /// Created on the first SetChildInfo call with a child and reused on later calls.
    /// </summary>
    private CoroutineHelper m_CreatModel;

    /// <summary>
    /// 当前Attr属性
    /// </summary>
    public ChildAttr CurrentAttr { get; private set; }

    /// <summary>
    /// 模型控制
    /// </summary>
    public NewChild NewChild { get { return m_operateNewChild; } }

    /// <summary>
    /// 控制器
    /// </summary>
    private ChildHomeCtrl m_HomeCtrl;

    private PlayerBase m_MainPlayer;

    /// <summary>
    /// Set by SetChildInfo when it gets a child and set to null by ClearBaseData; CreateChildModel
    /// reads it.
    /// </summary>
    private NewChild m_operateNewChild;

    void Start()
    {
        // Every slot registers these handlers itself, so each slot receives every reply; the out
        // and rename handlers only act on a matching ChildID.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestOutOrNotRes, RefreshOutButton);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynChildAttrInfo, RefreshButtonSyn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChildNameRes, OnChangeChildNameRes);
    }

    /// <summary>
    /// 修正镜头偏移
    /// </summary>
    public void ChangePos(Camera backCamera, Camera mainCamera)
    {
        if (backCamera != null && m_Child_Back != null)
        {
            // The back object's world position goes through the back camera to a screen point,
            // then through the UI camera back to the world; z is set to 0 so the widget stays on
            // the UI plane.
            Vector3 screenPoint = backCamera.WorldToScreenPoint(m_Child_Back.transform.position);
            Vector3 worldPoint = mainCamera.ScreenToWorldPoint(screenPoint);
            worldPoint.z = 0;
            transform.position = worldPoint;
        }
    }

    #region Message handle

    private void OnChangeChildNameRes(GameMsgBase Msg)
    {
        GameMsg_S2C_ChangeChildNameRes msgInfo = Msg as GameMsg_S2C_ChangeChildNameRes;
        if (msgInfo != null)
        {
            // On code 0 only the slot holding the renamed child updates; any other code shows the
            // tip keyed by the code, for example 2 gives "ChildChnageName_Error_2". The rename
            // panel is hidden in both cases.
            if (msgInfo.m_requestRes == 0)
            {
                if (CurrentAttr != null && CurrentAttr.ChildID == msgInfo.m_ChildID)
                {
                    CurrentAttr.StrChildName = msgInfo.m_strChildName;
                    Debug.Log("m_CurrentAttr.StrChildName==" + CurrentAttr.StrChildName);
                    RefreshChildName();
                }
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ChildChnageName_Error_" + msgInfo.m_requestRes.ToString()));
            }
            UIUtils.SetActive(m_ChildChangeNameObj, false);
        }
    }

    private void RefreshOutButton(GameMsgBase Msg)
    {
        GameMsg_S2C_RequestOutOrNotRes msgInfo = Msg as GameMsg_S2C_RequestOutOrNotRes;
        if (msgInfo != null && msgInfo.m_requestRes == 0)
        {
            ChildAttr child;
            for (int i = 0; i < msgInfo.m_RefreshAttr.Count; i++)
            {
                child = msgInfo.m_RefreshAttr[i];
                // A cleared slot has no CurrentAttr and ignores this reply.
                if (child != null && CurrentAttr != null && child.ChildID == CurrentAttr.ChildID)
                {
                    RefreshOutInfo();
                }
            }
        }
    }

    /// <summary>
    /// 刷新孩子属性
    /// </summary>
    private void RefreshButtonSyn(GameMsgBase Msg)
    {
        GameMsg_S2C_SynChildAttrInfo msg = Msg as GameMsg_S2C_SynChildAttrInfo;
        if (msg != null)
        {
            // Each slot that receives the sync passes the same attributes to ChildData, and only
            // the ChildSyncOut type redraws this slot's bring-out state.
            ChildData.SynRefreshChildAtte(msg.m_RefreshAttr);

            if (msg.m_SynType == (byte)EMD_Child_Sync_Type.ChildSyncOut)
            {
                RefreshOutInfo();
            }
        }
    }

    #endregion

    /// <summary>
    /// 设置孩子属性
    /// </summary>
    public void SetChildInfo(ChildAttr attr, ChildHomeCtrl ctrl)
    {
        CurrentAttr = attr;
        m_HomeCtrl = ctrl;
        // Labels are drawn before the model is built; with a null attr, InitShowUI does nothing.
        InitShowUI();
        if (attr != null)
        {
            m_operateNewChild = ChildData.CreateNewChild(attr);
            m_operateNewChild.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.Player); 

            if (m_CreatModel == null)
            {
                m_CreatModel = new CoroutineHelper(this, CreateChildModel);
            }
		
            // Restarted on every call with a child, so rebinding a slot builds the model again.
            m_CreatModel.StartCoroutine(true);
        }
    }
    /// <summary>
    /// 初始化界面显示
    /// </summary>
    public void InitShowUI()
    {
        if (CurrentAttr != null)
        {
            UIUtils.SetActive(m_ChildChangeNameObj, false);
            UIUtils.LabelShow(m_ChildName, CurrentAttr.StrChildName);
            // Captured here because RefreshOutInfo and OnClickOut compare the bring-out id with
            // this player's role id.
            m_MainPlayer = CommonLogicData.MainPlayer;
            string g = (CurrentAttr.IsBoy ? "g_sex_icon_boy" : "g_sex_icon_girl");
            UIUtils.SpriteShow(m_ChildGender, g);
            RefreshOutInfo();
        }
    }

    /// <summary>
    /// 刷新名称
    /// </summary>
    private void RefreshChildName()
    {
        // There is no null check here; the only caller has already matched CurrentAttr by ChildID.
        UIUtils.LabelShow(m_ChildName, CurrentAttr.StrChildName);
    }

    /// <summary>
    /// 刷新Loading状态
    /// </summary>
    private void SetLoading(bool isLoading)
    {
        // The overlay and the input blocker turn on and off together, and ChildData gets the same
        // flag for this model.
        UIUtils.SetActive(m_Loading, isLoading);
        UIUtils.SetActive(m_Blocking, isLoading);
        ChildData.SetLoading(m_operateNewChild, isLoading);
    }

    private IEnumerator CreateChildModel()
    {
        SetLoading(true);
        if (m_operateNewChild != null)
        {
            // The nested build enumerator is stepped by hand, one frame per step, and its yielded
            // values are discarded.
            IEnumerator itor = m_operateNewChild.CreateChildPhysics(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_operateNewChild.SetChildStyleState(ChildStageState.Normal, ChildStateType.Stand);
            // Once the build is done, the model is set to the normal standing state and placed at
            // the slot's anchor.
            m_operateNewChild.cachedTransform.position = m_childPos.position;
            m_operateNewChild.cachedTransform.rotation = m_childPos.rotation;
        }
        // With no model, the loading flag turns on and off in the same frame.
        SetLoading(false);
    }

    /// <summary>
    /// 刷新带出状态
    /// </summary>
    private void RefreshOutInfo()
    {
        if (CurrentAttr == null)
        {
            return;
        }
        // A BringOutID above 0 means the child is out. If it equals the main player's role id, the
        // player's own name and the "in" sprite are shown with the button enabled; for any other
        // id the couple name is shown and the button is disabled.
        if (CurrentAttr.BringOutID > 0)
        {
            string strName = null;
            if (m_MainPlayer != null && m_MainPlayer.RoleAttr != null)
            {
                strName = CurrentAttr.BringOutID == m_MainPlayer.RoleAttr.RoleID ? m_MainPlayer.RoleAttr.RoleName : CoupleData.m_MyCoupleInfo.m_CoupleName;
            }
            UIUtils.LabelShow(m_OutState, "Child_Home_OutTips", strName);
            if (CurrentAttr.BringOutID == m_MainPlayer.RoleAttr.RoleID)
            {
                UIUtils.SetButtonEnable(m_OutBtn, true);
                UIUtils.SetActive(m_OutBtnSprite, false);
                UIUtils.SetActive(m_InBtnSprite, true);
            }
            else
            {
                UIUtils.SetButtonEnable(m_OutBtn, false);
                UIUtils.SetActive(m_OutBtnSprite, true);
                UIUtils.SetActive(m_InBtnSprite, false);
            }
            UIUtils.SetActive(m_OutState, true);
        }
        else
        {
            // A child that is not out gets an enabled button showing the "out" sprite and no state
            // label.
            UIUtils.SetButtonEnable(m_OutBtn, true);
            UIUtils.SetActive(m_OutBtnSprite, true);
            UIUtils.SetActive(m_InBtnSprite, false);
            UIUtils.SetActive(m_OutState, false);
        }
    }

    #region Click Events

    /// <summary>
    /// 打开孩子装扮背包
    /// </summary>
    void OnClickDressUP()
    {
        if (m_HomeCtrl != null)
        {
            m_HomeCtrl.OpenBagByDressUp(CurrentAttr);
        }
    }

    /// <summary>
    /// 带出
    /// </summary>
    void OnClickOut()
    {
        // type is worked out before the send and captured by the fill lambda.
        byte type = 0;
        if (CurrentAttr == null)
        {
            return;
        }
        if (m_MainPlayer == null || m_MainPlayer.RoleAttr == null)
        {
            return;
        }
        // A child brought out by someone else sends nothing, which matches the disabled button.
        if (CurrentAttr.BringOutID != 0 && CurrentAttr.BringOutID != m_MainPlayer.RoleAttr.RoleID)
        {
            return;
        }
        // A BringOutID of 0 asks to bring the child out; the player's own id asks to bring it back
        // in.
        if (CurrentAttr.BringOutID == 0)
        {
            type = (byte)EMD_Child_Request_Type.Request_Out;
        }
        else
        {
            type = (byte)EMD_Child_Request_Type.Request_In;
        }
        MsgSender.SendMsg<GameMsg_C2S_RequestOutOrNot>(
	                (GameMsg_C2S_RequestOutOrNot msg) =>
						{
		                    // CurrentAttr is read when the message is filled, so a slot cleared by
		                    // then sends no child id.
		                    if (msg != null && CurrentAttr != null)
		                    {
		                        msg.m_ChildID = CurrentAttr.ChildID;
		                        msg.m_Type = type;
		                    }
						}
	                , GameMsgType.MSG_S2C_RequestOutOrNotRes
                    );
    }

    /// <summary>
    /// 送走
    /// </summary>
    void OnClickSentAway()
    {
        string content = SystemTips.GetTipsContent("Child_Home_SentAway");
        // The request is sent only after Yes; ChildHomeCtrl handles the reply and redraws its
        // slots.
        TipsBoxControl.ShowYesNoTipsBox(content, SentAwayChild);
    }

    private void SentAwayChild()
    {
        MsgSender.SendMsg<GameMsg_C2S_SendAwayChild>(
	                (GameMsg_C2S_SendAwayChild msg) =>
						{
		                    if (msg != null && CurrentAttr != null)
		                    {
		                        msg.m_ChildID = CurrentAttr.ChildID;
		                    }					
						}
	                , GameMsgType.MSG_S2C_SendAwayChildRes
                    );
    }

    /// <summary>
    /// 更改名字
    /// </summary>
    void OnChangeName()
    {
        // The panel gets the current attributes to edit, and OnChangeChildNameRes hides it when
        // the reply arrives.
        UIUtils.SetActive(m_ChildChangeNameObj, true);

        if (m_ChildChangeNameObj != null)
        {
            m_ChildChangeNameObj.InitChangeName(CurrentAttr);
        }
    }

    #endregion

    /// <summary>
    /// 清理本地属性
    /// </summary>
    public void ClearBaseData()
    {
        // The child is released through ChildData while CurrentAttr still points to it, and the
        // references are cleared after that.
        ChildData.ReleaseChild(CurrentAttr);
        m_operateNewChild = null;
        CurrentAttr = null;
        m_MainPlayer = null;
    }
}
