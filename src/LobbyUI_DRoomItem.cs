/*
 * Displays one lobby room entry. UpdateRoom or UpdateLanternRoom fill the labels, lock, status and
 * player slots from a brief room record, and UpdateRoom also restyles the entry as a badge, VIP or
 * plain room. The styling coroutines load atlases by name through UIAtlasLoader and record every
 * requested name in m_atlasNames; ReleaseAtlas, also run from OnDisable, releases those atlases
 * and hides the swapped sprites. Awake saves the prefab's foreground and background atlas, sprite
 * and scale so every fallback path can restore them. A click enters the room through the
 * controller given to SetControl, but only while the entry holds valid data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;

public class LobbyUI_DRoomItem : MonoBehaviour 
{    
    #region variable
    [SerializeField]
    UILabel                         m_RoomID = null;        
    
    [SerializeField] 
    UILabel                         m_RoomName = null;      
    
    [SerializeField]
    UISprite                        m_RoomLock = null;      
    
    [SerializeField]
    UISprite                        m_RoomStatus = null;    
    
    [SerializeField]
    UILabel                         m_RoomMode = null;                
    
    [SerializeField]
    UISprite[]                      m_RoomPlayer = null;  
    
    [SerializeField]
    UISprite                        m_TopSprite = null;  

	[SerializeField]
	UISprite                        m_SpriteTenTimes = null;

    [SerializeField]
    UIImageButton                   m_RoomBG = null;  

    [SerializeField]
    UISprite                        m_ForeGround = null;

    [SerializeField]
    UISprite                        m_ForeGround1 = null;

    [SerializeField]
    UISprite                        m_ForeGround2 = null;

    [SerializeField]
    UISprite                        m_NumberBackground = null;

    [SerializeField]
    UISprite                        m_RoomNameBackground = null;

    [SerializeField]
    UISprite                        m_ModeBackground = null;

    [SerializeField]
    UISprite                        m_TxtBackground = null;

    /// <summary>
    /// Effect prefab holder that RefreshEffect creates or releases whenever the background changes.
    /// </summary>
    [SerializeField]
    CreatePrefab                    m_effect = null;

    [SerializeField]
    UISprite                        m_bg;

    /// <summary>
    /// Clip component that RefreshEffect enables with TL and BR while the effect is shown.
    /// </summary>
    [SerializeField]
    DragablePanelItemShow           m_clip;

    /// <summary>
    /// Set by either update method and cleared by ClearRoom; ShowRoom and OnRoomClick do nothing
    /// while it is false.
    /// </summary>
    bool                            m_bValid = false;       
    
    bool                            m_bHasLock = false;     
    
    UInt32                          m_nRoomID;
    
    byte                            m_RoomColor;


    /// <summary>
    /// Baseline look captured in Awake from the prefab. Fallback and plain-style paths write these
    /// values back, and ReleaseAtlas compares the two atlases against them to decide whether a
    /// sprite was swapped.
    /// </summary>
    string                          m_OriFGSpriteName = string.Empty;
    string                          m_OriBGSpriteName = string.Empty;
    UIAtlas                         m_OriFGAtlas = null;
    UIAtlas                         m_OriBGAtlas = null;
    Vector3                         m_OriBGScale = Vector3.zero;

    LobbyUI_Ctrl                    m_LobbyCtrl = null;

    /// <summary>
    /// One entry per atlas load request made by the style coroutines, added before the load starts
    /// so a failed load is still released. The same name can appear more than once, and it is
    /// released once per entry.
    /// </summary>
    List<string>                    m_atlasNames = new List<string>();
    #endregion

    /// <summary>
    /// Passed to m_clip.InitItem when RefreshEffect turns the clip effect on; the owner of this
    /// item sets it.
    /// </summary>
    public Vector3 TL
    {
        get;
        set;
    }

    public Vector3 BR
    {
        get;
        set;
    }

    #region unit func
    /// <summary>
    /// Runs before any style change, so the saved values are the prefab's own, and the style
    /// methods rely on them for every fallback.
    /// </summary>
    private void Awake()
    {
        m_OriFGAtlas = m_ForeGround.atlas;
        m_OriFGSpriteName = m_ForeGround.spriteName;
        m_OriBGAtlas = m_RoomBG.target.atlas;
        m_OriBGSpriteName = m_RoomBG.target.spriteName;
        m_OriBGScale = m_RoomBG.target.cachedTransform.localScale;
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// Does nothing when no atlas was requested since the last release, so an entry in plain style
    /// keeps its sprites. Otherwise it clears and hides both extra foreground layers, and hides the
    /// main foreground and the background button only when they no longer use the saved original
    /// atlas. It then releases each recorded name and empties the list.
    /// </summary>
    public void ReleaseAtlas()
    {
        if (m_atlasNames.Count == 0)
        {
            return;
        }
        if(null != m_ForeGround1)
        {
            m_ForeGround1.atlas = null;
            m_ForeGround1.gameObject.SetActive(false);
        }
        if (null != m_ForeGround2)
        {
            m_ForeGround2.atlas = null;
            m_ForeGround2.gameObject.SetActive(false);
        }
        if (null != m_ForeGround && m_OriFGAtlas != m_ForeGround.atlas)
        {
            m_ForeGround.atlas = null;
            m_ForeGround.gameObject.SetActive(false);
        }
        if (null != m_RoomBG && m_RoomBG.target.atlas != m_OriBGAtlas)
        {
            m_RoomBG.target.atlas = null;
			// The button's state sprite names are cleared together with the target's atlas, so
			// nothing on the button still names a sprite from the released atlas.
			m_RoomBG.normalSprite = null;
			m_RoomBG.hoverSprite = null;
			m_RoomBG.pressedSprite = null;
			m_RoomBG.target.gameObject.SetActive(false);
			m_RoomBG.gameObject.SetActive(false);
        }

        for (int i = 0, icnt = m_atlasNames.Count; i < icnt; i++)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_atlasNames[i]);
        }
        m_atlasNames.Clear();
    }

    /// <summary>
    /// Only acts on an entry holding data. The started-status sprite is hidden and every player
    /// slot is shown, whatever room capacity SetRoomPlayerSex used.
    /// </summary>
    public void ShowRoom()
    {
        if (m_bValid)
        {
            m_RoomID.gameObject.SetActive(true);
            m_RoomName.gameObject.SetActive(true);
            m_RoomLock.gameObject.SetActive(m_bHasLock);
            m_RoomStatus.gameObject.SetActive(false);
            m_RoomMode.gameObject.SetActive(true);
            for (int iPlayer = 0; iPlayer < m_RoomPlayer.Length; iPlayer++)
            {
                m_RoomPlayer[iPlayer].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plain look: original foreground and background with the saved scale, both extra layers
    /// emptied, and the three separate label backgrounds shown instead of the combined text
    /// background. The label swap is skipped if any of the four sprites is unassigned.
    /// </summary>
    void SetRoomStyleNormal()
    {
        SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
        SetAtals(m_ForeGround1, null, null);
        SetAtals(m_ForeGround2, null, null);
        SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
        if (null != m_RoomNameBackground && null != m_NumberBackground && null != m_ModeBackground && null != m_TxtBackground)
        {
            ShowSprites(true, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
            ShowSprites(false, new GameObject[] { m_TxtBackground.gameObject });
        }
    }

    /// <summary>
    /// VIP look chosen by roomInfo.m_vipRank; a rank with no style falls back to the plain look.
    /// The main foreground is reset to the original, and the style adds up to two foreground
    /// layers, a background and a combined text background, each loaded in turn.
    /// </summary>
    IEnumerator SetRoomItemVIPStyle(RoomBriefInfo roomInfo)
    {
        CVIPRoomStyleInfo styleInfo = StaticData.EffectInfoMgr.GetRoomVIPStyleByLevel(roomInfo.m_vipRank);
        if (null != styleInfo)
        {
            SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
            string strAtlasName = styleInfo.m_Foreground.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas foregroundAtlas = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                // Drives the loader enumerator by hand and waits one frame per step; whatever the
                // loader yields is not passed on, so only the number of steps matters.
                while (itor.MoveNext())
                {
                    yield return null;
                }
                foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != foregroundAtlas)
                {                    
                    SetAtals(m_ForeGround1, foregroundAtlas, styleInfo.m_Foreground.m_SpriteName);
                    UIUtils.SetActive(m_ForeGround1, true);
                }
                else
                {
                    // A failed load of the first layer shows the original foreground sprite on
                    // that layer, while a failed load of the second layer below clears it. An
                    // empty atlas name puts the original sprite on either layer.
                    SetAtals(m_ForeGround1, m_OriFGAtlas, m_OriFGSpriteName);
                    Debug.LogError("Load lobby room item atlas failed.Foreground atlas is null.VIP rank=" + roomInfo.m_vipRank);
                }
            }
            else
            {
                SetAtals(m_ForeGround1, m_OriFGAtlas, m_OriFGSpriteName);
            }

            strAtlasName = styleInfo.m_Foreground2.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas foregroundAtlas = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != foregroundAtlas)
                {
                    SetAtals(m_ForeGround2, foregroundAtlas, styleInfo.m_Foreground2.m_SpriteName);
                    UIUtils.SetActive(m_ForeGround2, true);
                }
                else
                {
                    SetAtals(m_ForeGround2, null, null);
                    Debug.LogError("Load lobby room item atlas failed.Foreground atlas is null.VIP rank=" + roomInfo.m_vipRank);
                }
            }
            else
            {
                SetAtals(m_ForeGround2, m_OriFGAtlas, m_OriFGSpriteName);
            }

            strAtlasName = styleInfo.m_Background.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas backgroundAtlas = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != backgroundAtlas)
                {
                    // Two-argument overload, so the background keeps the scale computed by
                    // SetAtals instead of the saved prefab scale.
                    SetRoomItemBackground(backgroundAtlas, styleInfo.m_Background.m_SpriteName);
                    if (null != m_RoomBG)
                    {
                        UIUtils.SetActive(m_RoomBG, true);
                        UIUtils.SetActive(m_RoomBG.target, true);
                    }
                }
                else
                {
                    SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
                    Debug.LogError("Load lobby room item atlas failed.Background atlas is null. vip rank=" + roomInfo.m_vipRank);
                }
            }
            else
            {
                SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
            }

            strAtlasName = styleInfo.m_TxtBackground.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas txtBackground = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != txtBackground)
                {
                    // The combined text background replaces the three separate label backgrounds
                    // only when all four sprites are assigned.
                    if (null != m_RoomNameBackground && null != m_NumberBackground && null != m_ModeBackground && null != m_TxtBackground)
                    {
                        ShowSprites(false, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                        ShowSprites(true, new GameObject[] { m_TxtBackground.gameObject });
                        m_TxtBackground.atlas = txtBackground;
                        m_TxtBackground.spriteName = styleInfo.m_TxtBackground.m_SpriteName;
                    }
                }
                else
                {
                    if (null != m_RoomNameBackground && null != m_NumberBackground && null != m_ModeBackground && null != m_TxtBackground)
                    {
                        ShowSprites(true, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                        ShowSprites(false, new GameObject[] { m_TxtBackground.gameObject });
                        Debug.LogError("Load lobby room item atlas failed.Background atlas is null. vip rank=" + roomInfo.m_vipRank);
                    }
                }
            }
            else
            {
                if (null != m_RoomNameBackground && null != m_NumberBackground && null != m_ModeBackground && null != m_TxtBackground)
                {
                    ShowSprites(true, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                    ShowSprites(false, new GameObject[] { m_TxtBackground.gameObject });
                }
            }
        }
        else
        {
            SetRoomStyleNormal();
        }
        yield return null;
    }

    /// <summary>
    /// Badge look chosen by roomBadgeInfoID, which is the room's m_nRoomColor; an ID with no badge
    /// falls back to the plain look. Unlike the VIP path, the main foreground sprite itself is
    /// replaced.
    /// </summary>
    IEnumerator ChangeRoomItemFromRoomBadgeInfo(byte roomBadgeInfoID)
    {
        CRoomBadgeInfo pRoomBadgeInfo = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (null != pRoomBadgeInfo)
        {
            // load foreground.
            string strAtlasName = pRoomBadgeInfo.m_Foreground.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas foregroundAtlas = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != foregroundAtlas)
                {
                    SetAtals(m_ForeGround, foregroundAtlas, pRoomBadgeInfo.m_Foreground.m_SpriteName);
					UIUtils.SetActive(m_ForeGround, true);
                }
                else 
                {
                    SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
                    Debug.LogError("Load lobby room item atlas failed.Foreground atlas is null.RoomBadgeInfoID=" + roomBadgeInfoID);
                }            
            }
            else
            {
                SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);                
            }

            // load background.
            strAtlasName = pRoomBadgeInfo.m_Background.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas backgroundAtlas = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != backgroundAtlas)
                {
                    SetRoomItemBackground(backgroundAtlas, pRoomBadgeInfo.m_Background.m_SpriteName);
                }
                else
                {
                    SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
                    Debug.LogError("Load lobby room item atlas failed.Background atlas is null.RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName, m_OriBGScale);
            }

            // load txtBackground.
            strAtlasName = pRoomBadgeInfo.m_TxtBackground.m_AtalasName;
            if (string.IsNullOrEmpty(strAtlasName) == false)
            {
                UIAtlas txtBackground = null;
                m_atlasNames.Add(strAtlasName);
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (null != txtBackground)
                {
                    // Same swap as the VIP path: one combined text background takes the place of
                    // the three separate ones.
                    ShowSprites(false, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                    ShowSprites(true, new GameObject[] { m_TxtBackground.gameObject });
                    m_TxtBackground.atlas = txtBackground;
                    m_TxtBackground.spriteName = pRoomBadgeInfo.m_TxtBackground.m_SpriteName;                    
                }
                else
                {
                    ShowSprites(true, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                    ShowSprites(false, new GameObject[] { m_TxtBackground.gameObject });
                    Debug.LogError("Load lobby room item atlas failed.Background atlas is null.RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                ShowSprites(true, new GameObject[] { m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject });
                ShowSprites(false, new GameObject[] { m_TxtBackground.gameObject });
            }
        }
        else
        {
            SetRoomStyleNormal();
        }
        // Runs after either branch, so no VIP foreground layer survives a switch from VIP style to
        // badge style.
        SetAtals(m_ForeGround1, null, null);
        SetAtals(m_ForeGround2, null, null);
        yield return null; 
    }

    /// <summary>
    /// Does nothing unless m_effect, m_clip, m_bg and m_ForeGround are all assigned. For one
    /// specific atlas and sprite pair, it turns the clip on with TL and BR, creates the effect
    /// prefab, and hides m_bg and the main foreground. Any other pair turns the clip off, releases
    /// the effect and shows both sprites again. Because it runs on every background change, moving
    /// away from that sprite removes the effect.
    /// </summary>
    void RefreshEffect(string strAtlasName, string spName)
    {
        if(null != m_effect)
        {
            if(null != m_clip)
            {
				if(null != m_bg && null != m_ForeGround)
				{
	                if(strAtlasName == "zhuti" && spName == "zhuti_x_2")
	                {
	                    m_clip.enabled = true;
	                    m_clip.InitItem(TL, BR);
	                    m_effect.CreateItemPrefab();
	                    m_bg.gameObject.SetActive(false);
	                    m_ForeGround.gameObject.SetActive(false);
	                }
	                else
	                {
	                    m_clip.enabled = false;
	                    m_effect.ReleaseItem();
	                    m_bg.gameObject.SetActive(true);
	                    m_ForeGround.gameObject.SetActive(true);
	                }
				}
            }
        }
    }

    /// <summary>
    /// Sets the background, then overrides the scale that SetAtals computed with the given one;
    /// callers use it to restore the saved prefab scale.
    /// </summary>
    void SetRoomItemBackground(UIAtlas atlas, string spritename, Vector3 scale)
    {
        SetRoomItemBackground(atlas, spritename);
        m_RoomBG.target.cachedTransform.localScale = scale;
    }

    /// <summary>
    /// Applies the sprite to the button's target and to its normal, hover and pressed states, so
    /// the button shows it in every state. The target's local z becomes -6 when its atlas has the
    /// same name as the saved original, and -3 otherwise; for example, a VIP atlas puts it at -3.
    /// The z step is skipped when no original atlas was saved.
    /// </summary>
    void SetRoomItemBackground(UIAtlas atlas, string spritename)
    {
        string atlasname = null != atlas ? atlas.name : string.Empty;
        RefreshEffect(atlasname, spritename);
        SetAtals(m_RoomBG.target, atlas, spritename);            
        m_RoomBG.normalSprite = spritename;
        m_RoomBG.hoverSprite = spritename;
        m_RoomBG.pressedSprite = spritename;
        if (null != m_OriBGAtlas)
        {
            if (m_OriBGAtlas.name == m_RoomBG.target.atlas.name)
            {
                Vector3 pos = m_RoomBG.target.transform.localPosition;
                m_RoomBG.target.transform.localPosition = new Vector3(pos.x, pos.y, -6);
            }
            else
            {
                Vector3 pos = m_RoomBG.target.transform.localPosition;
                m_RoomBG.target.transform.localPosition = new Vector3(pos.x, pos.y, -3);
            }
        }            
    }

    /// <summary>
    /// A null sprite is ignored. The scale comes from GlobalFunc.SpriteScale for the new atlas and
    /// sprite, so every call resets the sprite's size, and callers that need another size must set
    /// it afterwards.
    /// </summary>
    void SetAtals(UISprite sprite, UIAtlas atl, string spriteName)
    {
        if (null != sprite)
        {
            sprite.atlas = atl;
            sprite.spriteName = spriteName;
            Vector3 scale = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
            sprite.cachedTransform.localScale = scale;
        }
    }

    /// <summary>
    /// Null entries are logged and skipped, and the remaining entries are still processed.
    /// </summary>
    void ShowSprites(bool display, params GameObject[] sprites)
    {
        int count = sprites.Length;
        for (int i = 0; i < count; i++)
        {
            GameObject sprite = sprites[i];
            if (null != sprite)
            {
                sprite.SetActive(display);
            }
            else
            {
                Debug.LogError("LobbyUI_DRoomItem ShowSprites failed.GameObject can not be null.");
            }
        }
    }

    /// <summary>
    /// Coroutine driven by the caller; a null record does nothing. Texts and flags are set at once,
    /// and then one style is picked: badge when m_nRoomColor is above zero, otherwise VIP when
    /// m_vipRank is above zero, otherwise plain. For example, colour 0 with rank 2 takes the VIP
    /// path. The mode text and player slots are set only after the style loads finish.
    /// </summary>
    public IEnumerator UpdateRoom ( RoomBriefInfo roomInfo )
    {
        if (null != roomInfo)
        {
            m_bValid = true;
            m_bHasLock = roomInfo.m_bHasPwd;
            m_RoomLock.gameObject.SetActive(m_bHasLock);

            m_nRoomID = roomInfo.m_nRoomID;
            // "D3" pads to at least three digits: 7 shows as "007", while 1234 stays "1234".
            m_RoomID.text = roomInfo.m_nRoomID.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
            m_RoomStatus.gameObject.SetActive(roomInfo.m_bHasStart);
            m_TopSprite.gameObject.SetActive(roomInfo.m_bTop );
            // Re-shows sprites that ReleaseAtlas may have hidden before restyling.
            // m_SpriteTenTimes is turned on only by UpdateLanternRoom.
            UIUtils.SetActive(m_ForeGround, true);
            UIUtils.SetActive(m_RoomBG, true);
            UIUtils.SetActive(m_RoomBG.target, true);
			m_SpriteTenTimes.gameObject.SetActive(false);
            if (roomInfo.m_nRoomColor > 0)
            {
                IEnumerator itor = ChangeRoomItemFromRoomBadgeInfo(roomInfo.m_nRoomColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (roomInfo.m_vipRank > 0)
            {
                IEnumerator itor = SetRoomItemVIPStyle(roomInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                SetRoomStyleNormal();
            }                   
            // The mode name is looked up in StaticData.ModelDataMgr by m_nModeID.
            m_RoomMode.text = StaticData.ModelDataMgr.GetModelByID(roomInfo.m_nModeID).m_strModelName;
            SetRoomPlayerSex(roomInfo.m_szPlayerSex, roomInfo.m_nRoomCapacity);
        }
    }

    /// <summary>
    /// Synchronous counterpart for lantern rooms, with no restyling or atlas loads. The status
    /// sprite shows for a room that has started or is single, and the mode label shows zone and
    /// stage instead of a mode name.
    /// </summary>
    public void UpdateLanternRoom ( LanternRoomBriefInfo roomInfo )
    {
        if (null != roomInfo)
        {
            m_bValid = true;
            m_bHasLock = roomInfo.m_bHasPwd;
            m_RoomLock.gameObject.SetActive(m_bHasLock);

            m_nRoomID = roomInfo.m_nRoomID;
            m_RoomID.text = roomInfo.m_nRoomID.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
            if (roomInfo.m_bHasStart || roomInfo.m_bSingle)
            {
                m_RoomStatus.gameObject.SetActive(true);
            }
            else
            {
                m_RoomStatus.gameObject.SetActive(false);
            }
            m_TopSprite.gameObject.SetActive(roomInfo.m_bTop);
			m_SpriteTenTimes.gameObject.SetActive(roomInfo.m_bTenTimes);
            // Folds the stage ID into the range 1 to 18. For example, zone 2 with stage 37 gives
            // 37 % 18 = 1, so "2-1"; stage 36 gives 0, which becomes 18, so "2-18".
            byte nStageID = (byte)(roomInfo.m_nStageID % 18);
            if (nStageID == 0)
            {
                nStageID = 18;
            }
            m_RoomMode.text = roomInfo.m_nZoneID + "-" + nStageID;
            SetRoomPlayerSex(roomInfo.m_szPlayerSex, roomInfo.m_nRoomCapacity);
        }
    }

    /// <summary>
    /// First pass: each entry equal to 1 or 2 fills the next slot in order with its matching sprite
    /// at y -8, and any other value takes no slot. Second pass: remaining slots below capacity get
    /// the third sprite at y -9.3, and the rest are hidden. For example, entries {1,0,2} with
    /// capacity 4 and six slots fill slots 0 and 1 from the entries, give slots 2 and 3 the third
    /// sprite, and hide slots 4 and 5.
    /// </summary>
    private void SetRoomPlayerSex(byte[] playerSexArray, byte capacity)
    {
        // set boy and girl
        int nPlayerCnt = 0;        
        for (int iSex = 0; iSex < playerSexArray.Length; ++iSex)
        {
            if (playerSexArray[iSex] == 1)
            {
                m_RoomPlayer[nPlayerCnt].gameObject.SetActive(true);
                m_RoomPlayer[nPlayerCnt].spriteName = "dating_nan";
                Vector3 pos = m_RoomPlayer[nPlayerCnt].transform.localPosition;
                m_RoomPlayer[nPlayerCnt].transform.localPosition = new Vector3(pos.x, -8, pos.z);
                UIAtlas.Sprite sprite = m_RoomPlayer[nPlayerCnt].GetComponent<UISprite>().GetAtlasSprite();
                // The scale is set to the atlas sprite's inner width and height, so the slot
                // matches the new sprite's pixel size.
                m_RoomPlayer[nPlayerCnt].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
                nPlayerCnt++;
            }
            else if (playerSexArray[iSex] == 2)
            {
                m_RoomPlayer[nPlayerCnt].gameObject.SetActive(true);
                m_RoomPlayer[nPlayerCnt].spriteName = "dating_nv";
                Vector3 pos = m_RoomPlayer[nPlayerCnt].transform.localPosition;
                m_RoomPlayer[nPlayerCnt].transform.localPosition = new Vector3(pos.x, -8, pos.z);
                UIAtlas.Sprite sprite = m_RoomPlayer[nPlayerCnt].GetComponent<UISprite>().GetAtlasSprite();
                m_RoomPlayer[nPlayerCnt].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
                nPlayerCnt++;
            }
        }

        // show normal player
        for (; nPlayerCnt < m_RoomPlayer.Length; nPlayerCnt++)
        {
            if (nPlayerCnt < capacity)
            {
                m_RoomPlayer[nPlayerCnt].gameObject.SetActive(true);
                m_RoomPlayer[nPlayerCnt].spriteName = "dating_huiren";
                Vector3 pos = m_RoomPlayer[nPlayerCnt].transform.localPosition;
                m_RoomPlayer[nPlayerCnt].transform.localPosition = new Vector3(pos.x, -9.3f, pos.z);
                UIAtlas.Sprite sprite = m_RoomPlayer[nPlayerCnt].GetComponent<UISprite>().GetAtlasSprite();
                m_RoomPlayer[nPlayerCnt].transform.localScale = new Vector3(sprite.inner.width, sprite.inner.height, 1);
            }
            else
            {
                m_RoomPlayer[nPlayerCnt].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears only the ID and name texts and stops clicks; the other sprites keep their last state.
    /// </summary>
    public void ClearRoom()
    {
        m_bValid = false;

        m_RoomID.text = string.Empty;
        m_RoomName.text = string.Empty;
    }
    #endregion

    /// <summary>
    /// Releases the loaded atlases whenever the item is disabled, so after re-enabling, a new
    /// UpdateRoom is needed to restore the styled look.
    /// </summary>
    void OnDisable()
    {
        ReleaseAtlas();
    }

    #region extern public function
    public void SetControl(LobbyUI_Ctrl control)
    {
        m_LobbyCtrl = control;
    }

    /// <summary>
    /// Ignored for cleared or never-filled entries. SetControl must have run before a click on a
    /// filled entry.
    /// </summary>
    void OnRoomClick()
    {
        if (m_bValid)
        {
            m_LobbyCtrl.RequestTryEnterRoom(m_nRoomID);
        }
    }

    /// <summary>
    /// Rotates the background 180 degrees around the y axis, mirroring it horizontally; the other
    /// sprites are unaffected.
    /// </summary>
    public void SetBackgroundToRight()
    {
        m_RoomBG.target.cachedTransform.localRotation = Quaternion.Euler(Vector3.up * 180);
    }
    #endregion
}
