/*
 * Shows one room in the lobby list. UpdateRoom fills the id, name, lock, scene name and guest seat
 * icons from a room brief, then applies a VIP style, a theme color style or the plain background.
 * Style atlases load asynchronously through coroutines stepped inside UpdateRoom. Each atlas name
 * is recorded so ReleaseAtlas can release it when the item is disabled. RefreshEffect runs after
 * each update or clear and can swap one particular theme background for an animated effect clipped
 * to TL/BR. ClearRoom resets the item when the drag panel hides it.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Logic.VIP;
using System.Collections.Generic;
using PrideLor.Client.Loader;

public class AmusementHall_RoomItem : DragpanelItem
{
	[SerializeField] private UILabel m_RoomIDLabel;
	[SerializeField] private UILabel m_RoomName;
	[SerializeField] private UILabel m_SceneName;

	[SerializeField] private UISprite m_LockSprite;
	
	[SerializeField] private UISprite[] m_GuestSprite;
	[SerializeField] private UIButtonMessage m_Button;

	[SerializeField] private GameObject m_BgNormal;
	[SerializeField] private UISprite m_BgTheme;
	[SerializeField] private UISprite m_vipIcon;
	[SerializeField] private UISprite m_vipIcon2;

	[SerializeField] private CreatePrefab m_effect;
	[SerializeField] private DragablePanelItemShow m_clip;
	
	bool m_bHasLock;

	public uint m_nRoomID;

	/// <summary>
	/// World corners passed to m_clip.InitItem when RefreshEffect shows the animated effect.
	/// </summary>
	public Vector3 TL { get; set; }
	public Vector3 BR { get; set; }

	/// <summary>
	/// Disabling the item releases every atlas it loaded.
	/// </summary>
	void OnDisable()
	{
		ReleaseAtlas();
	}

	public override void OnHideItem()
	{
		ClearRoom();
	}

	public IEnumerator UpdateRoom(AmusementRoomBrief roomInfo, int nRoomID)
	{

		if (roomInfo != null)
		{
			m_bHasLock = roomInfo.m_HasPwd;
			m_LockSprite.gameObject.SetActive(m_bHasLock);

			m_nRoomID = roomInfo.m_RoomID;
			// -1 means the server room id is shown, otherwise the given number is shown; both are
			// zero-padded to three digits, so 7 becomes 007.
			if (nRoomID == -1)
			{
				m_RoomIDLabel.text = roomInfo.m_RoomID.ToString( "D3" );	
			}
			else
			{
				m_RoomIDLabel.text = nRoomID.ToString( "D3" );
			}

			m_RoomName.text = roomInfo.m_RoomName;


			string strScene = string.Empty;
            AmusementSceneData sceneInfo = null;
            // Cat-walk rooms look up the scene in the cross-line table and the rest in the
            // no-cross-line table; an unknown scene leaves the scene name empty.
            if (roomInfo.m_isCatWalk)
            {
                sceneInfo = AmusementMgr.GetCrossLineAmusementSceneByID(roomInfo.m_Scene);
            }
            else
            {
                sceneInfo = AmusementMgr.GetNoCrossLineAmusementSceneByID(roomInfo.m_Scene);
            }


			if (sceneInfo  != null)
			{
				strScene = sceneInfo.m_SceneName;
			}
			m_SceneName.text = strScene;

			// Seat icons use cumulative bounds: males first, then females, then empty seats up to
			// capacity.
			int maleLastIndex = roomInfo.GetCountBySex(Sex_Type.Male);
			ShowSexList(maleLastIndex, maleLastIndex + roomInfo.GetCountBySex(Sex_Type.Female), roomInfo.m_nCapacity);
			

			// A VIP scene style takes priority over a room color; with neither, the plain
			// background shows and both VIP icons are hidden.
			if (sceneInfo != null && sceneInfo.m_vipRank > 0)
			{
				IEnumerator itor = RfreshRoomVIPStyle(sceneInfo);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			else if (roomInfo.m_Color > 0)
			{
				IEnumerator itor = RoomItemThemeInfo(roomInfo.m_Color);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			else
			{
				UIUtils.SetActive(m_BgNormal, true);

				UIUtils.SetActive(m_vipIcon, false);
				UIUtils.SetActive(m_vipIcon2, false);
			}
            RefreshEffect();
		}
	}


	/// <summary>
	/// Looks up the style by VIP rank, loads the background atlas onto m_BgTheme and the foreground
	/// atlas onto both VIP icons, and sizes each sprite by its atlas scale; a missing style or
	/// atlas leaves that part unchanged.
	/// </summary>
	IEnumerator RfreshRoomVIPStyle(AmusementSceneData sceneInfo)
	{
		if(null == sceneInfo)
		{
			yield break;
		}

		AmusementVIPRoomStyle styleInfo = AmusementMgr.GetVIPRoomStyleInfoByID((uint)(sceneInfo.m_vipRank));
		if(null == styleInfo)
		{
			yield break;
		}

		//背景

		string strAtlasName = styleInfo.BackgroundAtlas;
		if (!string.IsNullOrEmpty(strAtlasName))
		{

			UIAtlas atlas = null;
			// The name is recorded before loading, so ReleaseAtlas releases it even when the load
			// returns no atlas.
			AddAtlas(strAtlasName);
			IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			atlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
			if (atlas != null && null != m_BgTheme)
			{
				m_BgTheme.atlas = atlas;
				m_BgTheme.spriteName  = styleInfo.BackgroundSprite;
				Vector3 localScale = GlobalFunc.SpriteScale(m_BgTheme.atlas, m_BgTheme.spriteName);
				m_BgTheme.cachedTransform.localScale = localScale;
				
				m_BgNormal.SetActive(false);
				m_BgTheme.gameObject.SetActive(true);
			}
		}

        //前景
        strAtlasName = styleInfo.ForegroundAtlas;
        if (!string.IsNullOrEmpty(strAtlasName))
        {

            UIAtlas atlas = null;
            AddAtlas(strAtlasName);
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            atlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
            if (atlas != null && null != m_vipIcon && null != m_vipIcon2 && null != m_BgNormal)
            {
                m_vipIcon.atlas = atlas;
                m_vipIcon2.atlas = atlas;
                m_vipIcon.spriteName = styleInfo.ForegroundSprite;
                m_vipIcon2.spriteName = styleInfo.ForegroundSprite2;

                Vector3 localScale = GlobalFunc.SpriteScale(m_vipIcon.atlas, m_vipIcon.spriteName);
                m_vipIcon.cachedTransform.localScale = localScale;
                m_vipIcon.gameObject.SetActive(true);

                localScale = GlobalFunc.SpriteScale(m_vipIcon2.atlas, m_vipIcon2.spriteName);
                m_vipIcon2.cachedTransform.localScale = localScale;
                m_vipIcon2.gameObject.SetActive(true);
                m_BgNormal.SetActive(false);
            }


        }
	}
	

	/// <summary>
	/// Uses the same background loading as the VIP path, keyed by the room's color byte, and sets
	/// no foreground.
	/// </summary>
	IEnumerator RoomItemThemeInfo(byte color)
	{
		AmusementStyleInfo styleInfo = TransfomrInfoMgr.GetStyleInfo(color);
		if (null != styleInfo)
		{
			string strAtlasName = styleInfo.BackgroundAtlas;
			if (!string.IsNullOrEmpty(strAtlasName))
			{

				UIAtlas atlas = null;
				AddAtlas(strAtlasName);
				IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
				while (itor.MoveNext())
				{
					yield return null;
				}
				
				atlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
				if (atlas != null)
				{
					m_BgTheme.atlas = atlas;
					m_BgTheme.spriteName  = styleInfo.BackgroundSprite;
					Vector3 localScale = GlobalFunc.SpriteScale(m_BgTheme.atlas, m_BgTheme.spriteName);
					m_BgTheme.cachedTransform.localScale = localScale;
					
					m_BgNormal.SetActive(false);
					m_BgTheme.gameObject.SetActive(true);
				}
			}
		}
	}

	private List<string> mStrAtlas = new List<string>();
	private void AddAtlas(string str)
	{
		mStrAtlas.Add(str);
	}
	/// <summary>
	/// An empty record means this item loaded nothing, so its sprites are left alone. Otherwise the
	/// sprites drop their atlas references and hide, then each recorded name is released once for
	/// every time it was added.
	/// </summary>
	private void ReleaseAtlas()
	{
		if (mStrAtlas.Count == 0)
		{
			return;
		}

		if (null != m_BgTheme)
		{
			m_BgTheme.atlas = null;
			m_BgTheme.gameObject.SetActive(false);
		}
		
		if (null != m_vipIcon)
		{
			m_vipIcon.atlas = null;
			m_vipIcon.gameObject.SetActive(false);
		}
		
		if (null != m_vipIcon2)
		{
			m_vipIcon2.atlas = null;
			m_vipIcon2.gameObject.SetActive(false);
		}
			
		for (int i = 0; i < mStrAtlas.Count; i++ )
		{
			UIAtlasLoader.ReleaseUIAtlas(mStrAtlas[i]);
		}

		mStrAtlas.Clear();

	}

    void RefreshEffect()
    {
        //验证创建动画特效
        if (m_effect != null && null != m_clip && null != m_BgTheme)
        {
            string tempName = (null != m_BgTheme.atlas) ? m_BgTheme.atlas.name : string.Empty;
            string tempItemName = m_BgTheme.spriteName;
            // Only this atlas and sprite pair gets the animated effect, which replaces the static
            // themed background.
            if (tempName == "pr_zhuti_kf" && tempItemName == "zhuti_kf_di_1")
            {
                m_clip.enabled = true;
                m_clip.InitItem(TL, BR);
                m_effect.CreateItemPrefab();
                m_BgTheme.gameObject.SetActive(false);
            }
            else
            {
                m_clip.enabled = false;
                m_effect.ReleaseItem();
                // The themed background shows only when the plain background is off and an atlas
                // is set.
                m_BgTheme.gameObject.SetActive(!m_BgNormal.activeSelf && null != m_BgTheme.atlas);
            }
        }
    }

   	/// <summary>
   	/// Blanks the labels and seats, restores the plain background and hides the theme sprites;
   	/// RefreshEffect then releases any effect, because the atlas is now null.
   	/// </summary>
   	public void ClearRoom()
	{
		m_bHasLock = false;
		m_nRoomID = 0;
		m_RoomIDLabel.text = string.Empty;
		m_RoomName.text = string.Empty;
		m_LockSprite.gameObject.SetActive(false);

		CommonFunc.ForEach(m_GuestSprite, delegate(UISprite spr) 
		                   {
							UIUtils.SetActive(spr, false);
						   });

		m_BgNormal.SetActive(true);

		m_BgTheme.atlas = null;
		
		
		UIUtils.SetActive(m_BgTheme, false);
		UIUtils.SetActive(m_vipIcon, false);
		UIUtils.SetActive(m_vipIcon2, false);

        RefreshEffect();
	}

	/// <summary>
	/// Points the button's message at the control's object, so clicks reach handlers there such as
	/// OnClickRoom.
	/// </summary>
	public void SetButtonTarget(AmusementHall_Control control)
	{
		if( m_Button != null )
		{
			m_Button.target = control.gameObject;
		}
	}


	void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}

	/// <summary>
	/// Example: 2 males, 1 female, capacity 5 and 6 sprites give male icons at 0 and 1, a female
	/// icon at 2, empty seats at 3 and 4, and index 5 hidden; null sprites are skipped.
	/// </summary>
	void ShowSexList(int maleLastIndex, int femaleLastIndex, int capacity)
	{
		bool show = false;
		UISprite btn = null;
		for (int i = 0, imax = m_GuestSprite == null ? 0 : m_GuestSprite.Length; i < imax; i++)
		{
			btn = m_GuestSprite[i];
			if (btn == null)
			{
				continue;
			}

			show = true;
			if (i < maleLastIndex)
			{
				UIUtils.SpriteShow(btn, "t_nan01");
			}
			else if (i < femaleLastIndex)
			{
				UIUtils.SpriteShow(btn, "t_nv01");
			}
			else if (i < capacity)
			{
				UIUtils.SpriteShow(btn, "t_wu");
			}
			else
			{
				show = false;
			}
			UIUtils.SetActive(btn, show);
		}
	}
}
