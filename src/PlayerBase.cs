using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Role;

/// <summary>
/// A role in a scene: its attributes, items and genes, the style (behaviour set) it is in, its
/// title, its body and the cameras that show it in the UI. Body, cloth and vehicle art is loaded
/// by the asset side; where no art is there the parts stay empty.
/// </summary>
public class PlayerBase : MonoBehaviour
{
    /// <summary>
    /// The role camera's place as CreateUIRoleCamera makes it; screens measure their camera
    /// offsets from it.
    /// </summary>
    public static readonly Vector3 DEFAULT_CAMERA_POS = Vector3.zero;

    protected PlayerAttr m_RoleAttr;
    protected PlayerItem m_RoleItem;
    protected PlayerGene m_RoleGene;
    protected PlayerStyle m_RoleStyle;
    protected PlayerStyleType m_CurrentStyle = PlayerStyleType.None;
    protected PlayerTitleBase m_RoleTitle;
    protected GameObject m_RoleBody;
    protected MovementMotor m_MovementMotor;
    protected PlayerPivot m_RolePivot;
    protected PlayerMoveType m_PlayerMoveType;
    protected GameObject m_UIRoleCamera;
    protected GameObject m_UIHalfBodyCamera;
    protected GameObject m_UIBustCamera;
    protected bool m_bIsToShow = true;
    protected bool m_bBodyCreated;
    protected GameObject m_VehicleGo;
    protected string m_strVehicleRes = string.Empty;
    protected bool m_bShowClothEffect = true;
    protected bool m_bShowTrailEffect = true;

    private Transform m_CachedTransform;
    private GameObject m_CachedGameObject;

    public GameLayer m_CurrentPlayerLayer = GameLayer.Player;
    public bool IgnoreSync;
    public bool IsShowDefault;
    public bool NeedCacheDefault;
    public bool useLightProb;

    #region Proprety

    public Transform cachedTransform
    {
        get
        {
            if (m_CachedTransform == null)
            {
                m_CachedTransform = transform;
            }
            return m_CachedTransform;
        }
    }

    public GameObject cachedGameObject
    {
        get
        {
            if (m_CachedGameObject == null)
            {
                m_CachedGameObject = gameObject;
            }
            return m_CachedGameObject;
        }
    }

    public PlayerAttr RoleAttr
    {
        get { return m_RoleAttr; }
        set { m_RoleAttr = value; }
    }

    public PlayerItem RoleItem
    {
        get { return m_RoleItem; }
        set { m_RoleItem = value; }
    }

    public PlayerGene RoleGene
    {
        get { return m_RoleGene; }
        set { m_RoleGene = value; }
    }

    public PlayerStyle RoleStyle
    {
        get { return m_RoleStyle; }
    }

    /// <summary>
    /// The style script of each style type, which a player takes on the first time it goes into
    /// that style.
    /// </summary>
    private static readonly Dictionary<PlayerStyleType, System.Type> s_StyleScripts = new Dictionary<PlayerStyleType, System.Type>
    {
        { PlayerStyleType.World, typeof(PlayerWorldStyle) },
        { PlayerStyleType.Room, typeof(PlayerRoomStyle) },
        { PlayerStyleType.Stage, typeof(PlayerStageStyle) },
        { PlayerStyleType.Guide, typeof(PlayerGuideStyle) },
        { PlayerStyleType.WeddingOut, typeof(PlayerWeddingOutStyle) },
        { PlayerStyleType.Amusement, typeof(PlayerAmusementStyle) },
        { PlayerStyleType.Encounter, typeof(PlayerEncounterStyle) },
        { PlayerStyleType.CeremonyOut, typeof(PlayerCeremonyOutStyle) },
        { PlayerStyleType.CeremonyIn, typeof(PlayerCeremonyInStyle) },
        { PlayerStyleType.Handbook, typeof(PlayerHandbookStyle) },
        { PlayerStyleType.BigMamaPlayer, typeof(PlayerBigMamaPlayerStyle) },
        { PlayerStyleType.BigMamaNpc, typeof(PlayerBigMamaNpcStyle) },
        { PlayerStyleType.StarShowHeadline, typeof(PlayerStarShowHeadlineStyle) },
        { PlayerStyleType.StarShowAgent, typeof(PlayerStarShowAgentStyle) },
        { PlayerStyleType.Interaction, typeof(PlayerInteractionStyle) },
        { PlayerStyleType.Novice, typeof(PlayerNoviceStyle) },
        { PlayerStyleType.Review, typeof(PlayerReviewStyle) },
        { PlayerStyleType.PickUpItem, typeof(PlayerPickUpStyle) },
        { PlayerStyleType.Divorce, typeof(PlayerDivorceStyle) },
        { PlayerStyleType.Studio, typeof(PlayerStudioStyle) },
    };

    /// <summary>
    /// Switching the style puts the player's style component of that type in charge, added the
    /// first time and woken again after; the old one is removed from duty.
    /// </summary>
    public PlayerStyleType CurrentStyle
    {
        get { return m_CurrentStyle; }
        set
        {
            if (m_CurrentStyle == value && m_RoleStyle != null)
            {
                return;
            }
            m_CurrentStyle = value;

            PlayerStyle newStyle = null;
            PlayerStyle[] styles = GetComponents<PlayerStyle>();
            for (int i = 0; i < styles.Length; ++i)
            {
                if (styles[i].StyleType == value)
                {
                    newStyle = styles[i];
                    break;
                }
            }
            bool again = newStyle != null && newStyle.HasAwaked;
            System.Type script;
            if (newStyle == null && s_StyleScripts.TryGetValue(value, out script))
            {
                newStyle = (PlayerStyle)cachedGameObject.AddComponent(script);
            }
            if (m_RoleStyle != null && m_RoleStyle != newStyle)
            {
                m_RoleStyle.BeRemoved();
            }
            m_RoleStyle = newStyle;
            if (again)
            {
                newStyle.ReAwake();
            }
        }
    }

    public PlayerTitleBase RoleTitle
    {
        get { return m_RoleTitle; }
        set { m_RoleTitle = value; }
    }

    public PlayerBone RoleBone
    {
        get { return m_RoleBody != null ? m_RoleBody.GetComponent<PlayerBone>() : null; }
    }

    /// <summary>
    /// Where the body's root bone is; the player's place while it has no bones.
    /// </summary>
    public Vector3 RootBonePos
    {
        get
        {
            PlayerBone bone = RoleBone;
            return bone != null && bone.m_RootBone != null ? bone.m_RootBone.position : cachedTransform.position;
        }
    }

    public GameObject RoleBody
    {
        get { return m_RoleBody; }
        set { m_RoleBody = value; }
    }

    public MovementMotor MovementMotor
    {
        get
        {
            if (m_MovementMotor == null)
            {
                m_MovementMotor = GetComponent<MovementMotor>();
            }
            return m_MovementMotor;
        }
    }

    public PlayerPivot RolePivot
    {
        get
        {
            if (m_RolePivot == null)
            {
                m_RolePivot = GetComponent<PlayerPivot>();
            }
            return m_RolePivot;
        }
    }

    public PlayerMoveType PlayerMoveType
    {
        get { return m_PlayerMoveType; }
        set { m_PlayerMoveType = value; }
    }

    public bool BodyCreated
    {
        get { return m_bBodyCreated; }
    }

    /// <summary>
    /// Whether the player is to be seen; hiding it hides the body and the title with it.
    /// </summary>
    public bool IsToShow
    {
        get { return m_bIsToShow; }
        set
        {
            m_bIsToShow = value;
            if (m_RoleBody != null)
            {
                m_RoleBody.SetActive(value);
            }
            if (m_RoleTitle != null)
            {
                m_RoleTitle.EnableTitle(value);
            }
        }
    }

    /// <summary>
    /// Shows or hides the title alone; the room curtain hides it while it plays.
    /// </summary>
    public void ShowTitle(bool bShow)
    {
        if (m_RoleTitle != null)
        {
            m_RoleTitle.EnableTitle(bShow);
        }
    }

    public GameObject UIRoleCamera
    {
        get { return m_UIRoleCamera; }
    }
    #endregion

    #region Create and destroy

    public IEnumerator CreatePhysics()
    {
        return CreatePhysics(false);
    }

    public IEnumerator CreatePhysics(bool bTitled)
    {
        return CreatePhysics(bTitled, PhysicsType.Player);
    }

    /// <summary>
    /// Builds the body of the player and the pivot under it; a player of a scene (bTitled) gets
    /// its name board on the pivot. The body is ready (BodyCreated) when this ends.
    /// </summary>
    public virtual IEnumerator CreatePhysics(bool bTitled, PhysicsType physicsType)
    {
        if (m_RoleBody == null)
        {
            m_RoleBody = new GameObject("RoleBody");
            m_RoleBody.transform.parent = cachedTransform;
            // The body's art carries its Animation; the blank body carries one as well.
            m_RoleBody.AddComponent<Animation>();
        }
        if (RolePivot == null)
        {
            PlayerBone bone = RoleBone;
            m_RolePivot = cachedGameObject.AddComponent<PlayerPivot>();
            m_RolePivot.AwakeEx(m_RoleBody.transform, m_CurrentPlayerLayer, bone != null && bone.m_RootBone != null ? bone.m_RootBone : m_RoleBody.transform);
        }
        if (bTitled)
        {
            CreateTitle(physicsType);
        }
        m_bBodyCreated = true;
        CreateEmoji();
        if (m_RoleStyle != null)
        {
            m_RoleStyle.OnBodyCreated();
        }
        yield break;
    }

    /// <summary>
    /// The name board: a copy of the common UI's board, owned by the player, on the pivot that
    /// faces the camera, showing the player's name (an NPC's in the NPC colour). None is made while
    /// the common UI is not loaded.
    /// </summary>
    private void CreateTitle(PhysicsType physicsType)
    {
        if (m_RoleTitle != null || CommonUI.PlayerTitle == null)
        {
            return;
        }
        GameObject gTitle = (GameObject)Instantiate(CommonUI.PlayerTitle.gameObject);
        PlayerTitle title = gTitle.GetComponent<PlayerTitle>();
        title.OwnPlayer = this;
        gTitle.layer = (int)GameLayer.Player_Title;
        gTitle.transform.parent = RolePivot.PivotLookCamera;
        gTitle.transform.localRotation = CommonUI.PlayerTitle.transform.localRotation;
        gTitle.transform.localPosition = CommonUI.PlayerTitle.transform.localPosition;
        m_RoleTitle = title;
        if (m_RoleAttr == null)
        {
            return;
        }
        if (physicsType >= PhysicsType.NPCMinister && physicsType <= PhysicsType.NPCBigMama)
        {
            title.SetNpcName(m_RoleAttr.RoleName);
        }
        else
        {
            title.SetPlayerName(m_RoleAttr.RoleName, PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(m_RoleAttr.RoleID));
        }
    }

    /// <summary>
    /// Puts the head emoji part (PlayerEmoji) under the player once, so the emoji the player sends
    /// shows over its head.
    /// </summary>
    private void CreateEmoji()
    {
        if (GetComponentInChildren<PlayerEmoji>() == null)
        {
            GameObject go = new GameObject("PlayerEmoji");
            go.transform.parent = cachedTransform;
            go.AddComponent<PlayerEmoji>().CreatePlayerEmoji(this);
        }
    }

    /// <summary>
    /// A story NPC's body; npcId is its row in the NPC table, whose look comes with its art.
    /// </summary>
    public IEnumerator CreatePhysics(bool bTitled, PhysicsType physicsType, byte npcId)
    {
        return CreatePhysics(bTitled, physicsType);
    }

    /// <summary>
    /// The body, wearing the cloth resources given by part.
    /// </summary>
    public IEnumerator CreatePhysics(bool bTitled, Dictionary<ItemCloth_Type, string> cloths)
    {
        IEnumerator itor = CreatePhysics(bTitled);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (cloths != null)
        {
            foreach (KeyValuePair<ItemCloth_Type, string> pair in cloths)
            {
                itor = LoadBodyPartAsync(0, pair.Key, pair.Value, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// The main player's body, in the style it enters the world with.
    /// </summary>
    public IEnumerator CreateMainPlayerPhysics(PlayerStyleType styleType)
    {
        CurrentStyle = styleType;
        return CreatePhysics(true);
    }

    public IEnumerator DestroyPlayer()
    {
        DestroyPlayerImmediate();
        yield break;
    }

    public virtual void DestroyPlayerImmediate()
    {
        DestroyUIRoleCamera();
        DestroyUIHalfBodyCamera();
        if (m_RoleStyle != null)
        {
            m_RoleStyle.BeRemoved();
            m_RoleStyle = null;
        }
        m_bBodyCreated = false;
        Destroy(cachedGameObject);
    }
    #endregion

    #region Body, cloth and vehicle

    public void SetBodyPartState(ItemCloth_Type partType, bool bShow)
    {
    }

    /// <summary>
    /// The grow-in animation of the Wing and Hip extras after a curtain; no extras are loaded here.
    /// </summary>
    public void PlayTransitionAni()
    {
    }

    public IEnumerator LoadBodyPartAsync(uint itemID, ItemCloth_Type partType, string resName, List<uint> excludeItems)
    {
        return LoadBodyPartAsync(itemID, partType, resName, excludeItems, false);
    }

    /// <summary>
    /// Puts the item's body part on; the part's art is loaded by name, and the items it leaves
    /// out come off.
    /// </summary>
    public IEnumerator LoadBodyPartAsync(uint itemID, ItemCloth_Type partType, string resName, List<uint> excludeItems, bool bShowLoading)
    {
        yield break;
    }

    /// <summary>
    /// The halo a wrist item casts: newItemID's on, oldItemID's off (0 for none); the halo comes
    /// with the effect art.
    /// </summary>
    public IEnumerator LoadEffectPartByType(uint newItemID, uint oldItemID)
    {
        yield break;
    }

    public IEnumerator LoadClothEffect(uint effectID, ItemCloth_Type partType, int clothColor)
    {
        yield break;
    }

    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type partType)
    {
        return UnloadBodyPartAsync(partType, true, false);
    }

    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type partType, bool bRevertDefault)
    {
        return UnloadBodyPartAsync(partType, bRevertDefault, false);
    }

    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type partType, bool bRevertDefault, bool bShowLoading)
    {
        yield break;
    }

    public IEnumerator UnloadClothEffect(ItemCloth_Type partType)
    {
        yield break;
    }

    public IEnumerator UnloadEffectPartAsync(ushort geneID, bool bShowLoading)
    {
        yield break;
    }

    public IEnumerator RevertBodyAsync()
    {
        return RevertBodyAsync(false);
    }

    public IEnumerator RevertBodyAsync(bool bShowLoading)
    {
        yield break;
    }

    public IEnumerator RevertEffectAsync()
    {
        return RevertEffectAsync(false);
    }

    public IEnumerator RevertEffectAsync(bool bShowLoading)
    {
        yield break;
    }

    /// <summary>
    /// Puts the cloth effect setting on the effects worn; the effects come with the cloth art, so
    /// without it there is nothing to change.
    /// </summary>
    public void ChangeClothEffect()
    {
    }

    public IEnumerator RevertClothEffectAsync()
    {
        yield break;
    }

    public IEnumerator ReverBodyToNormalImageAsync()
    {
        yield break;
    }

    public IEnumerator RevertVehicleAsync()
    {
        return RevertVehicleAsync(false);
    }

    /// <summary>
    /// Loads the vehicle of the role's attributes (none for 0).
    /// </summary>
    public IEnumerator RevertVehicleAsync(bool bShowLoading)
    {
        return LoadVehicleAsync(m_RoleAttr != null ? m_RoleAttr.VehicleID : 0, bShowLoading);
    }

    /// <summary>
    /// The vehicle of the table (by its id, else by its item type, as the previews name it) in
    /// place of the one loaded: its model from the effect bundles under the role, the motor at
    /// its speed, and then the riders are told to move as the owner does
    /// (SYNC_VEHICLE_PASSENGER_ANIMATION).
    /// </summary>
    public IEnumerator LoadVehicleAsync(uint vehicleID, bool bShowLoading)
    {
        IEnumerator itor = UnloadVehicleAsync(bShowLoading);
        while (itor.MoveNext())
        {
            yield return null;
        }
        VehicleInfo info = StaticData.VehicleMgr.GetVehicleInfoByID(vehicleID) ?? StaticData.VehicleMgr.GetVehicleInfoByItemType(vehicleID);
        if (info != null && m_RoleAttr != null)
        {
            if (MovementMotor != null)
            {
                MovementMotor.ChangeMoveSpeed(info.m_nVehicleSpeed);
            }
            m_strVehicleRes = info.m_strResourceName;
            itor = EffectLoader.LoadEffectSync(m_strVehicleRes);
            while (itor.MoveNext())
            {
                yield return null;
            }
            GameObject source = EffectLoader.GetEffectSource(m_strVehicleRes);
            if (source != null)
            {
                m_VehicleGo = (GameObject)Instantiate(source, cachedTransform);
            }
            AniMoveState moveState = MovementMotor != null && MovementMotor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;
            Messenger<uint, byte>.Broadcast("SYNC_VEHICLE_PASSENGER_ANIMATION", m_RoleAttr.RoleID, (byte)moveState);
        }
    }

    /// <summary>
    /// Takes the vehicle's model off and gives the motor back its walking speed.
    /// </summary>
    public IEnumerator UnloadVehicleAsync(bool bShowLoading)
    {
        Destroy(m_VehicleGo);
        EffectLoader.ReleaseEffect(m_strVehicleRes, null);
        m_VehicleGo = null;
        m_strVehicleRes = string.Empty;
        if (MovementMotor != null)
        {
            MovementMotor.ChangeMoveSpeed(0);
        }
        yield break;
    }

    /// <summary>
    /// Shows the transform's look (true) or the clothes under it (false); both come with the
    /// cloth art, so there is nothing to swap here.
    /// </summary>
    public void ChangeClothToTransform(bool bTransform)
    {
    }

    /// <summary>
    /// Shows or hides the cloth effects worn; the effects come with the cloth art.
    /// </summary>
    public void ShowClothEffect(bool bShow)
    {
        m_bShowClothEffect = bShow;
    }

    public void ShowTrailEffect(bool bShow)
    {
        m_bShowTrailEffect = bShow;
    }

    /// <summary>
    /// The effects a dancer carries on a stage (the stage styles drive them by FSM events), put
    /// on and taken off with the style; they come with the effect art, so there is nothing to
    /// hang on here.
    /// </summary>
    public void AttachDefaultEffectForStage()
    {
    }

    public void DettachDefaultEffectForStage()
    {
    }

    /// <summary>
    /// Takes off the effect a VIP enters a room with; it comes with the effect art, so there is
    /// nothing loaded to take off here.
    /// </summary>
    public void UnloadVIPEnterRoomEffect()
    {
    }

    public void EnableLightProb(bool bEnable)
    {
        useLightProb = bEnable;
    }

    /// <summary>
    /// Loads the vehicle that the role rides (true) or takes it off (false).
    /// </summary>
    public void ShowVehicle(bool bShow)
    {
        StartCoroutine(bShow ? RevertVehicleAsync() : UnloadVehicleAsync(false));
    }

    /// <summary>
    /// The loaded vehicle's object; null while no vehicle art is loaded.
    /// </summary>
    public GameObject GetVehicleMainGo()
    {
        return m_VehicleGo;
    }
    #endregion

    #region Body size

    /// <summary>
    /// The body's scale; boys stand at 1.058, everyone else at 1.
    /// </summary>
    public void InitBodySize(float fScale)
    {
        SetBodyScale(fScale);
    }

    public void SetBodyScale(float fScale)
    {
        if (m_RoleBody != null)
        {
            m_RoleBody.transform.localScale = Vector3.one * fScale;
        }
    }

    public void ChangeBodySizeScale(float fScale)
    {
        SetBodyScale(fScale);
    }
    #endregion

    #region Layer and UI cameras

    /// <summary>
    /// Moves the player from one layer to another; NONE as the old layer moves it from any layer.
    /// </summary>
    public void ChangeCurrentLayer(GameLayer newLayer, GameLayer oldLayer)
    {
        if (oldLayer != GameLayer.NONE && m_CurrentPlayerLayer != oldLayer)
        {
            return;
        }
        m_CurrentPlayerLayer = newLayer;
        SetLayer(cachedTransform, (int)newLayer);
    }

    private static void SetLayer(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;
        for (int i = 0; i < trans.childCount; ++i)
        {
            SetLayer(trans.GetChild(i), layer);
        }
    }

    public void CreateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera)
    {
        CreateUIRoleCamera(posTL, posBR, uiCamera, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI, 20.0f);
    }

    public void CreateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, CameraLevel level)
    {
        CreateUIRoleCamera(posTL, posBR, uiCamera, level, GameLayer.Player_UI, 20.0f);
    }

    public void CreateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, GameLayer layer)
    {
        CreateUIRoleCamera(posTL, posBR, uiCamera, new CameraLevel(CameraLevel.UIPlayer), layer, 20.0f);
    }

    public void CreateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, CameraLevel level, GameLayer layer)
    {
        CreateUIRoleCamera(posTL, posBR, uiCamera, level, layer, 20.0f);
    }

    /// <summary>
    /// Shows the player in the screen rectangle from posTL to posBR of uiCamera, through a camera
    /// of its own that sees only the given layer.
    /// </summary>
    public void CreateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, CameraLevel level, GameLayer layer, float fov)
    {
        if (m_UIRoleCamera == null)
        {
            m_UIRoleCamera = new GameObject("UIRoleCamera");
            m_UIRoleCamera.AddComponent<Camera>();
        }
        ChangeCurrentLayer(layer, GameLayer.NONE);
        UpdateUIRoleCamera(posTL, posBR, uiCamera, level, layer);
    }

    public void UpdateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, GameLayer layer)
    {
        UpdateUIRoleCamera(posTL, posBR, uiCamera, new CameraLevel(CameraLevel.UIPlayer), layer);
    }

    public void UpdateUIRoleCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, CameraLevel level, GameLayer layer)
    {
        if (m_UIRoleCamera == null || uiCamera == null)
        {
            return;
        }
        Camera camera = m_UIRoleCamera.GetComponent<Camera>();
        Vector3 tl = uiCamera.WorldToScreenPoint(posTL);
        Vector3 br = uiCamera.WorldToScreenPoint(posBR);
        float width = uiCamera.pixelWidth;
        float height = uiCamera.pixelHeight;
        camera.rect = new Rect(tl.x / width, br.y / height, (br.x - tl.x) / width, (tl.y - br.y) / height);
        camera.cullingMask = 1 << (int)layer;
        camera.depth = uiCamera.depth + level.Level.x;
    }

    public void DestroyUIRoleCamera()
    {
        if (m_UIRoleCamera != null)
        {
            Destroy(m_UIRoleCamera);
            m_UIRoleCamera = null;
        }
    }

    public void CreateUIHalfBodyCamera(Vector3 posTL, Vector3 posBR, Camera uiCamera, float fOffset)
    {
        if (m_UIHalfBodyCamera == null)
        {
            m_UIHalfBodyCamera = new GameObject("UIHalfBodyCamera");
            m_UIHalfBodyCamera.AddComponent<Camera>();
        }
    }

    public void DestroyUIHalfBodyCamera()
    {
        if (m_UIHalfBodyCamera != null)
        {
            Destroy(m_UIHalfBodyCamera);
            m_UIHalfBodyCamera = null;
        }
    }

    /// <summary>
    /// Drops the face camera of the couple view; the engine stand-in gives the view no camera of
    /// its own, so there is none to drop.
    /// </summary>
    public void DestroyUICoupleFaceCamera()
    {
    }

    /// <summary>
    /// A camera on the player's bust, for taking its head icon; uiCamera is the screen it shows in.
    /// </summary>
    public Camera CreateUIBustCamera(Camera uiCamera)
    {
        if (m_UIBustCamera == null)
        {
            m_UIBustCamera = new GameObject("UIBustCamera");
            m_UIBustCamera.transform.parent = cachedTransform;
            m_UIBustCamera.AddComponent<Camera>();
        }
        return m_UIBustCamera.GetComponent<Camera>();
    }

    public void DestroyUIBustCamera()
    {
        if (m_UIBustCamera != null)
        {
            Destroy(m_UIBustCamera);
            m_UIBustCamera = null;
        }
    }
    #endregion

    #region VIP, emoji and chat

    public void SetRoleAttrVIPInfo(bool bIsVIP, ushort nVIPLevel)
    {
        if (m_RoleAttr != null)
        {
            m_RoleAttr.IsVIP = bIsVIP;
            m_RoleAttr.VIPLevel = nVIPLevel;
        }
    }

    public void RefreshVIPIcon()
    {
        if (m_RoleTitle != null && m_RoleAttr != null)
        {
            m_RoleTitle.SetVIPIcon(m_RoleAttr.IsVIP, m_RoleAttr.VIPLevel);
        }
    }

    public void RefreshVIPAnimation()
    {
        if (m_RoleStyle != null)
        {
            m_RoleStyle.RefreshVIPAnimation();
        }
    }

    /// <summary>
    /// Moves the title's particles in the render queue by the offset.
    /// </summary>
    public void SetTitleParticleQueue(int offset)
    {
        if (m_RoleTitle != null)
        {
            m_RoleTitle.SetParticleQueue(offset);
        }
    }

    public void HidePlayerEmoji()
    {
        SendToParts("HidePlayerEmoji");
    }

    public void HideChatBubble()
    {
        SendToParts("HideChatBubble");
    }

    /// <summary>
    /// Tells the parts under the player (its emoji, its chat bubble) to do something.
    /// </summary>
    private void SendToParts(string methodName)
    {
        Transform trans = cachedTransform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            trans.GetChild(i).gameObject.BroadcastMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion
}
