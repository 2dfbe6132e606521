/*
 * Builds and dresses a child character model and keeps it in step with server messages. The body
 * comes from a bone prefab, and each of six outfit slots, indexed by the byte value of
 * ChildItemType, is filled from a ChildRoleLoader. Local resources are attached at once, while
 * network resources get a local default first and are swapped in when their download finishes.
 * Every outfit change (first build, replace, revert, full revert) waits on a shared handling flag,
 * so only one of these coroutines edits the slot arrays at a time. Network handlers registered in
 * Start turn attribute, dress-up and rename replies into those outfit changes and title refreshes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.Item;

public class NewChild : NetMonoBehaviour {
    
    /// <summary>
    /// Local position given to the UI camera object under this child's transform in
    /// CreateUIRoleCamera.
    /// </summary>
    public static readonly Vector3 DEFAULT_CAMERA_POS = new Vector3(0.04f, 1.1f, 4.65f);
    /// <summary>
    /// Cache for gameObject, filled on first read of cachedGameObject.
    /// </summary>
    private UnityEngine.GameObject m_mGo;
    private PlayerPivot m_ChildPivot = null;
    private UnityEngine.GameObject m_UIChildCamera = null;
    /// <summary>
    /// Holds the camera object made by CreateUIRoleCamera; DestroyUIRoleCamera destroys it and sets
    /// it back to null.
    /// </summary>
    public UnityEngine.GameObject UIChildCamera {
        set {
            m_UIChildCamera = value;
        }
        get {
            return m_UIChildCamera;
        }
    }
    private ChildAttr m_ChildAttr = null;
    public ChildAttr ChildAttrData {
        set {
            m_ChildAttr = value;
        }
        get {
            return m_ChildAttr;
        }
    }

    /// <summary>
    /// Null until CreateChildPhysics adds the PlayerPivot component; CreateTitle needs it to parent
    /// the title.
    /// </summary>
    public PlayerPivot ChildPivot {
        get {
            return m_ChildPivot;
        }
    }

    private UnityEngine.GameObject m_ChildBody = null;
    private UnityEngine.Transform m_ChildBodyTrans = null;
    private UnityEngine.Transform m_Trans = null;
    private ChildTitle m_NewChildTitle = null;
    /// <summary>
    /// Set when ChildRoleBody instantiates the bone prefab, or through the setter. AttachToBone
    /// returns early while it is null, and CreateChildPhysics reads its root bone.
    /// </summary>
    private ChildBone m_cChildBones = null;
    public ChildBone ChildBones {
        get {
            return m_cChildBones;
        }
        set {
            m_cChildBones = value;
        }
    }

    /// <summary>
    /// Becomes true at the end of CreateBody; until then ChangeCurrentLayer only records the layer.
    /// </summary>
    private bool m_bBodyCreated = false;
    /// <summary>
    /// Layer given to every attached part, so a layer chosen before the body exists still reaches
    /// parts attached later.
    /// </summary>
    public GameLayer m_CurrentChildLayer = GameLayer.Player;

    /// <summary>
    /// Network loaders waiting for a download, at most one per slot. An entry is removed when its
    /// download finishes, when its slot gets a newer loader, or when the slot is released.
    /// </summary>
    private Dictionary<ChildItemType, ChildRoleLoader> m_dicAsyncBodyLoader = new Dictionary<ChildItemType, ChildRoleLoader>();

    /// <summary>
    /// Loader whose resource is currently attached in each slot; LoaderNeedProc compares against it
    /// to skip reloading the same resource.
    /// </summary>
    private ChildRoleLoader[] m_arBodyLoader = new ChildRoleLoader[6];
    /// <summary>
    /// Objects attached for each slot. The array itself is handed to PlayerComSkin, so color
    /// changes reach whatever lists are stored here at that time.
    /// </summary>
    private List<UnityEngine.GameObject>[] m_arBodyRenderList = new List<UnityEngine.GameObject>[6];
    /// <summary>
    /// Object hung on a hand bone for slots whose resource name starts with "lefthand_" or
    /// "righthand_".
    /// </summary>
    private UnityEngine.GameObject[] m_arBodyExtra = new UnityEngine.GameObject[6];
    /// <summary>
    /// Local scale of each hand object, read right after parenting it to its bone.
    /// </summary>
    private UnityEngine.Vector3[] m_arBodyExtraScale = new UnityEngine.Vector3[6];
    private UnityEngine.GameObject[] m_arBodyExtraSpEffect = new UnityEngine.GameObject[6];
    /// <summary>
    /// Particle settings reported by the slot's loader; cleared whenever the slot is detached.
    /// </summary>
    private Dictionary<UnityEngine.ParticleSystem, float>[] m_dicClothParticleEffect = new Dictionary<UnityEngine.ParticleSystem, float>[6];

    /// <summary>
    /// Reading ChildRoleBody here instantiates the body if it does not exist yet, so this getter
    /// never returns null after the prefab loads.
    /// </summary>
    private UnityEngine.Transform ChildBodyTrans {
        get {
            if (m_ChildBodyTrans == null && ChildRoleBody != null) {
                m_ChildBodyTrans = ChildRoleBody.transform;
            }
            return m_ChildBodyTrans;
        }
    }

    public UnityEngine.Transform cachedTransform {
        get {
            if (m_Trans == null) {
                m_Trans = transform;
            }
            return m_Trans;
        }
    }
    public UnityEngine.GameObject cachedGameObject {
        get {
            if (m_mGo == null) {
                m_mGo = gameObject;
            }
            return m_mGo;
        }
    }

    /// <summary>
    /// Instantiates the bone prefab lazily under this transform with identity local pose and unit
    /// scale, and caches its ChildBone and transform. Any read of this property, including from the
    /// show setters, creates the body.
    /// </summary>
    public UnityEngine.GameObject ChildRoleBody {
        get {
            if (m_ChildBody == null) {
                m_ChildBody = ((UnityEngine.GameObject)Instantiate(BoneLoader.GetChildBone()));
                m_ChildBody.transform.parent = cachedTransform;
                m_ChildBody.transform.localScale = UnityEngine.Vector3.one;
                m_ChildBody.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
                m_ChildBody.transform.localPosition = UnityEngine.Vector3.zero;
                m_cChildBones = m_ChildBody.GetComponentInChildren<ChildBone>();
                m_ChildBodyTrans = m_ChildBody.transform;
            }
            return m_ChildBody;
        }

        set {
            m_ChildBody = value;
        }
    }


    private ChildComSkin m_ComSkinColor = null;
    /// <summary>
    /// Created on first read. The boy flag comes from the attributes at that moment and is false if
    /// they are null; it stays fixed for the life of the object.
    /// </summary>
    public ChildComSkin ComSkinColor {
        get {
            if (m_ComSkinColor == null) {
                bool bBoy = false;
                if (m_ChildAttr != null) {
                    bBoy = m_ChildAttr.IsBoy;
                }
                m_ComSkinColor = new ChildComSkin(this, bBoy);
            }
            return m_ComSkinColor;
        }
    }

    private PlayerComSkin m_ComSkin = null;
    /// <summary>
    /// Created on first read around the shared render-list array, starting with the current color
    /// from ComSkinColor.
    /// </summary>
    public PlayerComSkin ComSkin {
        get {
            if (m_ComSkin == null) {
                m_ComSkin = new PlayerComSkin(m_arBodyRenderList);
                if (ComSkinColor != null) {
                    m_ComSkin.SkinColor = ComSkinColor.CurSkinColor;
                }
            }
            return m_ComSkin;
        }
    }

    /// <summary>
    /// Writes through ComSkin, creating it if needed, so the color is applied to the parts in the
    /// render lists.
    /// </summary>
    public Color SkinColor {
        set { ComSkin.SkinColor = value; }
    }

    public List<UnityEngine.GameObject>[] RenderGoList {
        get { return m_arBodyRenderList; }
    }

    private bool m_bToShow = false;
    public bool IsToShow {
        get {
            return m_bToShow;
        }
        set {
            m_bToShow = value;
            // The body is active only when both IsToShow and IsParentShow are true; for example,
            // IsToShow true with IsParentShow still false keeps it hidden.
            UIUtils.SetActive(ChildRoleBody, IsNeedShow);
        }
    }

    private bool m_IsParentShow = false;
    public bool IsParentShow {
        get {
            return m_IsParentShow;
        }
        set {
            m_IsParentShow = value;
            UIUtils.SetActive(ChildRoleBody, IsNeedShow);
        }
    }

    private bool IsNeedShow {
        get {
            return IsToShow && IsParentShow;
        }
    }

    /// <summary>
    /// Passed to every skinned renderer as useLightProbes when parts are attached.
    /// </summary>
    private bool m_bUseLightProb = true;

    private ChildStyle m_newChildStyle = null;
    /// <summary>
    /// Adds the ChildStyle component the first time. On later calls the existing one gets BeRemoved
    /// before it is prepared again. Preparation needs both attributes and bones, otherwise the
    /// component stays added but unprepared.
    /// </summary>
    public void SetChildStyleState(ChildStageState state, ChildStateType curType) {
        if (m_newChildStyle == null) {
            m_newChildStyle = cachedGameObject.AddComponent<ChildStyle>();
        } else {
            m_newChildStyle.BeRemoved();
        }
        if (m_ChildAttr != null && m_cChildBones != null) {
            m_newChildStyle.PrepareChildStyle(state, curType, m_ChildAttr.IsBoy, m_cChildBones.gameObject);
        }
    }

    /// <summary>
    /// Does nothing until SetChildStyleState has created the style component.
    /// </summary>
    public void ChangeChildStyleType(ChildStateType curType) {
        if (m_newChildStyle != null) {
            m_newChildStyle.ChangeChildStyleState(curType);
        }
    }

    /// <summary>
    /// Adds the pivot, optionally the name title, then builds the body. The title must come after
    /// the pivot because CreateTitle parents it to the pivot's look-camera transform.
    /// </summary>
    public IEnumerator CreateChildPhysics(bool bTitled) {
        PlayerPivot rolePivot = cachedGameObject.AddComponent<PlayerPivot>();
        m_ChildPivot = rolePivot;
        // C# evaluates arguments left to right, so ChildBodyTrans runs first and creates the body,
        // which also sets m_cChildBones before its root bone is read.
        m_ChildPivot.AwakeEx(ChildBodyTrans, m_CurrentChildLayer, m_cChildBones.m_RootBone);
        if (bTitled) {
            CreateTitle();
        }
        // Steps the inner coroutine by hand and yields null on each step, so every inner yield
        // becomes a one-frame wait of this coroutine.
        IEnumerator itor = CreateBody();
        while (itor.MoveNext()) {
            yield return null;
        }
    }

    private UnityEngine.Transform mTempTrans = null;
    /// <summary>
    /// Instantiates the title prefab and hangs it at a fixed height under the pivot's look-camera
    /// transform, copying the prefab's own local rotation. Nothing is kept when the prefab lacks a
    /// ChildTitle or the pivot does not exist yet.
    /// </summary>
    private void CreateTitle() {
        UnityEngine.GameObject gTitle = (UnityEngine.GameObject)Instantiate(CommonUI.ChildTitle.gameObject);
        ChildTitle cTitle = gTitle.GetComponent<ChildTitle>();
        if (cTitle != null && ChildPivot != null) {
            m_NewChildTitle = cTitle;
            m_NewChildTitle.OwnChild = this;
            gTitle.layer = (int)GameLayer.Player_Title;
            mTempTrans = gTitle.transform;
            mTempTrans.parent = m_ChildPivot.PivotLookCamera;
            mTempTrans.localRotation = CommonUI.ChildTitle.transform.localRotation;
            mTempTrans.localPosition = new UnityEngine.Vector3(0, 1.59f, 0);
            if (ChildAttrData != null && m_NewChildTitle != null) {
                // The second argument tells the title whether the parents' ID belongs to the main
                // child, as decided by CommonLogicData.
                m_NewChildTitle.SetChildName(ChildAttrData.StrChildName, PrideLor.Client.Logic.CommonLogicData.IsMainChild(ChildAttrData.ParentsID));
            } else {
                UnityEngine.Debug.Log("Create Child Title Error: cTitle is null");
            }
        }
    }


    /// <summary>
    /// Waits for the handling flag, picks a loader per slot from the attributes, loads the local
    /// ones synchronously, attaches them, then applies color and scale. Network parts start
    /// downloading only after m_bBodyCreated is set, so their callbacks find a finished body.
    /// </summary>
    private IEnumerator CreateBody() {
        while (!BeginHandling()) {
            yield return null;
        }
        ChildRoleLoader[] arrAttachLoader = new ChildRoleLoader[6];
        // AddRoleBody leaves a slot null for types not above ItemType_Skin, so the skin slot gets
        // no mesh loader.
        for (int i = 0; i < arrAttachLoader.Length; i++) {
            AddRoleBody((ChildItemType)((byte)i), ref arrAttachLoader);
        }

        List<ChildRoleLoader> attachLoaderList = GetAttachRoleBodyLoaderList(arrAttachLoader);
        IEnumerator itor = LoadAttachRoleBody(attachLoaderList);
        while (itor.MoveNext()) {
            yield return null;
        }

        // A null release list means no slot is emptied on first build; existing slots are replaced
        // only where a loader is given.
        ProcessBody(attachLoaderList, null);
        SkinColor = ComSkinColor.CurSkinColor;
        ChangeBodySize();
        m_bBodyCreated = true;

        StartDownLoadCloth();

        EndHandling();
    }


    private bool m_bHandling = false;
    /// <summary>
    /// Acts as a one-owner flag shared by all outfit coroutines. They all run on the main thread,
    /// so a failed check just makes the caller yield a frame and try again until EndHandling clears
    /// it.
    /// </summary>
    private bool BeginHandling() {
        if (m_bHandling) {
            return false;
        }
        m_bHandling = true;
        return true;
    }

    private void EndHandling() {
        m_bHandling = false;
    }

    /// <summary>
    /// Fills attachList only for types strictly between ItemType_Skin and TypeMax whose index fits
    /// the array. A slot whose loader cannot be made stays null and is skipped later.
    /// </summary>
    private void AddRoleBody(ChildItemType childType, ref ChildRoleLoader[] attachList) {
        if (childType > ChildItemType.ItemType_Skin && childType < ChildItemType.TypeMax) {
            int index = (byte)childType;
            if (index < attachList.Length) {
                attachList[index] = GetCurrentBodyLoader(childType);
            }
        }
    }

    /// <summary>
    /// Looks up the item the attributes put in this slot. With no item info it falls back to the
    /// slot's initial resource for the child's gender, and either name gets ".clh" appended; a null
    /// name gives a null loader.
    /// </summary>
    private ChildRoleLoader GetCurrentBodyLoader(ChildItemType childType) {
        string strFileName = null;
        ChildRoleLoader bodyLoader = null;
        UInt32 itemtype = ChildAttrData.GetItemIDByType(childType);
        CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemtype);
        if (itemInfo == null) {
            strFileName = SystemSetting.GetInitChildEquipResStr(childType, m_ChildAttr.IsBoy);
        } else {
            strFileName = itemInfo.m_strAtlas;
        }
        if (strFileName != null) {
            bodyLoader = GetRoleBodyLoader(strFileName + ".clh", childType);
        }
        return bodyLoader;
    }

    private ChildRoleLoader GetRoleBodyLoader(string strFileName, ChildItemType childType) {
        return ChildRoleLoader.GetChildBodyLoader(strFileName, childType,string.Empty);
    }

    /// <summary>
    /// Copies the array into a list so null slots are kept and then skipped by the list overload.
    /// </summary>
    private List<ChildRoleLoader> GetAttachRoleBodyLoaderList(ChildRoleLoader[] tempLoaderList) {
        return GetAttachRoleBodyLoaderList(new List<ChildRoleLoader>(tempLoaderList));
    }

    /// <summary>
    /// Splits loaders into what can be loaded now and what must be downloaded. For each non-null
    /// loader, any pending download for its slot is released first. A network loader is parked in
    /// m_dicAsyncBodyLoader and replaced here by the slot's local default. A local loader whose
    /// file is missing is also replaced by that default. When no default exists the slot is left
    /// out of the result.
    /// </summary>
    private List<ChildRoleLoader> GetAttachRoleBodyLoaderList(List<ChildRoleLoader> tempLoaderList) {
        List<ChildRoleLoader> list = new List<ChildRoleLoader>();
        for (int i = 0; i < tempLoaderList.Count; i++) {
            if (tempLoaderList[i] == null) {
                continue;
            }
            ChildItemType childType = tempLoaderList[i].ChildItemType;
            if (m_dicAsyncBodyLoader.ContainsKey(childType)) {
                m_dicAsyncBodyLoader[childType].Release();
                m_dicAsyncBodyLoader.Remove(childType);
            }
            if (tempLoaderList[i].IsNetLoad) {
                m_dicAsyncBodyLoader.Add(childType, tempLoaderList[i]);
                ChildRoleLoader clothLoader = GetDefaultRoleBodyLoader(childType);
                if (clothLoader != null) {
                    list.Add(clothLoader);
                }
            } else {
                if (!CheckHasLocalRes(tempLoaderList[i].ResuceName)) {
                    ChildRoleLoader clothLoader = GetDefaultRoleBodyLoader(childType);
                    if (clothLoader != null) {
                        list.Add(clothLoader);
                    }
                } else {
                    list.Add(tempLoaderList[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns null when the slot has no initial resource name or that file is not present locally,
    /// so a network fallback never triggers another download.
    /// </summary>
    private ChildRoleLoader GetDefaultRoleBodyLoader(ChildItemType childClothType) {
        string strFileName = SystemSetting.GetInitChildEquipResStr(childClothType, m_ChildAttr.IsBoy);

        if (string.IsNullOrEmpty(strFileName) || !CheckHasLocalRes(strFileName)) {
            return null;
        }
        return ChildRoleLoader.GetChildBodyLoader(strFileName, childClothType, string.Empty);
    }

    /// <summary>
    /// A resource counts as local when the file exists under CommonValue.MaterialDir or
    /// GlobalFunc.ExistInFile reports it in CommonValue.InMaterialDir.
    /// </summary>
    private bool CheckHasLocalRes(string strFileName) {
        bool bLocal = true;
        if (!File.Exists(CommonValue.MaterialDir + strFileName) && !GlobalFunc.ExistInFile(CommonValue.InMaterialDir, strFileName)) {
            bLocal = false;
        }
        return bLocal;
    }

    /// <summary>
    /// Loads the loaders one after another, yielding a frame per step of each LoadBodySync; a null
    /// entry is logged and skipped.
    /// </summary>
    private IEnumerator LoadAttachRoleBody(List<ChildRoleLoader> attachList) {
        IEnumerator itor = null;
        for (int i = 0; i < attachList.Count; i++) {
            ChildRoleLoader bodyLoader = attachList[i];
            if (bodyLoader != null) {
                itor = bodyLoader.LoadBodySync();
                while (itor.MoveNext()) {
                    yield return null;
                }
            } else {
                UnityEngine.Debug.LogError("NewPlayer ProcessBody failed.RoleBodyLoader can not be null.");
            }
        }
    }

    /// <summary>
    /// Empties the slots in releaseList first, then for each loader detaches and releases the
    /// slot's old content before attaching the new one. Releasing before attaching matters because
    /// ReleaseBodyLoader nulls the slot's render list, which would otherwise wipe the list
    /// AttachToBone just stored.
    /// </summary>
    private void ProcessBody(List<ChildRoleLoader> attachList, List<ChildItemType> releaseList) {
        if (releaseList != null) {
            int length = releaseList.Count;
            for (int i = 0; i < length; i++) {
                ChildItemType clothType = releaseList[i];
                DettachFromBone(clothType);
                ReleaseBodyLoader(clothType);
            }
        }

        if (attachList != null) {
            int length = attachList.Count;
            for (int i = 0; i < length; i++) {
                ChildRoleLoader bodyLoader = attachList[i];
                if (bodyLoader != null) {
                    DettachFromBone(bodyLoader.ChildItemType);
                    ReleaseBodyLoader(bodyLoader.ChildItemType);
                    AttachToBone(bodyLoader);
                    m_arBodyLoader[(byte)bodyLoader.ChildItemType] = bodyLoader;
                } else {
                    UnityEngine.Debug.LogError("NewPlayer ProcessBody failed.RoleBodyLoader can not be null.");
                }
            }
        }
    }

    /// <summary>
    /// Destroys the slot's hand object only when the loader currently in the slot names a hand
    /// resource, and always clears its particle data. Empty slots are left untouched.
    /// </summary>
    private void DettachFromBone(ChildItemType clothType) {
        ChildRoleLoader bodyLoader = m_arBodyLoader[(byte)clothType];
        if (bodyLoader != null) {
            string strRes = bodyLoader.ResuceName;
            if (strRes.StartsWith("lefthand_")) {
                DettachExtraFromBone(clothType);
            } else if (strRes.StartsWith("righthand_")) {
                DettachExtraFromBone(clothType);
            }
            m_dicClothParticleEffect[(byte)clothType] = null;
        }
    }

    /// <summary>
    /// Destroys the material instances of each part in the slot, drops the render list, and
    /// releases the slot's loader. The part objects themselves are not destroyed here.
    /// </summary>
    private void ReleaseBodyLoader(ChildItemType partType) {
        int index = (int)partType;
        if (index < m_arBodyRenderList.Length) {
            List<GameObject> bodyList = m_arBodyRenderList[index];
            if (bodyList != null) {
                for (int i = 0; i < bodyList.Count; i++) {
                    GameObject go = bodyList[i];
                    if (go != null && go.renderer != null) {
                        // Any renderer type is accepted here, so plain mesh renderers are handled
                        // too.
                        Renderer smr = go.renderer;
                        foreach (Material mat in smr.materials) {
                            if (mat != null) {
                                Destroy(mat);
                            }
                        }
                    }
                }
                m_arBodyRenderList[index] = null;
            }
        }
        if (index < m_arBodyLoader.Length) {
            if (m_arBodyLoader[index] != null) {
                m_arBodyLoader[index].Release();
                m_arBodyLoader[index] = null;
            }
        }
    }

    /// <summary>
    /// Clears both arrays before destroying, so the slot never points at an object being destroyed.
    /// </summary>
    private void DettachExtraFromBone(ChildItemType clothType) {
        int index = (byte)clothType;
        if (index < m_arBodyExtra.Length) {
            if (m_arBodyExtra[index] != null) {
                GameObject gbodyExtra = m_arBodyExtra[index];
                m_arBodyExtra[index] = null;
                if (gbodyExtra != null) {
                    Destroy(gbodyExtra);
                }
                if (index < m_arBodyExtraSpEffect.Length) {
                    GameObject spEffect = m_arBodyExtraSpEffect[index];
                    m_arBodyExtraSpEffect[index] = null;
                    if (spEffect != null) {
                        Destroy(spEffect);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The resource-name prefix picks where the part goes: "lefthand_" and "righthand_" resources
    /// are hung on the matching hand bone with that bone's offsets; anything else is skinned onto
    /// the body.
    /// </summary>
    private void AttachToBone(ChildRoleLoader bodyLoader) {
        if (m_cChildBones == null) {
            UnityEngine.Debug.Log("Attach to Bone Error: ChildBone is null");
            return;
        }
        if (bodyLoader != null) {
            string strRes = bodyLoader.ResuceName;
            if (strRes.StartsWith("lefthand_")) {
                AttachExtraToBone(bodyLoader, m_cChildBones.m_LeftHandBone, m_cChildBones.LeftHandOffsetPos, m_cChildBones.LeftHandOffsetRot);
            } else if (strRes.StartsWith("righthand_")) {
                AttachExtraToBone(bodyLoader, m_cChildBones.m_RightHandBone, m_cChildBones.RightHandOffsetPos, m_cChildBones.RightHandOffsetRot);
            } else {
                AttachBodyToBone(bodyLoader);
            }
        }
    }

    /// <summary>
    /// Replaces the slot's hand object with the loader's extra object, records it and its particle
    /// data, and loops its animation if it has one. Assigning transform.parent keeps the world
    /// pose, so the bone is posed temporarily at the moment of each parenting to set the object's
    /// local offset.
    /// </summary>
    private void AttachExtraToBone(ChildRoleLoader bodyLoader, UnityEngine.Transform bone, UnityEngine.Vector3 offsetPos, UnityEngine.Vector3 offsetRot) {
        if (bodyLoader != null) {
            DettachExtraFromBone(bodyLoader.ChildItemType);
            GameObject gbodyExtra = bodyLoader.GetExtraGameObject;
            if (gbodyExtra == null) {
                return;
            }
            mTempTrans = gbodyExtra.transform;
            gbodyExtra.name = bodyLoader.ResuceName.Replace(".clh", string.Empty);
            int index = (byte)bodyLoader.ChildItemType;
            if (index < m_arBodyExtra.Length) {
                m_arBodyExtra[index] = gbodyExtra;
                m_arBodyExtraScale[index] = mTempTrans.localScale;
            }
            if (index < m_dicClothParticleEffect.Length) {
                m_dicClothParticleEffect[index] = bodyLoader.GetExtraParticleEffect;
            }

            if (gbodyExtra.animation != null) {
                gbodyExtra.animation.wrapMode = WrapMode.Loop;
                gbodyExtra.animation.Play();
            }

            if (bone != null) {
                // Saved so the bone can be put back where the animation had it once the object is
                // attached.
                Vector3 targetPos = bone.position;
                Quaternion targetRotation = bone.rotation;

                // First parenting happens with the bone at the offset plus this child's position
                // and zero rotation, and the local scale read afterwards is the one stored for the
                // slot.
                bone.position = offsetPos + cachedTransform.position;
                bone.rotation = Quaternion.Euler(Vector3.zero);
                mTempTrans.parent = bone;
                m_arBodyExtraScale[index] = mTempTrans.localScale;
                gbodyExtra.SetLayer(m_CurrentChildLayer);

                SkinnedMeshRenderer[] smrs = gbodyExtra.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                int length = smrs.Length;
                for (int i = 0; i < length; i++) {
                    SkinnedMeshRenderer smr = smrs[i];
                    if (smr != null) {
                        smr.useLightProbes = m_bUseLightProb;
                        smr.updateWhenOffscreen = true;
                    } else {
                        UnityEngine.Debug.LogError("NewPlayer AttachExtraToBone failed.SkinnedMeshRenderer can not be null.");
                    }
                }

                // Unparenting keeps the world pose. Reparenting with the bone at offsetPos and
                // rotation offsetRot makes the object's local offset relative to that pose.
                mTempTrans.parent = null;
                bone.position = offsetPos;
                bone.rotation = Quaternion.Euler(offsetRot);
                mTempTrans.parent = bone;

                // Restoring the bone moves the now-attached object with it.
                bone.position = targetPos;
                bone.rotation = targetRotation;
            } else {
                UnityEngine.Debug.LogWarning("NewPlayer AttachExtraToBone,bone can not be null.");
            }
        }
    }

    /// <summary>
    /// Stores the loader's objects as the slot's render list, then places each one. Skinned parts
    /// with a mesh go under the body with their bones rebound by name, and skinned parts without a
    /// mesh are parked there inactive. Objects without a renderer snap to a body node of the same
    /// name when one exists.
    /// </summary>
    private void AttachBodyToBone(ChildRoleLoader bodyLoader) {
        if (bodyLoader != null) {
            Quaternion fixQuat = new Quaternion(0, 0, 0, 0);
            List<string[]> boneNames = new List<string[]>();
            List<object> list = bodyLoader.GetBoneNames;
            if (list != null) {
                // Each entry is a StringHolder whose content is the bone-name list for one
                // renderer object, in the order those objects appear.
                foreach (object o in list) {
                    if (o != null) {
                        StringHolder holder = (StringHolder)o;
                        boneNames.Add(holder.content);
                    }
                }
            }

            List<GameObject> skinBodyList = bodyLoader.GetMainGameObject;
            // Stored before placement so later release can find these objects even if placing one
            // of them fails.
            m_arBodyRenderList[(byte)bodyLoader.ChildItemType] = skinBodyList;
            m_dicClothParticleEffect[(byte)bodyLoader.ChildItemType] = bodyLoader.GetClothParticleEffect;

            // The bone list to use is read and range-checked at boneIndex, which counts only
            // objects that have a renderer.
            int boneIndex = 0;
            int length = skinBodyList.Count;
            for (int i = 0; i < length; i++) {
                GameObject go = skinBodyList[i];
                if (go.renderer != null) {
                    SkinnedMeshRenderer skinBody = go.renderer as SkinnedMeshRenderer;
                    if (skinBody != null) {
                        if (skinBody.sharedMesh != null) {
                            mTempTrans = skinBody.transform;
                            // Parent assignment keeps the world pose, so the local position is
                            // reset right after to line the part up with the body origin.
                            mTempTrans.parent = ChildBodyTrans;
                            mTempTrans.localPosition = Vector3.zero;
                            mTempTrans.rotation = fixQuat;
                            skinBody.updateWhenOffscreen = true;
                            skinBody.useLightProbes = m_bUseLightProb;
                            go.SetLayer(m_CurrentChildLayer);
                            // Names are resolved with Transform.Find relative to the body, so each
                            // must be a child name or slash path under it. Names not found are
                            // dropped, and the bones array is replaced only when at least one bone
                            // was found.
                            if (boneIndex < boneNames.Count && boneNames[boneIndex] != null) {
                                List<Transform> bones = new List<Transform>();
                                string[] names = boneNames[boneIndex];
                                int boneNameLength = names.Length;
                                for (int j = 0; j < boneNameLength; j++) {
                                    Transform bone = ChildBodyTrans.Find(names[j]);
                                    if (bone != null) {
                                        bones.Add(bone);
                                    }
                                }
                                if (bones.Count > 0) {
                                    skinBody.bones = bones.ToArray();
                                }
                            }
                        } else {
                            // A skinned renderer with no mesh is kept under the body but
                            // deactivated.
                            skinBody.transform.parent = ChildBodyTrans;
                            skinBody.gameObject.SetActive(false);
                        }
                    }
                    boneIndex++;
                } else {
                    // The object's name must match a child path under the body; it is then snapped
                    // to that node with identity local pose and unit scale.
                    Transform boneNode = ChildBodyTrans.Find(go.name);
                    if (boneNode != null) {
                        mTempTrans = go.transform;
                        mTempTrans.parent = boneNode;
                        mTempTrans.localPosition = Vector3.zero;
                        mTempTrans.localRotation = Quaternion.Euler(Vector3.zero);
                        mTempTrans.localScale = UnityEngine.Vector3.one;
                        go.SetLayer(m_CurrentChildLayer);
                    } else {
                        // With no matching node the object stays where the loader left it; only
                        // its skinned renderers get the light-probe and offscreen settings.
                        string strName = go.name;
                        SkinnedMeshRenderer[] smrs = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                        int smrLength = smrs.Length;
                        for (int j = 0; j < smrLength; j++) {
                            SkinnedMeshRenderer smr = smrs[j];
                            if (smr != null) {
                                smr.useLightProbes = m_bUseLightProb;
                                smr.updateWhenOffscreen = true;
                            } else {
                                UnityEngine.Debug.LogError("NewPlayer AttachExtraToBone failed.SkinnedMeshRenderer can not be null.");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets this transform to unit scale when attributes are present; without them it only logs.
    /// </summary>
    private void ChangeBodySize() {
        if (m_ChildAttr != null) {
            Vector3 natureSize = new Vector3(1, 1, 1);
            cachedTransform.localScale = natureSize;
        } else {
            UnityEngine.Debug.Log("Change Body Size Error: RoleAttr is null");
        }
    }

    /// <summary>
    /// Always records the target layer, but retags the existing hierarchy only after the body is
    /// built. Earlier calls reach the parts through m_CurrentChildLayer when they are attached.
    /// </summary>
    public void ChangeCurrentLayer(GameLayer targetLayer, GameLayer srcLayer) {
        m_CurrentChildLayer = targetLayer;
        if (!m_bBodyCreated) {
            return;
        }
        cachedGameObject.SetLayer(m_CurrentChildLayer, true, srcLayer);
    }

    /// <summary>
    /// Copies the pending loaders into a list before starting them, so a completion callback that
    /// removes its entry during LoadBodyAsync does not change the dictionary while it is being
    /// enumerated.
    /// </summary>
    private void StartDownLoadCloth() {
        if (m_dicAsyncBodyLoader.Count > 0) {
            List<ChildRoleLoader> list = new List<ChildRoleLoader>();
            foreach (KeyValuePair<ChildItemType, ChildRoleLoader> pair in m_dicAsyncBodyLoader) {
                list.Add(pair.Value);
            }
            for (int i = 0; i < list.Count; i++) {
                if (list[i] != null) {
                    list[i].LoadBodyAsync(new Callback<ChildRoleLoader, bool>(OnLoadRoleBodyFinish));
                } else {
                    UnityEngine.Debug.Log("NewPlayer StartDownLoadCloth, RoleBodyLoader is null.");
                }
            }
            list.Clear();
        }
    }

    /// <summary>
    /// On success the downloaded part replaces the local default; on failure the default stays.
    /// Either way the entry is removed, and once none remain a DOWNROLERES_END message carries this
    /// child's ID.
    /// </summary>
    private void OnLoadRoleBodyFinish(ChildRoleLoader roleBodyLoader, bool isLoadSuc) {
        if (isLoadSuc) {
            ChangeNetCloth(roleBodyLoader);
        }
        bool bRes = m_dicAsyncBodyLoader.Remove(roleBodyLoader.ChildItemType);
        if (bRes == false) {
            UnityEngine.Debug.Log("NewPlayer OnLoadRoleBodyFinish, Remove key Error, Check it");
        }

        if (m_dicAsyncBodyLoader.Count == 0) {
            Messenger<object>.Broadcast("DOWNROLERES_END", m_ChildAttr.ChildID);
        }
    }

    /// <summary>
    /// Goes straight to ProcessBody without the handling flag, then reapplies the skin color so the
    /// new part's materials get it.
    /// </summary>
    private void ChangeNetCloth(ChildRoleLoader bodyLoader) {
        ProcessBody(new List<ChildRoleLoader> { bodyLoader }, null);
        SkinColor = ComSkinColor.CurSkinColor;
    }

    public void CreateUIRoleCamera(UnityEngine.Vector3 topLeft, UnityEngine.Vector3 bottomRight, UnityEngine.Camera ca) {
        // Uses the default camera level, the Player_UI layer and a field of view of 15.
        CreateUIRoleCamera(topLeft, bottomRight, ca, new CameraLevel(CameraLevel.Default), GameLayer.Player_UI, 15);
    }

    /// <summary>
    /// Does nothing if a UI camera already exists. The camera draws only targetLayer without
    /// clearing, at the reference camera's depth. Its clip planes come from the CameraLevel's x and
    /// y, and its viewport is the screen box between the two world corners. A white directional
    /// light that only lights that layer is attached to it.
    /// </summary>
    public void CreateUIRoleCamera(UnityEngine.Vector3 topLeft, UnityEngine.Vector3 bottomRight, UnityEngine.Camera ca, CameraLevel camLevel, GameLayer targetLayer, float fieldOfView) {
        if (m_UIChildCamera == null) {
            if (ca == null) {
                // With no camera given, Camera.main provides the depth and the projection of the
                // corners.
                ca = UnityEngine.Camera.main;
            }
            m_UIChildCamera = new UnityEngine.GameObject("UIChildCamera");
            mTempTrans = m_UIChildCamera.transform;
            UnityEngine.Quaternion newCamRot = mTempTrans.localRotation;
            newCamRot.eulerAngles = new UnityEngine.Vector3(172.5f, 0, 180);
            mTempTrans.parent = cachedTransform;
            mTempTrans.localPosition = DEFAULT_CAMERA_POS;
            mTempTrans.localRotation = newCamRot;
            mTempTrans.localScale = UnityEngine.Vector3.zero;

            UnityEngine.Camera cam2RTT = m_UIChildCamera.AddComponent<UnityEngine.Camera>();
            cam2RTT.clearFlags = CameraClearFlags.Nothing;
            cam2RTT.depth = ca.depth;
            // One bit per layer, for example a layer numbered 9 gives the mask 512.
            cam2RTT.cullingMask = 1 << (int)targetLayer;
            cam2RTT.fieldOfView = fieldOfView;
            cam2RTT.nearClipPlane = camLevel.Level.x;
            cam2RTT.farClipPlane = camLevel.Level.y;
            UnityEngine.Vector3 sp1 = ca.WorldToScreenPoint(topLeft);
            UnityEngine.Vector3 sp2 = ca.WorldToScreenPoint(bottomRight);

            // Converts to a normalized viewport with a bottom-left origin. For example, on a
            // 1000x500 screen with topLeft at (100,400) and bottomRight at (300,100), the rect is
            // x 0.1, y 0.2, width 0.2, height 0.6.
            UnityEngine.Rect rt = new UnityEngine.Rect(sp1.x / UnityEngine.Screen.width, sp2.y / UnityEngine.Screen.height, (sp2.x - sp1.x) / UnityEngine.Screen.width, (sp1.y - sp2.y) / UnityEngine.Screen.height);
            if (rt != cam2RTT.rect) {
                cam2RTT.rect = rt;
            }

            // Moves the whole child onto the layer this camera and light are masked to.
            ChangeCurrentLayer(targetLayer, m_CurrentChildLayer);

            UnityEngine.GameObject RoleLight = new UnityEngine.GameObject("Player_UI_LIGHT");
            UnityEngine.Light RoleLightComponent = RoleLight.AddComponent<UnityEngine.Light>();
            RoleLightComponent.type = LightType.Directional;
            RoleLightComponent.color = UnityEngine.Color.white;
            RoleLightComponent.intensity = 0.35f;
            RoleLightComponent.renderMode = LightRenderMode.ForcePixel;
            RoleLightComponent.cullingMask = 1 << (int)targetLayer;
            mTempTrans = RoleLightComponent.transform;
            mTempTrans.parent = m_UIChildCamera.transform;
            mTempTrans.localRotation = UnityEngine.Quaternion.Euler(13.7f, 327.7f, 334.3f);
        }
    }

    /// <summary>
    /// Destroying the camera object also removes its child light. The model then returns to the
    /// Player layer.
    /// </summary>
    public void DestroyUIRoleCamera() {
        if (m_UIChildCamera != null) {
            UnityEngine.Object.Destroy(m_UIChildCamera);
            m_UIChildCamera = null;
            ChangeCurrentLayer(GameLayer.Player, m_CurrentChildLayer);
        }
    }

    /// <summary>
    /// Starts the load as a coroutine and returns before it finishes.
    /// </summary>
    public void ReplaceBodyPartSync(uint itemID, ChildItemType partType, string partResName, bool bShowLoading) {
        StartCoroutine(LoadBodyPartAsync(itemID, partType, partResName, bShowLoading));
    }

    public void RevertBodyPartSync(ChildItemType partType, bool bShowLoading) {
        StartCoroutine(UnloadBodyPartAsync(partType, bShowLoading));
    }

    /// <summary>
    /// A skin slot only changes the color via the item ID; every other slot loads the named
    /// resource.
    /// </summary>
    public IEnumerator LoadBodyPartAsync(uint itemID, ChildItemType partType, string partResName, bool bShowLoading) {
        if (partType == ChildItemType.ItemType_Skin) {
            _ChangeSkinByItem(itemID);
        } else {
            IEnumerator itor = _LoadBodyPartAsync(partType, partResName, bShowLoading);
            while (itor.MoveNext()) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The loading overlay goes up before waiting for the handling flag and comes down at the end
    /// on every path, including a null loader. Nothing is loaded when the slot already holds the
    /// same resource.
    /// </summary>
    IEnumerator _LoadBodyPartAsync(ChildItemType partType, string partResName, bool bShowLoading) {
        if (bShowLoading) {
            LoadingMgr.ShowLoading(true);
        }
        while (!BeginHandling()) {
            yield return null;
        }
        ChildRoleLoader gtBodyLoader = GetRoleBodyLoader(partResName, partType);
        if (gtBodyLoader != null) {
            if (LoaderNeedProc(gtBodyLoader)) {
                List<ChildItemType> releaseTypeList = new List<ChildItemType>();
                List<ChildRoleLoader> attachLoaderList = new List<ChildRoleLoader>();
                attachLoaderList.Add(gtBodyLoader);
                ProcessLoader(ref attachLoaderList, ref releaseTypeList);
                // If the requested part is a download, the local default for the slot is loaded
                // now and the download starts below.
                attachLoaderList = GetAttachRoleBodyLoaderList(attachLoaderList);
                // Skips loading when nothing needs attaching and no slot to be released is
                // occupied.
                if (attachLoaderList.Count != 0 || CheckHasBodyChange(releaseTypeList)) {
                    // Pending downloads for released slots are cancelled so they cannot reattach a
                    // part afterwards.
                    ReleaseAsyncBodyLoader(releaseTypeList);
                    IEnumerator itor = LoadAttachRoleBody(attachLoaderList);
                    while (itor.MoveNext()) {
                        yield return null;
                    }
                    ProcessBody(attachLoaderList, releaseTypeList);
                    SkinColor = ComSkinColor.CurSkinColor;
                }
                StartDownLoadCloth();
            }
        } else {
            UnityEngine.Debug.LogError("NewPlayer _LoadBodyPartAsync ,RoleBodyLoader can not be null. name: " + partResName + " ,type: " + partType);
        }
        EndHandling();
        if (bShowLoading) {
            LoadingMgr.ShowLoading(false);
        }
    }

    private void ReleaseAsyncBodyLoader(List<ChildItemType> clothTypeList) {
        for (int i = 0; i < clothTypeList.Count; i++) {
            ReleaseAsyncBodyLoader(clothTypeList[i]);
        }
    }

    /// <summary>
    /// Releases and forgets the slot's pending download; absent slots are ignored.
    /// </summary>
    private void ReleaseAsyncBodyLoader(ChildItemType clothTypeList) {
        if (m_dicAsyncBodyLoader.ContainsKey(clothTypeList)) {
            m_dicAsyncBodyLoader[clothTypeList].Release();
            m_dicAsyncBodyLoader.Remove(clothTypeList);
        }
    }

    /// <summary>
    /// Releases every pending download and empties the table, so no completion callback reattaches
    /// anything later.
    /// </summary>
    public void ReleaseLoadingBodyLoader() {
        foreach (KeyValuePair<ChildItemType, ChildRoleLoader> pair in m_dicAsyncBodyLoader) {
            if (pair.Value != null) {
                pair.Value.Release();
            }
        }
        m_dicAsyncBodyLoader.Clear();
    }

    /// <summary>
    /// Replaces attachList by reference with one loader per slot, the last entry for a slot
    /// winning; for example two hair loaders in the list leave only the second. Null entries are
    /// dropped, and a null list becomes empty.
    /// </summary>
    private void ProcessLoader(ref List<ChildRoleLoader> attachList, ref List<ChildItemType> releaseList) {
        ChildRoleLoader[] tempList = new ChildRoleLoader[(int)ChildItemType.TypeMax];

        if (tempList == null) {
            return;
        }

        if (attachList == null) {
            attachList = new List<ChildRoleLoader>();
        }
        Dictionary<ChildItemType, ChildRoleLoader> dicCloth = new Dictionary<ChildItemType, ChildRoleLoader>();
        for (int i = 0; i < attachList.Count; i++) {
            if (attachList[i] == null) {
                continue;
            }
            dicCloth[attachList[i].ChildItemType] = attachList[i];
        }
        ChildItemType clothType = ChildItemType.TypeMax;
        for (int i = 0; i < tempList.Length; i++) {
            if (tempList[i] == null) {
                continue;
            }
            clothType = tempList[i].ChildItemType;
            if (releaseList.Contains(clothType)) {
                releaseList.Remove(clothType);
            }
            dicCloth[clothType] = tempList[i];
        }
        attachList = new List<ChildRoleLoader>(dicCloth.Values);
    }

    /// <summary>
    /// Reverting the skin slot sets the skin item ID back to 0; other slots are rebuilt from the
    /// attributes.
    /// </summary>
    public IEnumerator UnloadBodyPartAsync(ChildItemType clothType, bool bShowLoading) {
        if (clothType == ChildItemType.ItemType_Skin) {
            _ChangeSkinByItem(0);
        } else {
            IEnumerator itor = _UnloadBodyPartAsync(clothType, bShowLoading);
            while (itor.MoveNext()) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Acts only when the slot currently holds a part. The slot is reloaded from what the
    /// attributes now name, or its initial resource, and it is emptied when no loader can be made.
    /// The overlay is shown and hidden the same way as in _LoadBodyPartAsync.
    /// </summary>
    private IEnumerator _UnloadBodyPartAsync(ChildItemType clothType, bool bShowLoading) {
        if (bShowLoading) {
            LoadingMgr.ShowLoading(true);
        }
        while (!BeginHandling()) {
            yield return null;
        }
        ChildRoleLoader bodyLoader = m_arBodyLoader[(byte)clothType];
        if (bodyLoader != null) {
            List<ChildItemType> releaseTypeList = new List<ChildItemType>();
            ChildRoleLoader[] arrAttachLoader = new ChildRoleLoader[6];
            ChildRoleLoader newLoader = GetCurrentBodyLoader(clothType);
            if (newLoader != null) {
                if (LoaderNeedProc(newLoader)) {
                    int index = (byte)clothType;
                    if (index <= arrAttachLoader.Length) {
                        arrAttachLoader[index] = newLoader;
                    }
                }
            } else {
                releaseTypeList.Add(clothType);
            }
            List<ChildRoleLoader> attachLoaderList = GetAttachRoleBodyLoaderList(arrAttachLoader);
            if (attachLoaderList.Count != 0 || CheckHasBodyChange(releaseTypeList)) {
                IEnumerator itor = LoadAttachRoleBody(attachLoaderList);
                while (itor.MoveNext()) {
                    yield return null;
                }
                ProcessBody(attachLoaderList, releaseTypeList);
                SkinColor = ComSkinColor.CurSkinColor;
            }
            StartDownLoadCloth();
        }
        EndHandling();
        if (bShowLoading) {
            LoadingMgr.ShowLoading(false);
        }
    }

    /// <summary>
    /// Returns false only when the slot already holds a loader with the same resource name; an
    /// empty slot or a different name returns true.
    /// </summary>
    private bool LoaderNeedProc(ChildRoleLoader bodyLoader) {
        int index = (byte)bodyLoader.ChildItemType;
        if (index < m_arBodyLoader.Length && m_arBodyLoader[index] != null && bodyLoader != null && m_arBodyLoader[index].ResuceName == bodyLoader.ResuceName) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True when at least one slot to be released currently holds a loader; an empty or null list
    /// gives false.
    /// </summary>
    private bool CheckHasBodyChange(List<ChildItemType> releaseTypeList) {
        bool bRes = false;
        if (releaseTypeList != null) {
            for (int i = 0; i < releaseTypeList.Count; i++) {
                if (m_arBodyLoader[(byte)releaseTypeList[i]] != null) {
                    bRes = true;
                    break;
                }
            }
        }
        return bRes;
    }

    /// <summary>
    /// Only an equipped new item triggers a replacement, using the item's atlas name plus ".clh";
    /// oldEquip is not read here.
    /// </summary>
    private void UpdateBody(CEquipItem oldEquip, CEquipItem newEquip, ChildItemType newType) {
        if (newEquip != null && newEquip.IsEquiped) {
            string strResName = newEquip.ItemInfo.m_strAtlas + ".clh";
            ReplaceBodyPartSync(newEquip.ItemInfo.m_nType, newType, strResName, false);
        }
    }

    /// <summary>
    /// A new item goes to the slot given by its cloth position; with no new item, the old item's
    /// slot is reverted.
    /// </summary>
    private void UpdateBodyOther(CEquipItem oldEquip, CEquipItem newEquip) {
        if (newEquip != null) {
            ChildItemType newType = (ChildItemType)newEquip.GetClothPos();
            UpdateBody(oldEquip, newEquip, newType);
        } else if (oldEquip != null) {
            RevertBodyPartSync((ChildItemType)oldEquip.GetClothPos(), false);
        }
    }

    /// <summary>
    /// An ID of 0 is what UnloadBodyPartAsync and RevertBodyAsync pass to revert the skin.
    /// </summary>
    private void _ChangeSkinByItem(uint itemType) {
        ComSkinColor.CurSkinID = itemType;
        SkinColor = ComSkinColor.CurSkinColor;
    }

    /// <summary>
    /// Cancels every pending download, then rebuilds every slot from the attributes in one pass,
    /// loading only slots whose resource differs and emptying those with no loader. The skin slot
    /// gets only a color reset.
    /// </summary>
    public IEnumerator RevertBodyAsync(bool bShowLoading) {
        if (bShowLoading) {
            LoadingMgr.ShowLoading(true);
        }
        while (!BeginHandling()) {
            yield return null;
        }
        for (int i = 0; i < 6; i++) {
            ReleaseAsyncBodyLoader((ChildItemType)((byte)i));
        }

        List<ChildItemType> releaseTypeList = new List<ChildItemType>();
        List<ChildRoleLoader> attachLoaderList = new List<ChildRoleLoader>();

        // Walks byte values from ItemType_Hair up to 5, handling the skin slot separately when it
        // falls in that range.
        ChildItemType clothType = ChildItemType.ItemType_Hair;
        while ((byte)clothType < 6) {
            if (clothType == ChildItemType.ItemType_Skin) {
                _ChangeSkinByItem(0);
            } else {
                ChildRoleLoader bodyLoader = GetCurrentBodyLoader(clothType);
                if (bodyLoader != null) {
                    if (LoaderNeedProc(bodyLoader)) {
                        attachLoaderList.Add(bodyLoader);
                    }
                } else {
                    releaseTypeList.Add(clothType);
                }
            }
            clothType = (ChildItemType)((byte)clothType + 1);
        }

        attachLoaderList = GetAttachRoleBodyLoaderList(attachLoaderList);
        if (attachLoaderList.Count != 0 || CheckHasBodyChange(releaseTypeList)) {
            ReleaseAsyncBodyLoader(releaseTypeList);
            IEnumerator itor = LoadAttachRoleBody(attachLoaderList);
            while (itor.MoveNext()) {
                yield return null;
            }
            ProcessBody(attachLoaderList, releaseTypeList);
            SkinColor = ComSkinColor.CurSkinColor;
        }
        StartDownLoadCloth();

        EndHandling();
        if (bShowLoading) {
            LoadingMgr.ShowLoading(false);
        }
    }

    /// <summary>
    /// Starts the full revert as a coroutine and returns right away.
    /// </summary>
    public void RevertBodySync(bool bShowLoading) {
        StartCoroutine(RevertBodyAsync(bShowLoading));
    }

    /// <summary>
    /// Stops all coroutines first so no outfit change runs during teardown. Unity's Destroy takes
    /// effect at the end of the frame, so the slot releases after it still act on live fields.
    /// </summary>
    public void DestroyChildObj() {
        StopAllCoroutines();
        if (m_newChildStyle != null) {
            m_newChildStyle.BeRemoved();
        }
        m_newChildStyle = null;
        ReleaseLoadingBodyLoader();
        Destroy(gameObject);
        for (int i = 0; i < 6; i++) {
            ReleaseBodyLoader((ChildItemType)((byte)i));
            ReleaseAsyncBodyLoader((ChildItemType)((byte)i));
        }
    }

    /// <summary>
    /// Returns 0 when attributes are not set yet.
    /// </summary>
    private uint ChildId {
        get {
            if (ChildAttrData != null) {
                return ChildAttrData.ChildID;
            }
            return 0;
        }
    }

    /// <summary>
    /// Registers the handlers for attribute sync, dress-up replies and rename replies.
    /// </summary>
    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynChildAttrInfo, new NetMsgProcessor(OnSynChildAttrInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildDressUpRes, new NetMsgProcessor(OnChildDressUpRes));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChildNameRes, new NetMsgProcessor(OnChangeChildNameRes));
    }

    /// <summary>
    /// Pushes the stored name and main-child flag into the title; does nothing when no title was
    /// created.
    /// </summary>
    private void RefreshChildName() {
        if (ChildAttrData == null) {
            UnityEngine.Debug.LogWarning("NewChild.RefreshChildName ChildAttrData should null be null");
            return;
        }
        if (m_NewChildTitle != null) {
            m_NewChildTitle.SetChildName(ChildAttrData.StrChildName, PrideLor.Client.Logic.CommonLogicData.IsMainChild(ChildAttrData.ParentsID));
        }
    }

    /// <summary>
    /// Removes this child from ChildManager after the base class cleanup.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        ChildManager.RemoveChildFromManager(this);
    }

    /// <summary>
    /// Ignores messages for other children. Sync type 1 also redresses the model before the
    /// attributes are refreshed, and type 3 refreshes the name title afterwards.
    /// </summary>
    private void OnSynChildAttrInfo(GameMsgBase Msg) {
        GameMsg_S2C_SynChildAttrInfo msg = Msg as GameMsg_S2C_SynChildAttrInfo;
        if (msg == null || ChildAttrData == null) {
            return;
        }
        if (msg.ChildID == ChildId) {
            if (msg.m_SynType == 1) {
                RefreshChild(msg.m_RefreshAttr);
            }
            ChildAttrData.Refresh(msg.m_RefreshAttr);
            if (msg.m_SynType == 3) {
                RefreshChildName();
            }
        }
    }

    /// <summary>
    /// Only a result of 0 for this child's ID updates the stored name and the title.
    /// </summary>
    private void OnChangeChildNameRes(GameMsgBase Msg) {
        GameMsg_S2C_ChangeChildNameRes msg = Msg as GameMsg_S2C_ChangeChildNameRes;
        if (msg == null || ChildAttrData == null) {
            return;
        }
        if (msg.m_requestRes == 0) {
            if (msg.m_ChildID == ChildId) {
                ChildAttrData.StrChildName = msg.m_strChildName;
                RefreshChildName();
            }
        }
    }

    /// <summary>
    /// Changes only the slots whose item ID differs. An ID of 0 reverts the slot; any other ID
    /// loads that item's resource. The attributes are stored before any slot changes, so reverts
    /// and later compares use the new outfit.
    /// </summary>
    private void RefreshChild(ChildAttr refreshAttr) {
        if (refreshAttr != null) {
            // Copied so the comparison keeps the pre-refresh values even if Refresh changes the
            // same dictionary in place. For example, hair going from 101 to 0 reverts hair, and 0
            // to 205 loads item 205.
            Dictionary<ChildItemType, UInt32> dicCur = ChildAttrData.CurBodyClothDic != null ? new Dictionary<ChildItemType, UInt32>(ChildAttrData.CurBodyClothDic) : null;
            Dictionary<ChildItemType, UInt32> dicToBe = refreshAttr.CurBodyClothDic;
            ChildAttrData.Refresh(refreshAttr);
            UInt32 curItemID = 0;
            UInt32 toBeItemID = 0;
            for (ChildItemType type = ChildItemType.ItemType_Hair; type < ChildItemType.TypeMax; type = (ChildItemType)((byte)type + 1)) {
                curItemID = dicCur != null && dicCur.ContainsKey(type) ? dicCur[type] : 0;
                toBeItemID = dicToBe != null && dicToBe.ContainsKey(type) ? dicToBe[type] : 0;
                if (toBeItemID == curItemID) {
                    continue;
                }
                if (toBeItemID == 0) {
                    RevertBodyPartSync(type, true);
                } else {
                    CItemInfo item = StaticData.ItemDataMgr.GetByID(toBeItemID);
                    // The slot comes from the item's own child type rather than the loop's type.
                    ReplaceBodyPartSync(item.m_nType, (ChildItemType)item.GetChildType(), item.m_strAtlas + ".clh", false);
                }
            }
        }
    }

    /// <summary>
    /// On a result of 0, redresses this child from each refreshed entry that carries its ID; other
    /// entries are ignored.
    /// </summary>
    private void OnChildDressUpRes(GameMsgBase Msg) {
        GameMsg_S2C_ChildDressUpRes msg = Msg as GameMsg_S2C_ChildDressUpRes;
        if (msg != null) {
            if (msg.m_requestRes == 0) {
                List<ChildAttr> listRefresh = msg.m_RefreshAttr;
                if (listRefresh != null) {
                    for (int i = 0; i < listRefresh.Count; i++) {
                        if (listRefresh[i].ChildID == ChildAttrData.ChildID) {
                            RefreshChild(listRefresh[i]);
                        }
                    }
                }
            }
        }
    }
}
