/*
 * Runs the vehicle page of the handbook: a type filter drop-down, a grid of vehicle entries and a
 * full-screen preview of player models riding the chosen vehicle. Awake builds the drop-down
 * options from the vehicle type enum, and OnShow resets the filter and fills the grid with every
 * type. A grid item calls FullShowPlayer, which stores the chosen vehicle and starts the
 * CreateShowPlayer coroutine. That coroutine creates one or two player models at the position
 * registered in OnEnable, hands the first model to the full-screen viewer, mounts the vehicle and
 * adds the passenger animation. While the page is enabled, animation sync messages are replayed on
 * both models, and OnHide stops the coroutine and destroys the models.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic.ObjectPosition;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Common.Messengers;

public class HandbookUI_VehicleCtrl : MonoBehaviour, IUISearchHandler
{
	[SerializeField]
	private OverlappedGrid mOverlapgrid;
	
	[SerializeField]
	private PopListPanel mPopListPanel;
	
	[SerializeField]
	private GameObject mPlayerLoading;
	[SerializeField]
	private Vector3 mPlayerCameraPos = Vector3.zero;
	[SerializeField]
	private float mFiled = 28;
	
	private HandbookUI_Ctrl m_MainUICtrl;
	
	private FullScreen_FullShowPlayer mFullShowPlayer;
    private PlayerBase mNpcOne;
    private PlayerBase mNpcTwo;
	private CoroutineHelper mShowPlayerCortinue;
	private VehicleInfo mVehicleInfo = null;
	
	private Vector3 m_v3RegistPos = Vector3.zero;
	
	PrideLor.Client.Data.Handbook.CHandbookVehicleInfo mHandbookVehicleInfo;
	private List<CHandbookVehicleInfo> mHandbookVehicleInfoList;
	
	private Dictionary<int,string> m_dicTabs;
	
	/// <summary>
	/// Created once and reused, so every FullShowPlayer call drives the same helper bound to
	/// CreateShowPlayer.
	/// </summary>
	CoroutineHelper ShowPlayerCortinue
	{
		get
		{
            if (mShowPlayerCortinue == null)
            {
                mShowPlayerCortinue = new CoroutineHelper(this,CreateShowPlayer);
            }
            return mShowPlayerCortinue;
		}
	}
	void Awake()
	{
		m_dicTabs = new Dictionary<int, string>();
		string tabName = null;
        string languageKey = null;
        // Walks each vehicle type from All up to, but not including, Max. When a type's key has no
        // tip text, GetTipsContent returns the key itself and that type is left out, so the
        // dictionary's int keys can have gaps.
        for (EHankbookVehicleType i = EHankbookVehicleType.All; i < EHankbookVehicleType.Max; i++)
        {
            languageKey = string.Intern("Handbook_") + i.ToString();
            tabName = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(languageKey);
            if (tabName == languageKey)
            {
                continue;
            }
            m_dicTabs.Add((int)i, tabName);
        }
    }
    void OnEnable()
    {
        // The registered position is kept both to place the preview models and to release the same
        // value in OnDisable.
        m_v3RegistPos = ObjectPositionData.RegistModelPosition();
		// Added on enable and removed on disable, so sync messages reach this page only while it
		// is active.
		Messenger<uint,byte>.AddListener("SYNC_VEHICLE_PASSENGER_ANIMATION",SyncVehiclePassengerAni);
    }
    void OnDisable()
    {
        ObjectPositionData.UnRegistModelPosition(m_v3RegistPos);
		Messenger<uint,byte>.RemoveListener("SYNC_VEHICLE_PASSENGER_ANIMATION",SyncVehiclePassengerAni);
    }
	public void OnInit(HandbookUI_Ctrl ctrl,FullScreen_FullShowPlayer fullShowPlayer)
	{
		m_MainUICtrl = ctrl;
		mFullShowPlayer = fullShowPlayer;
		// Vehicle handbook data is prepared once during init, and the page then stays hidden until
		// OnShow.
		HandbookInfoMgr.InitHandbookVehicleData();
		gameObject.SetActive(false);
	}
	
	public void OnShow()
	{
		gameObject.SetActive(true);
		if (mPopListPanel != null)
		{
			// Resets the selection to the first option before the options are assigned, while
			// RefreshUI below shows all types.
			mPopListPanel.CurIndex = 0;
			mPopListPanel.OptionDic = m_dicTabs;
		}
		RefreshUI(EHankbookVehicleType.All);
	}
	
	public void OnHide()
	{
		// Stops the preview coroutine first, so it does not keep building models that are about to
		// be destroyed.
		ShowPlayerCortinue.StopCoroutine();
		mVehicleInfo = null;
		mHandbookVehicleInfo = null;
		
		DestroyPlayer(mNpcOne);
		DestroyPlayer(mNpcTwo);
		
		gameObject.SetActive(false);
	}
	
	public void FullShowPlayer(CHandbookVehicleInfo handbookVehicleInfo , VehicleInfo vehicleInfo)
	{
		mHandbookVehicleInfo = handbookVehicleInfo;
		mVehicleInfo = vehicleInfo;
		ShowPlayerCortinue.StartCoroutine(true);
	}
	
	void OnChangeBranchTaskType(int index)
	{
		// The drop-down index is cast directly to the vehicle type, matching the int keys stored
		// in m_dicTabs.
		RefreshUI((EHankbookVehicleType)index);
	}
	
    void OnClickClose()
    {
        OnHide();
    }
    void OnClickSearch()
    {
		m_MainUICtrl.SearchItem(this);
    }
	
	void RefreshUI(EHankbookVehicleType type)
	{
		mHandbookVehicleInfoList = HandbookInfoMgr.GetHandbookVehicleByType(type);
		if(mOverlapgrid != null)
		{
			// A null lookup result is replaced by an empty list, so the grid is cleared and
			// OnSearchName still has a list to filter.
			if(mHandbookVehicleInfoList == null)
				mHandbookVehicleInfoList = new List<CHandbookVehicleInfo>();
			mOverlapgrid.RefreshGrid(mHandbookVehicleInfoList, this, null);
		}
	}
	
	IEnumerator CreateShowPlayer()
	{
		// The loading indicator stays on for the whole coroutine and is turned off at the end,
		// even when no vehicle is set.
		UIUtils.SetActive(mPlayerLoading, true);
		if(mVehicleInfo != null)
		{
			IEnumerator itor = null;
            bool isBoy = CommonLogic.GetMainPlayerSexType() == Sex_Type.Male;
            // Each model is created only once and then reused across previews. The CreatePhysics
            // enumerator is pumped here, advancing one step per frame, instead of being started as
            // a separate coroutine.
            if(mNpcOne == null)
			{
				// The two models get distinct role ids, uint.MaxValue and uint.MaxValue - 1.
				mNpcOne = CreatePlayer(isBoy, uint.MaxValue, "NpcOne");
                itor = mNpcOne.CreatePhysics(false, PrideLor.Client.Common.PhysicsType.Player);
				while (itor.MoveNext ())
				{
					yield return null;
				}
				mNpcOne.cachedTransform.position = m_v3RegistPos;
			}
            // A vehicle with more than one passenger seat gets a second model; otherwise a second
            // model left from an earlier preview is destroyed.
            if (mVehicleInfo.m_nMaxPassenger > 1)
            {
                if (mNpcTwo == null)
                {
                    //创建乘客
                    mNpcTwo = CreatePlayer(isBoy, uint.MaxValue - 1, "NpcTwo");
                    itor = mNpcTwo.CreatePhysics(false, PrideLor.Client.Common.PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    mNpcTwo.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.Interaction;
                    mNpcTwo.ChangeCurrentLayer(PrideLor.Client.Common.GameLayer.Player_UI, PrideLor.Client.Common.GameLayer.Player);
                    mNpcTwo.cachedTransform.position = m_v3RegistPos;
                }
            }
            else
            {
                DestroyPlayer(mNpcTwo);
            }
			if(mFullShowPlayer != null)
			{
				//替身全屏展示之前调这个方法
                Vector3 cameraPos = mPlayerCameraPos;
                // The handbook entry's own camera position overrides the serialized default when
                // the entry has one initialised.
                if (mHandbookVehicleInfo != null && mHandbookVehicleInfo.IsCameraPosInit)
                {
                    cameraPos = mHandbookVehicleInfo.CameraInitPos;
                }
                AllPlayBase tempAllBase = new AllPlayBase(mNpcOne, null);
				mFullShowPlayer.ShowPlayer(tempAllBase, FullBack, PlayerStyleType.Handbook, 1, cameraPos,mFiled);

                // The first model's PlayMaker FSMs are filtered through CollectPlayMaker with
                // "_ShowTime" and handed to the viewer's show-time area.
                PlayMakerFSM[] fsms = mNpcOne.GetComponentsInChildren<PlayMakerFSM>();
                List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();
                GlobalFunc.CollectPlayMaker(fsms, fsmList, "_ShowTime");
                mFullShowPlayer.InitShowTimeArea(fsmList);
            }
			// The vehicle is loaded onto the first model only after the model has been handed to
			// the viewer.
			itor = mNpcOne.LoadVehicleAsync(mVehicleInfo.m_nVehicleID, false);
			while (itor.MoveNext ())
			{
				yield return null;
			}
            //同步动作
            if (mNpcTwo != null)
            {
                // The passenger's vehicle animation is added only after the vehicle has finished
                // loading.
                itor = mNpcTwo.RoleStyle.AddVehicleAnimationWithInfo(mNpcTwo.RoleAttr.RoleID, 1, mVehicleInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
		}
        UIUtils.SetActive(mPlayerLoading, false);
    }
    PlayerBase CreatePlayer(bool isBoy, uint roleId,string roleName)
    {
        BriefAttr tempAttr = new BriefAttr();
        tempAttr.m_bIsBoy = isBoy;
        tempAttr.m_strRoleName = roleName;
		tempAttr.m_nRoleID = roleId;
        PlayerBase newPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(tempAttr, true, null, null);
        return newPlayer;
    }
    void DestroyPlayer(PlayerBase player)
    {
        if (player != null)
        {
            player.DestroyPlayerImmediate();
            player = null;
        }
    }
	void FullBack()
	{
		
	}
	
	/// <summary>
	/// ownerID is not used: every sync message drives both preview models.
	/// </summary>
	void SyncVehiclePassengerAni(uint ownerID,byte moveState)
	{
		SyncPlayerAnimation(mNpcOne,moveState);
		SyncPlayerAnimation(mNpcTwo, moveState);
	}
	void SyncPlayerAnimation(PlayerBase player,byte moveState)
	{
		if(player != null && player.RoleStyle != null)
		{
			player.RoleStyle.PlayMoveAnimation((AniMoveState)moveState);
		}
	}
	public ESerchUIUseAddress SerchUIUseAddress { get { return ESerchUIUseAddress.HandBook; } }
	public void OnSearchName(string itemName)
	{
		// Blank or whitespace-only text leaves the grid unchanged. Any other text is matched
		// untrimmed and case-sensitively with Contains.
		if (string.IsNullOrEmpty(itemName.Trim()))
			return;
		if(mHandbookVehicleInfoList == null)
			return;
		List<CHandbookVehicleInfo> newInfo = new List<CHandbookVehicleInfo>();
		// Only the list of the currently selected type is filtered, and that list is kept intact
		// for the next search.
		for(int i = 0; i < mHandbookVehicleInfoList.Count; ++i)
		{
			if(mHandbookVehicleInfoList[i].VehicleName.Contains(itemName))
			{
				newInfo.Add(mHandbookVehicleInfoList[i]);
			}
		}
		if(mOverlapgrid != null)
		{
			mOverlapgrid.RefreshGrid(newInfo, this, null);
		}
	}
	
	public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
	{
		
	}
	
	public List<EItemSearchFilter> GetFilterList()
	{
         // No attribute filters are offered for vehicles.
         return new List<EItemSearchFilter>();
	}
}
