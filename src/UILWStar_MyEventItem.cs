/*
 * Drives one row in the list of privilege events aimed at the player: it shows the privilege name,
 * the sender, the event text, the sender's title and photo, and decides which action buttons are
 * visible. InitItem does the fill work. Three handlers then run in a fixed order, so the party and
 * music/dance rules overwrite the default button layout for their own IDs. The photo loads through
 * a lazily built coroutine helper. OnHideItem must stop that helper and release the title when the
 * row is recycled. The click handlers send network requests keyed by the privilege ID and the
 * sender's role ID.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;

public class UILWStar_MyEventItem : DragpanelItem
{
    #region 属性
    /// <summary>
    /// Builds the helper on first use, bound to LoadPhoto, and reuses the same instance afterwards.
    /// This lets InitItem and OnHideItem start and stop one shared coroutine.
    /// </summary>
    private CoroutineHelper PhotoCoroutine
    {
        get
        {
            mFillDataCoroutine = mFillDataCoroutine ?? new CoroutineHelper(this, LoadPhoto);
            return mFillDataCoroutine;
        }
    }
    #endregion

    #region Member Variable
    [SerializeField] private UILabel mLabelName;
    [SerializeField] private UILabel mLabelPlayerName;
    [SerializeField] private UILabel mLabelContent;
    [SerializeField] private Glob_UIPhoto mPhoto;
    [SerializeField] private UISprite mSpriteSex;
    [SerializeField] private UIImageButton mImgaeBtnClear;
    [SerializeField] private UIImageButton mImageBtnResponse;
    [SerializeField] private UIImageButton mImageBtnJoin;
    [SerializeField] private UIImageButton mImageBtnView;
    [SerializeField] private UIImageButton mImageBtnViewSingle;
    [SerializeField] private UIImageButton mImageBtnClearSingle;
    /// <summary>
    /// Title display widget. ShowTitle fills it and OnHideItem releases it.
    /// </summary>
    [SerializeField]
    private HornUIParam mTitleShow;
    [SerializeField]
    private float mTtileScale = 1f;
    #endregion

    #region Time Variable
    private CoroutineHelper mFillDataCoroutine;
    #endregion
    private BeUsedPrivilegeInfo mBeUsedPrivilegeInfo;
    private UILWStar_PrivilegeMy mControl;

    /// <summary>
    /// The control reference is kept so the join and view clicks can tell the owning panel which
    /// privilege and entry are being acted on. If the info is null, only the single clear button is
    /// hidden and the rest of the row keeps its previous state.
    /// </summary>
    public void InitItem(BeUsedPrivilegeInfo beUsedPrivilegeInfo, UILWStar_PrivilegeMy control)
    {
        mBeUsedPrivilegeInfo = beUsedPrivilegeInfo;
        mControl = control;

        // Hidden up front. Every SetButtonState call in this class also passes false for it, so it
        // stays hidden for every privilege type.
        UIUtils.SetActive(mImageBtnClearSingle, false);

        if(mBeUsedPrivilegeInfo != null)
        {
            var privilegeInfo = StaticData.LWStarDataMgr.GetPrivilegeInfoByID(mBeUsedPrivilegeInfo.PrivilegeID);
            if(privilegeInfo != null)
            {
                UIUtils.LabelShow(mLabelName, privilegeInfo.Name);    
            }
            
            UIUtils.LabelShow(mLabelPlayerName, mBeUsedPrivilegeInfo.PersonDetail.RoleName);
            var lotteryInfo = LWStarData.GetLotteryInfo(beUsedPrivilegeInfo.LotteryIndex);
            // The event text is formatted with the sender's role name and the lottery's maximum
            // join count. When no lottery info exists for the index, the count falls back to 1.
            UIUtils.LabelShow(mLabelContent, privilegeInfo.Event, mBeUsedPrivilegeInfo.PersonDetail.RoleName, lotteryInfo == null ? 1 : lotteryInfo.MaxJoinNum);
            
             // The order matters. HandleNormalEvent sets the default layout, and the two later
             // handlers overwrite the visibility only for the IDs they match.
             HandleNormalEvent(mBeUsedPrivilegeInfo.PrivilegeID, mBeUsedPrivilegeInfo.HasUsed);
             HandlePartyEvent(mBeUsedPrivilegeInfo.PrivilegeID);
             HandleMusic_DanceEvent(mBeUsedPrivilegeInfo.PrivilegeID);

            ShowTitle();

            PhotoCoroutine.StartCoroutine(true);
        }
    }

	public override void OnHideItem()
    {
		PhotoCoroutine.StopCoroutine();
        if (mTitleShow != null)
        {
            mTitleShow.Release();
        }
    }
	
	/// <summary>
	/// Steps the photo loader's enumerator by hand and waits one frame per step. Values the inner
	/// enumerator yields are ignored, so only the frame pacing is kept.
	/// </summary>
	IEnumerator LoadPhoto(){
        if (mPhoto != null && mBeUsedPrivilegeInfo != null){
			var itor = mPhoto.LoadPhoto(mBeUsedPrivilegeInfo.PersonDetail.RoleID, (Sex_Type)mBeUsedPrivilegeInfo.PersonDetail.Sex, PhotoType.Small);
			while (itor.MoveNext()){
				yield return null;
			}
        }
	}
    #region Handle Event
    private void HandleNormalEvent(byte privilegeID, bool hasUsed)
    {
        // Any privilege ID in the byte range from Party to Steps, inclusive, keeps the layout
        // chosen by the later handlers. Only IDs outside that range get the response-and-clear
        // layout.
        if(privilegeID >= (byte) ELWStarConfigPrivilegeType.Party&& privilegeID <= (byte)ELWStarConfigPrivilegeType.Steps)
        {
            return;
        }
        
        SetButtonState(true, true, false, false, false, false);
        // The response button is enabled when the current charm level unlocks the privilege, or
        // when the player still has a use count for it. Either condition is enough.
        var isUnLock = StaticData.LWStarDataMgr.IsPrivilegeUnLock(LWStarData.CharmLevel, privilegeID);
        isUnLock |= LWStarData.IsHaveUseCount(privilegeID);
        UIUtils.SetButtonEnable(mImageBtnResponse, isUnLock);
    }

    private void HandlePartyEvent(byte privilegeID)
    {
        // A party or a lottery draw has three states. The sender sees only the single view button.
        // Another player who has joined sees the join button disabled plus the view button.
        // Another player who has not joined sees the clear and join buttons.
        if (privilegeID == (byte)ELWStarConfigPrivilegeType.Party ||
            privilegeID == (byte) ELWStarConfigPrivilegeType.LotteryDraw)
        {
            if (mBeUsedPrivilegeInfo.IsSender(CommonLogicData.MainPlayerID))
            {
                SetButtonState(false, false, false, false, true, false);
            }
            else
            {
                UIUtils.SetButtonEnable(mImageBtnJoin, !mBeUsedPrivilegeInfo.HasJoin);
                if (mBeUsedPrivilegeInfo.HasJoin)
                {
                    SetButtonState(false, false, true, true, false, false);
                }
                else
                {
                    SetButtonState(false, true, true, false, false, false);
                }
            }
        }
    }

    private void HandleMusic_DanceEvent(byte privilegeID)
    {
        if (privilegeID == (byte) ELWStarConfigPrivilegeType.Music ||
            privilegeID == (byte) ELWStarConfigPrivilegeType.Steps)
        {
            SetButtonState(false, false, false, false, false, false);
        }
    }
    #endregion
    /// <summary>
    /// Looks up the sender's title by its ID. When no title matches, the widget is released, so a
    /// recycled row never shows the previous sender's title.
    /// </summary>
    private void ShowTitle()
    {
        if(mTitleShow == null)
        {
            return;
        }

        if (mBeUsedPrivilegeInfo.PersonDetail != null)
        {
            var info = StaticData.TitleDataMgr.GetTitleInfoByID(mBeUsedPrivilegeInfo.PersonDetail.TitleId);
            if(info != null)
            {
                mTitleShow.ShowTitle(info.m_UIIconName, info.m_TitleEffectWidth, mTtileScale);
                
            }
            else
            {
                mTitleShow.Release();
            }
            
        }        
    }
    #region 设置按钮显示状态
    /// <summary>
    /// 设置按钮显示状态
    /// </summary>
    private void SetButtonState(bool isResponse, bool isClear, bool isJoin, bool isView, bool isShowSingleView, bool isShowSingleClear)
    {
        UIUtils.SetActive(mImageBtnResponse, isResponse);
        UIUtils.SetActive(mImgaeBtnClear, isClear);
        UIUtils.SetActive(mImageBtnJoin, isJoin);
        UIUtils.SetActive(mImageBtnView, isView);
        UIUtils.SetActive(mImageBtnViewSingle, isShowSingleView);
        UIUtils.SetActive(mImageBtnClearSingle, isShowSingleClear);
    }
    #endregion
    #region 发送请求
    /// <summary>
    /// Asks the server to delete this event, identified by privilege ID and the sender's role ID.
    /// </summary>
    private void OnClickClearBtn()
    {
        if (mBeUsedPrivilegeInfo != null)
        {
            LWStarMsgSender.SendDeleteEventReq(mBeUsedPrivilegeInfo.PrivilegeID, mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
    }
    
    private void OnClickReplyBtn()
    {
        if (mBeUsedPrivilegeInfo != null)
        {
            // Replies by using the same privilege back toward the sender's role ID.
            LWStarMsgSender.SendUsePrivilege(mBeUsedPrivilegeInfo.PrivilegeID, mBeUsedPrivilegeInfo.PersonDetail.RoleID, 0, true);
        }
    }

    /// <summary>
    /// Stores the privilege ID and the entry on the owning panel before sending. A join request
    /// goes out only for a party or a lottery draw. Any other ID sends nothing.
    /// </summary>
    private void OnClickJoinBtn()
    {
        if (mBeUsedPrivilegeInfo != null)
        {
            if (mControl != null)
            {
                mControl.SetCurCheckPrivilegeId(mBeUsedPrivilegeInfo.PrivilegeID);
                mControl.SetBeUsedPrivilegeInfo(mBeUsedPrivilegeInfo);
            }

            if (mBeUsedPrivilegeInfo.PrivilegeID == (byte)ELWStarConfigPrivilegeType.Party)
            {
                LWStarMsgSender.SendJoinPartyReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
            }
            else if (mBeUsedPrivilegeInfo.PrivilegeID == (byte)ELWStarConfigPrivilegeType.LotteryDraw)
            {
                LWStarMsgSender.SendJoinLotteryReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
            }
        }
    }
    /// <summary>
    /// Records the checked privilege and then sends the view request that matches its type. Any
    /// privilege other than a lottery draw or a party sends no request.
    /// </summary>
    private void OnClickViewBtn()
    {
        if (mControl != null)
        {
            mControl.SetCurCheckPrivilegeId(mBeUsedPrivilegeInfo.PrivilegeID);
        }
        if (mBeUsedPrivilegeInfo.PrivilegeID == (byte)ELWStarConfigPrivilegeType.LotteryDraw)
        {
            LWStarMsgSender.SendLotteryViewReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
        else if (mBeUsedPrivilegeInfo.PrivilegeID == (byte)ELWStarConfigPrivilegeType.Party)
        {
            LWStarMsgSender.SendViewPartyReq(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
    }
    /// <summary>
    /// Opens the sender's info card, but only when both the entry and its person details exist.
    /// </summary>
    private void OnClickHeadBtn()
    {
        if (mBeUsedPrivilegeInfo != null && mBeUsedPrivilegeInfo.PersonDetail != null)
        {
            MainLogic.RequestViewInfocard(mBeUsedPrivilegeInfo.PersonDetail.RoleID);
        }
    }
    #endregion
}
