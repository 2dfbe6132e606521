/*
 * Drives one magic-array panel. Init fills the title, description, preview sprite, owned currency
 * and prices from a MagicArrayInfo, and can start a coroutine that builds up to two preview
 * avatars, then an optional vehicle or couple animation. OnUpdate, called by the owning window,
 * ticks the free-call countdown, the duration label, the flashy component and the couple control.
 * Handlers registered in OnStart reset the free cooldown or refresh the currency. A messenger
 * listener, active only while enabled, syncs passenger animations. The avatar camera's far clip
 * stays collapsed until SetCameraToShow has been reached twice, once from creation and once from
 * creation or a passenger message; Hide stops creation and destroys both avatars.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Loader;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Transform;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;


/// <summary>
/// Registers itself with m_DragMoveComponent in OnStart.
/// </summary>
public class MagicArray_MainUIControl : MonoBehaviour, IDragMoveComponentHandler
{
	[SerializeField] private UILabel				m_labelTitle;
	[SerializeField] private UILabel				m_labelCountdown;
	[SerializeField] private UILabel				m_labelOwnCurrency;
	[SerializeField] private UISprite				m_spriteOwnCurrency;
	[SerializeField] private UILabel				m_labelFreeCD;
	[SerializeField] private UILabel				m_labelDescribe;
	[SerializeField] private UILabel				m_labelDiscount;
	[SerializeField] private UILabel				m_labelBuyOncePrice;
	[SerializeField] private UILabel				m_labelBuyTenPrice;
	[SerializeField] private GameObject				m_ObjDiscount;
	[SerializeField] private UIPlayerShow			m_PlayerShow;
	[SerializeField] private BoxCollider			m_colliderLeftBtn;
	[SerializeField] private BoxCollider			m_colliderRightBtn;
	[SerializeField] private GameObject				m_objCallOncePartical;
	[SerializeField] private TweenScale				m_tweenScaleContent;
	[SerializeField] private DragMoveComponent		m_DragMoveComponent;
	[SerializeField] private FlashyComponent		m_FlashyComponent;
	[SerializeField] private GameObject				m_PlayerLoading;
	[SerializeField] private UISprite				m_spritePreview;
	private MagicArray_ControlWnd					m_WndControl;
	private Glob_CoupleControl						m_GlobCoupleCtrl;
	private GameTime								m_GameTime;
	private GameTime								m_DurationGameTime;
	private MagicArrayInfo							m_CurMagicArray;
	/// <summary>
	/// Starts true and is cleared by Countdown once the cooldown is used up, so OnUpdate stops
	/// rewriting the free-call labels.
	/// </summary>
	private bool									m_isCountdown			= true;
	private ushort									m_nCurrentIndex;
	private CoroutineHelper							m_CoroutineCreatePlayer;
	private PlayerBase								m_PlayerMale;
	private PlayerBase								m_PlayerFemale;
	/// <summary>
	/// Counts readiness signals that gate the camera reveal; see SetCameraToShow.
	/// </summary>
	private EVehicleSyncState						m_eVehicleSyncState;
	/// <summary>
	/// Original farClipPlane of the cached avatar camera, captured when the camera is cached, so
	/// SetPlayerCameraPos can restore it after collapsing it to 0.1.
	/// </summary>
	private float									m_CameraFiled;
	private Camera									m_CachedPlayerCamera;
	/// <summary>
	/// Set true only in SetCameraToShow and reset at the start of CreatePlayer; SetPlayerCameraPos
	/// keeps the camera collapsed while it is false.
	/// </summary>
	private bool									m_IsFinishedCreatePlayer;
	/// <summary>
	/// Base preview sprite; arrays of type MbMagic use it with "_01" appended.
	/// </summary>
	[SerializeField] private string					m_strPreviewSprName		= "t_xymf_ljcc";
	[SerializeField] private Transform[]			m_NeedHideTrans;

	private enum EVehicleSyncState : byte
	{
		None,
		One,
		Second
	}

	/// <summary>
	/// False when no array is loaded; otherwise true once the free cooldown is zero or below.
	/// </summary>
	public bool IsFreeCall
	{
		get
		{
			return (m_CurMagicArray != null && m_CurMagicArray.m_nFreeChanceCD <= 0);
		}
	}

	/// <summary>
	/// Passes 2 here and 1 in ToPrevious to the window's InitMagicArrayInfo, which decides what the
	/// codes select.
	/// </summary>
	public void ToNext()
	{
		m_WndControl.InitMagicArrayInfo(2);
	}

	public void ToPrevious()
	{
		m_WndControl.InitMagicArrayInfo(1);
	}

	public bool IsMoving
	{
		get { return false; }
	}

	/// <summary>
	/// Added here and removed in OnDisable, so the handler is never registered twice across enable
	/// cycles.
	/// </summary>
	void OnEnable()
	{
		Messenger<uint, byte>.AddListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);
	}

	void OnDisable()
	{
		Messenger<uint, byte>.RemoveListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);
	}

	/// <summary>
	/// The three currency refresh messages all share OnRefreshMoney, which redraws only the balance
	/// for the current array's money type.
	/// </summary>
	public void OnStart(NetMsgObserver netObserver)
	{
		netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
		netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshMoney);
		netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshMoney);
		netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
		m_DragMoveComponent.Init(this, 2);
	}

	/// <summary>
	/// ShowDurationTime may clear m_CurMagicArray, after which Countdown and later frames do
	/// nothing until Init runs again.
	/// </summary>
	public void OnUpdate(float deltaTime)
	{
		if (m_isCountdown)
		{
			Countdown();
		}
		ShowDurationTime();
		m_FlashyComponent.OnUpdate(deltaTime);
		if (m_GlobCoupleCtrl != null)
		{
			m_GlobCoupleCtrl.OnUpdate(deltaTime);
		}
	}

	/// <summary>
	/// The coroutine helper and duration timer are created once and reused. With a null array, only
	/// the window and the reset tween and sync state are applied, and the labels keep their old
	/// text.
	/// </summary>
	public void Init(MagicArray_ControlWnd control, MagicArrayInfo curMagicArray, bool isInitPlayer)
	{
		m_tweenScaleContent.enabled = true;
		m_tweenScaleContent.Reset();

		// Restarting the sync state makes the two-step reveal in SetCameraToShow begin again for
		// the new array.
		m_eVehicleSyncState = EVehicleSyncState.None;

		if (m_CoroutineCreatePlayer == null)
		{
			m_CoroutineCreatePlayer = new CoroutineHelper(control, CreatePlayer);
		}

		m_WndControl = control;
		m_CurMagicArray = curMagicArray;
		if (m_DurationGameTime == null)
		{
			m_DurationGameTime = new GameTime();
		}
		if (m_CurMagicArray != null)
		{
			m_nCurrentIndex = m_CurMagicArray.m_nIndex;
			UIUtils.LabelShow(m_labelTitle, m_CurMagicArray.m_strTitle);
			UIUtils.LabelShow(m_labelDescribe, m_CurMagicArray.m_strContent);
			string strPreviewSprName = string.Intern(m_strPreviewSprName);
			if (m_CurMagicArray.MagicType == MagicType.MbMagic)
			{
				strPreviewSprName = string.Intern(m_strPreviewSprName + "_01");
			}
			UIUtils.SpriteShow(m_spritePreview, strPreviewSprName);
			ShowOwnCurrency((Money_Type)m_CurMagicArray.m_nMoneyType);
			ShowPrice(m_CurMagicArray);

			// Countdown runs once even at a cooldown of exactly zero, to switch the labels to the
			// free state: 0 + 1 > 0 is true, while -1 + 1 > 0 is false and skips the countdown
			// labels.
			m_isCountdown = m_CurMagicArray.m_nFreeChanceCD + 1.0f > 0;
			if (m_isCountdown && m_GameTime == null)
			{
				m_GameTime = new GameTime();
			}

			if (m_FlashyComponent != null)
			{
				m_FlashyComponent.SetContent(m_CurMagicArray.m_flashyList);
			}

			// True rebuilds the avatars; false keeps the existing ones and only tries to show the
			// camera, subject to the checks in SetPlayerCameraPos.
			if (isInitPlayer)
			{
				m_CoroutineCreatePlayer.StartCoroutine(true);
			}
			else
			{
				SetPlayerCameraPos(true);
			}
			// Called directly so the arrow buttons match the new index without waiting for the
			// tween.
			TweenFinished(null);
		}
	}

	/// <summary>
	/// The coroutine is stopped before destroying, so creation steps do not continue on removed
	/// avatars; clearing the array makes the per-frame helpers no-ops.
	/// </summary>
	public void Hide()
	{
		if (m_CoroutineCreatePlayer != null)
		{
			m_CoroutineCreatePlayer.StopCoroutine();
		}

		DestroyPlayer(m_PlayerMale);
		DestroyPlayer(m_PlayerFemale);

		m_CurMagicArray = null;
	}

	public void SetHidedObjectScale(float scale)
	{
		if (m_NeedHideTrans != null)
		{
			for (int i = 0; i < m_NeedHideTrans.Length; i++)
			{
				UIUtils.SetLocalScale(m_NeedHideTrans[i], scale);
			}
		}
	}

	public void SetCameraCullingMask(GameLayer layer)
	{
		if (m_CachedPlayerCamera != null)
		{
			// Replaces the whole mask, leaving exactly one layer visible.
			m_CachedPlayerCamera.cullingMask = 1 << (int)layer;
		}
	}

	/// <summary>
	/// Picks the balance field and icon by money type. Any other type shows "0" with a null icon
	/// name, and nothing changes when pay info is null.
	/// </summary>
	private void ShowOwnCurrency(Money_Type moneyType)
	{
		PrideLor.Client.Logic.Mall.PayInfo info =  CommonLogic.GetMainPlayerPayInfo();
		if (info != null)
		{
			uint price = 0;
			string strCurrencyIconName = null;
			if (moneyType == Money_Type.MB)
			{
				price = info.PriceM;
				strCurrencyIconName = "Mb";
			}
			else if (moneyType == Money_Type.MBbind)
			{
				price = info.PriceMbind;
				strCurrencyIconName = "Mbpink";
			}
			else if (moneyType == Money_Type.GoldCoin)
			{
				price = info.PriceG;
				strCurrencyIconName = "jinquan";
			}

			m_labelOwnCurrency.text = price.ToString();
			UIUtils.SpriteShow(m_spriteOwnCurrency, strCurrencyIconName);
		}
	}

	private void ShowPrice(MagicArrayInfo curMagicArray)
	{
		float discount = curMagicArray.Discount;
		// The badge hides only for a discount of exactly 1.0; the label shows the discount times
		// ten with one decimal, e.g. 0.8 gives "8.0".
		UIUtils.SetActive(m_ObjDiscount.transform, discount != 1.0f);
		UIUtils.LabelShow(m_labelDiscount, "MagicArray_Discount", (discount * 10.0f).ToString("F01"));
		UIUtils.LabelShow(m_labelBuyOncePrice, "MagicArray_BuyOnce", curMagicArray.m_nMoneyCount);
		UIUtils.LabelShow(m_labelBuyTenPrice, "MagicArray_BuyTen", curMagicArray.m_nMoneyCountTen);
	}

	/// <summary>
	/// While the cooldown is positive, shows the remaining time and the normal single price and
	/// hides the particle. At zero or below, shows the free texts and the particle and clears
	/// m_isCountdown.
	/// </summary>
	private void Countdown()
	{
		if (m_CurMagicArray != null)
		{
			if (m_CurMagicArray.m_nFreeChanceCD > 0)
			{
				m_GameTime.UpdateTime(m_CurMagicArray.m_nFreeChanceCD);
				UIUtils.LabelShow(m_labelFreeCD, "MagicArray_FreeCallCD", m_GameTime.ToString());
				UIUtils.LabelShow(m_labelBuyOncePrice, "MagicArray_BuyOnce", m_CurMagicArray.m_nMoneyCount);
				SetCallOncePartical(false);
			}
			else
			{
				m_isCountdown = false;
				UIUtils.LabelShow(m_labelFreeCD, "MagicArray_FreeCall");
				UIUtils.LabelShow(m_labelBuyOncePrice, "MagicArray_BuyOnce_1");
				SetCallOncePartical(true);
			}
		}
	}

	/// <summary>
	/// Uses the day-form label when Day is above zero and the hour-minute-second form otherwise.
	/// </summary>
	private void ShowDurationTime()
	{
		if (m_CurMagicArray != null)
		{
			m_DurationGameTime.UpdateTime(m_CurMagicArray.m_nDurationTime);
			if (m_DurationGameTime.Day > 0)
			{
				UIUtils.LabelShow(m_labelCountdown, "MagicArray_DurationTime", m_DurationGameTime.Day, m_DurationGameTime.Hour, m_DurationGameTime.Minute, m_DurationGameTime.Second);
			}
			else
			{
				UIUtils.LabelShow(m_labelCountdown, "MagicArray_DurationTime_1", m_DurationGameTime.Hour, m_DurationGameTime.Minute, m_DurationGameTime.Second);
			}
			// Once the duration runs out, new config is requested and the array is dropped, so the
			// request is sent only once until Init supplies another array.
			if (m_CurMagicArray.m_nDurationTime <= 0)
			{
				MagicMsgSender.SendGetMagicArrayConfigReq();
				m_CurMagicArray = null;
			}
		}
	}

	/// <summary>
	/// Shows the loading object, destroys old avatars, then builds the male and female slots in
	/// order. Each nested enumerator is stepped once per frame by yielding null.
	/// </summary>
	private IEnumerator CreatePlayer()
	{
		IEnumerator itor = null;

		m_IsFinishedCreatePlayer = false;
		m_PlayerLoading.gameObject.SetActive(true);
		DestroyPlayer(m_PlayerMale);
		DestroyPlayer(m_PlayerFemale);

		if (m_CurMagicArray != null)
		{
			// The camera goes to the male slot when its transform id is nonzero, and to the female
			// slot otherwise.
			bool isFirstCreateCamera = m_CurMagicArray.m_AvatorInfo_Male.m_nTransformId != 0;
			itor = CreateMalePlayer(m_CurMagicArray.m_AvatorInfo_Male, 1u, isFirstCreateCamera);
			while (itor.MoveNext())
			{
				yield return null;
			}

			itor = CreateMalePlayer(m_CurMagicArray.m_AvatorInfo_Female, 2u, !isFirstCreateCamera);
			while (itor.MoveNext())
			{
				yield return null;
			}

			// With a vehicle and both avatars present, this SetCameraToShow only moves None to
			// One, and the reveal waits for a passenger animation message. If an avatar is
			// missing, the state is forced to One so the reveal happens here.
			if (m_CurMagicArray.m_nVehicleID != 0)
			{
				itor = CreateVehicle();
				while (itor.MoveNext())
				{
					yield return null;
				}
				if (m_PlayerMale == null || m_PlayerFemale == null)
				{
					m_eVehicleSyncState = EVehicleSyncState.One;
				}
				SetCameraToShow();
			}
			else
			{
				// Without a vehicle, the state is set to One first so the SetCameraToShow below
				// reveals right after the optional couple animation.
				m_eVehicleSyncState = EVehicleSyncState.One;
				if (m_PlayerMale != null && m_PlayerFemale != null)
				{
					itor = AttachCoupleAnimation();
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
				SetCameraToShow();
			}
		}
	}

	/// <summary>
	/// Builds either slot: roleId 1 fills m_PlayerMale, any other fills m_PlayerFemale. Nothing is
	/// created for invalid info, and a missing transform info only logs an error.
	/// </summary>
	private IEnumerator CreateMalePlayer(MagicArrayAvatorInfo avatorInfo, uint roleId, bool needCamera)
	{
		IEnumerator itor = null;

		if (avatorInfo != null && avatorInfo.IsVaild())
		{
			PlayerBase player = null;
			BriefAttr attr = new BriefAttr();
			attr.m_bIsBoy = avatorInfo.IsBoy;
			attr.m_strRoleName = "MagicTemp_" + roleId;
			attr.m_nRoleID = roleId;
			CTransformInfo transformInfo = TransfomrInfoMgr.GetTransformInfo(avatorInfo.m_nTransformId);
			if (transformInfo != null)
			{
				List<uint> clothItems = new List<uint>();
				// A transform uses its single AllCloth item and sets the transform id; otherwise
				// its listed cloth items are loaded.
				if (transformInfo.IsTransform)
				{
					attr.m_nTransformId = (ushort)avatorInfo.m_nTransformId;
					clothItems.Add(transformInfo.AllCloth);
				}
				else
				{
					clothItems.AddRange(transformInfo.ClothItems);
				}

				// The field is set before any yield, so a Hide during loading can still destroy
				// this avatar.
				player = PlayerManager.CreateLogic(attr, true);
				if (roleId == 1u)
				{
					m_PlayerMale = player;
				}
				else
				{	
					m_PlayerFemale = player;
				}

				itor = player.CreatePhysics();
				while (itor.MoveNext())
				{
					yield return null;
				}

				itor = LoadClothAsync(clothItems, player);
				while (itor.MoveNext())
				{
					yield return null;
				}

				// Only the camera slot gets a UI player and a cached camera, whose far clip is
				// captured and then collapsed until the reveal; the other avatar goes through
				// ChangeCurrentLayer with Player_UI and Player instead.
				if (needCamera)
				{
					m_PlayerShow.CreateUIPlayer(player, GameLayer.Player_UI);
					if (player != null && player.UIRoleCamera != null)
					{
						m_CachedPlayerCamera = player.UIRoleCamera.GetComponent<Camera>();
						m_CameraFiled = m_CachedPlayerCamera.farClipPlane;
						SetPlayerCameraPos(false);
					}
				}

				else
				{
					player.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.Player);
				}

				player.CurrentStyle = PlayerStyleType.Interaction;
				PlayerInteractionStyle currentStyle = player.RoleStyle as PlayerInteractionStyle;
				if (currentStyle != null)
				{
					itor = currentStyle.LoadTransformAni(true);
					while (itor.MoveNext())
					{
						yield return null;
					}

					if (avatorInfo.m_actionEffectDic != null)
					{
						// An entry with a non-empty value registers its effect under the key;
						// every entry then loads a one-shot animation that uses the key as both
						// clip and name.
						foreach (KeyValuePair<string, string> kvp in avatorInfo.m_actionEffectDic)
						{
							if (!string.IsNullOrEmpty(kvp.Value))
							{
								EffectData.AddEffect(kvp.Key, kvp.Value);
							}
							itor = currentStyle.LoadAnimation(kvp.Key, kvp.Key, WrapMode.Once, true);
							while (itor.MoveNext())
							{
								yield return null;
							}
						}
					}

					if (transformInfo.Wing != 0)
					{
						currentStyle.ChangeMoveAnimation(transformInfo.Wing, ItemCloth_Type.ItemCloth_Type_Wing);
					}

					// Non-transform avatars load the gender's world stand clip as a looping Stand.
					// Stand is then played for every avatar with an interaction style.
					if (!transformInfo.IsTransform)
					{
						string standClip = avatorInfo.IsBoy ? AnimationLoader.StandWorldBoy : AnimationLoader.StandWorldGirl;
						itor = currentStyle.LoadAnimation(standClip, AniMoveState.Stand.ToString(), WrapMode.Loop, false);
						while (itor.MoveNext())
						{
							yield return null;
						}
					}
					currentStyle.PlaySingleAnimation(AniMoveState.Stand.ToString());
				}
				player = null;
			}
			else
			{
				Debug.LogError("transforminfo is null!!!");
			}
		}
	}

	/// <summary>
	/// Ids with no item data are skipped; each item loads its body part from the atlas plus ".clh",
	/// then its cloth effect, one after the other.
	/// </summary>
	private IEnumerator LoadClothAsync(List<uint> clothItems, PlayerBase player)
	{
		if (clothItems != null)
		{
			IEnumerator itor = null;
			for (int i = 0; i < clothItems.Count; ++i)
			{
				CItemInfo itemInfo = ItemDataMgr.GetByID(clothItems[i]);
				if (itemInfo != null)
				{
					itor = player.LoadBodyPartAsync(clothItems[i], (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", null, false);
					while (itor.MoveNext())
					{
						yield return null;
					}
					itor = player.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
			}
		}
	}

	private IEnumerator LoadAnimationAsync(PlayerBase player, bool isBoy)
	{
		yield return null;
	}

	private IEnumerator CreateVehicle()
	{
		IEnumerator itor = null;
		VehicleInfo tempInfo = VehicleMgr.GetVehicleInfoByID(m_CurMagicArray.m_nVehicleID);
		if (tempInfo == null)//兼容后台填配置ItemType的情况
		{
			tempInfo = VehicleMgr.GetVehicleInfoByItemType(m_CurMagicArray.m_nVehicleID);
		}
		// The male, if present, drives at VehiclePos 0 and the female gets the passenger animation
		// with arguments 1 and 1; without a male, the female drives alone.
		if (tempInfo != null)
		{
			if (m_PlayerMale != null)
			{
				if (m_PlayerMale.RoleAttr != null)
				{
					m_PlayerMale.RoleAttr.VehicleID = tempInfo.m_nVehicleID;
					m_PlayerMale.RoleAttr.VehiclePos = 0;
					itor = m_PlayerMale.RevertVehicleAsync();
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
				if (m_PlayerFemale != null && m_PlayerFemale.RoleStyle != null)
				{
					itor = m_PlayerFemale.RoleStyle.AddVehicleAnimationWithInfo(1, 1, tempInfo);
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
			}
			else if (m_PlayerFemale != null && m_PlayerFemale.RoleAttr != null)
			{
				m_PlayerFemale.RoleAttr.VehicleID = tempInfo.m_nVehicleID;
				m_PlayerFemale.RoleAttr.VehiclePos = 0;
				itor = m_PlayerFemale.RevertVehicleAsync();
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
		}
		else
		{
			Debug.LogError("config is error, don't exit vehicleId:" + m_CurMagicArray.m_nVehicleID);
		}
	}

	/// <summary>
	/// Reuses or adds a Glob_CoupleControl on this object; OnUpdate ticks it from then on.
	/// </summary>
	private IEnumerator AttachCoupleAnimation()
	{
		if (m_GlobCoupleCtrl == null)
		{
			m_GlobCoupleCtrl = gameObject.GetComponent<Glob_CoupleControl>();
			if (null == m_GlobCoupleCtrl)
			{
				m_GlobCoupleCtrl = gameObject.AddComponent<Glob_CoupleControl>();
			}
		}

		IEnumerator itor = m_GlobCoupleCtrl.PrepareCoupleAnimation(m_PlayerMale, m_PlayerFemale);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// Clears whichever field holds the avatar before destroying it, so later checks see null.
	/// </summary>
	private void DestroyPlayer(PlayerBase player)
	{
		if (player != null)
		{
			PlayerBase localPlayer = player;
			if (player == m_PlayerMale)
			{
				m_PlayerMale = null;
			}
			if (player == m_PlayerFemale)
			{
				m_PlayerFemale = null;
			}
			player = null;
			localPlayer.DestroyPlayerImmediate();
		}
	}


	/// <summary>
	/// The left arrow shows when the index is not 1 and the right arrow when it is 1, and both hide
	/// for single data; e.g. with several arrays, index 1 shows only the right arrow and index 2
	/// only the left.
	/// </summary>
	void TweenFinished(UITweener tw)
	{
		bool bIsHideLeftBtn = m_nCurrentIndex != 1;
		bool bIsMulti = !MagicArrayData.IsSingleData;
		UIUtils.SetActive(m_colliderLeftBtn.gameObject, bIsHideLeftBtn && bIsMulti);
		UIUtils.SetActive(m_colliderRightBtn.gameObject, !bIsHideLeftBtn && bIsMulti);
	}

	/// <summary>
	/// ownerID is ignored: both avatars play the move state, and the call counts as one readiness
	/// signal.
	/// </summary>
	private void SyncVehiclePassengerAni(uint ownerID, byte moveState)
	{
		SyncPlayerAnimation(m_PlayerMale, moveState);
		SyncPlayerAnimation(m_PlayerFemale, moveState);
		SetCameraToShow();
	}

	private void SyncPlayerAnimation(PlayerBase player, byte moveState)
	{
		if (player != null && player.RoleStyle != null)
		{
			player.RoleStyle.PlayMoveAnimation((AniMoveState)moveState);
		}
	}

	/// <summary>
	/// The first call moves None to One, the next one reveals and moves to Second, and any later
	/// calls do nothing.
	/// </summary>
	private void SetCameraToShow()
	{
		if (m_eVehicleSyncState == EVehicleSyncState.None)
		{
			m_eVehicleSyncState = EVehicleSyncState.One;
		}
		else if (m_eVehicleSyncState == EVehicleSyncState.One)
		{
			m_IsFinishedCreatePlayer = true;
			m_PlayerLoading.gameObject.SetActive(false);
			SetPlayerCameraPos(true);
			m_eVehicleSyncState = EVehicleSyncState.Second;
		}
	}

	/// <summary>
	/// The far clip is restored only when showing is requested, no reward is displayed and creation
	/// has finished; otherwise it collapses to 0.1.
	/// </summary>
	public void SetPlayerCameraPos(bool isShow)
	{
		if (m_WndControl != null && m_CachedPlayerCamera != null)
		{
			m_CachedPlayerCamera.farClipPlane = isShow && !m_WndControl.IsShowingReward && m_IsFinishedCreatePlayer ? m_CameraFiled : 0.1f;
		}
	}

	private void OnNoticeFreeCall(GameMsgBase msg)
	{
		GameMsg_S2C_NoticeFreeCallMagicArray notice = msg as GameMsg_S2C_NoticeFreeCallMagicArray;
		if (notice != null)
		{
			// Only the notice for the displayed index applies; zeroing the cooldown and calling
			// Countdown switches the labels to the free state at once.
			if (m_CurMagicArray != null && m_CurMagicArray.m_nIndex == notice.m_nIndex)
			{
				m_CurMagicArray.m_nFreeChanceCD = 0;
				Countdown();
			}
		}
	}

	private void OnRefreshMoney(GameMsgBase msg)
	{
		if (m_CurMagicArray != null)
		{
			ShowOwnCurrency((Money_Type)m_CurMagicArray.m_nMoneyType);
		}
	}

	private void SetCallOncePartical(bool isShow)
	{
		// Calls SetActive only when the state actually changes.
		if (isShow != m_objCallOncePartical.activeSelf)
		{
			m_objCallOncePartical.SetActive(isShow);
		}
	}
}
