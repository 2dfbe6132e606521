/*
 * Binds a player's clothing parts to the role skeleton and tracks them by cloth type. It uses
 * parallel arrays indexed by (int)ItemCloth_Type for render objects, loaders, bone-attached extras
 * with their base scales, detached "separate-effect" objects and particle emission tables.
 * AttachToBone picks a path from the resource name prefix. AttachExtraToBone hangs one object on a
 * named bone at an offset; AttachBodyToBone rebinds skinned meshes to bones found under the role
 * body or hangs objects by name. Socks and leg-tattoo parts supply a leg material that is swapped
 * into suit, leg and feet renders, and detaching or releasing them swaps the default skin back.
 * Player-derived references are fetched lazily from NewPlayer and cached on first non-null read.
 */
using PrideLor.Client.Common;
using Common = PrideLor.Client.Common;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Role;

/// <summary>
/// Player身体绑定组件
/// </summary>
public class PlayerComBody
{
    /// <summary>
    /// Owning player; the lazy getters below read from it, and most of them return null or a
    /// fallback when it is null.
    /// </summary>
    private NewPlayer m_Player;
    private PlayerBone m_RoleBone;
    private Material m_LegMaterial;
    /// <summary>
    /// Each per-type array has ItemCloth_Type_Max slots and is indexed by the cast cloth type; a
    /// slot stays null until a part of that type is attached. This one holds the loader's render
    /// object list, and the same array is handed to PlayerComSkin when ComSkin is first read.
    /// </summary>
    private List<GameObject>[] m_arBodyRenderList = new List<GameObject>[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    private RoleBodyLoader[] m_arBodyLoader = new RoleBodyLoader[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    private GameObject[] m_arBodyExtra = new GameObject[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    /// <summary>
    /// Local scale recorded when an extra is attached; PlayTransitionAni uses it as the target of
    /// the grow-in animation.
    /// </summary>
    private Vector3[] m_arBodyExtraScale = new Vector3[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    /// <summary>
    /// Separate-effect child of an extra, moved under the player root; DettachExtraFromBone
    /// destroys it together with its extra.
    /// </summary>
    private GameObject[] m_arBodyExtraSpEffect = new GameObject[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    /// <summary>
    /// Per type, maps each particle system to its base emission rate, which ChangeEffectLevel
    /// scales by the effect level.
    /// </summary>
    private Dictionary<ParticleSystem, float>[] m_dicClothParticleEffect = new Dictionary<ParticleSystem, float>[(int)Common.ItemCloth_Type.ItemCloth_Type_Max];
    /// <summary>
    /// Scratch reference reused by the attach methods; it has no meaning between calls.
    /// </summary>
    private Transform mTempTrans;
    private Transform mTrans;
    private Transform mRoleBodyTrans;

    private PlayerAttr m_RoleAttr;
    private PlayerComSkin mComSkin;
    /// <summary>
    /// Starts true in the constructor; every object attached later is activated or hidden to match
    /// this flag.
    /// </summary>
    private bool m_IsShow;
    /// <summary>
    /// 是否显示当前部件
    /// </summary>
    /// <value><c>true</c> if this instance is show; otherwise, <c>false</c>.</value>
    public bool IsShow
    {
        set
        {
            // Only a real change does work, so setting the same value twice does not walk the
            // parts again.
            if (m_IsShow != value)
            {
                m_IsShow = value;
                // Walks from Hair up to Max, so cloth types below Hair are not toggled here;
                // separate effects are handled by ShowExtraSpEffect because SetBodyPartState does
                // not touch them.
                for (Common.ItemCloth_Type type = Common.ItemCloth_Type.ItemCloth_Type_Hair; type < Common.ItemCloth_Type.ItemCloth_Type_Max; type++)
                {
                    SetBodyPartState(type, value);
                }
                ShowExtraSpEffect(value);
            }
        }
    }

    public PlayerAttr RoleAttr
    {
        get
        {
            // Once a non-null value is cached it is kept, even if the player later exposes a
            // different attribute object.
            if (m_RoleAttr == null && m_Player != null)
            {
                m_RoleAttr = m_Player.RoleAttr;
            }
            return m_RoleAttr;
        }
    }

    private Transform RoleBodyTrans
    {
        get
        {
            if (mRoleBodyTrans == null && m_Player != null && m_Player.RoleBody != null)
            {
                mRoleBodyTrans = m_Player.RoleBody.transform;
            }
            return mRoleBodyTrans;
        }
    }

	private bool m_buseLightProb
	{
		// Read from the player on every access rather than cached; false when there is no player.
		get{ return m_Player == null ? false : m_Player.useLightProb; }
	}
	
    private PlayerBone RoleBone
    {
        get
        {
            if (m_RoleBone == null && m_Player != null)
            {
                m_RoleBone = m_Player.RoleBone;
            }
            return m_RoleBone;
        }
    }

    private Transform cachedTransform
    {
        get
        {
            if (mTrans == null && m_Player != null)
            {
                mTrans = m_Player.cachedTransform;
            }

            return mTrans;
        }
    }

    public Common.GameLayer m_CurrentPlayerLayer
    {
        // Falls back to GameLayer.NONE without a player, and that layer is then passed to SetLayer
        // on attached objects.
        get { return m_Player == null ? Common.GameLayer.NONE : m_Player.m_CurrentPlayerLayer; }
    }

    public PlayerComSkin ComSkin
    {
        get
        {
            if (mComSkin == null)
            {
                // Built on first access around the shared render list array, taking the player's
                // current skin colour if a player exists.
                mComSkin = new PlayerComSkin(m_arBodyRenderList);
                if (m_Player != null)
                {
                    mComSkin.SkinColor = m_Player.ComSkinColor.CurSkinColor;
                }
            }
            return mComSkin;
        }
    }

    public PlayerComBody(NewPlayer player)
    {
        m_Player = player;
        m_IsShow = true;
    }

    /// <summary>
    /// 绑定部件到对应骨骼上（身体）
    /// </summary>
    /// <param name="bodyLoader"></param>
    public void AttachToBone(RoleBodyLoader bodyLoader)
    {
        // Without a skeleton the call only logs; no part is attached and no effect level or trail
        // setting is applied.
        if (RoleBone == null)
        {
            Debug.Log("Attach to Bone Error: RoleBone is null");
            return;
        }
        if (bodyLoader != null)
        {
            // Prefixes are tested in order and the first match wins; each named prefix goes to a
            // single bone, and any other name takes the skinned-mesh path.
            string bodyName = bodyLoader.ResuceName;
            //绑定背饰
            if (bodyName.StartsWith("wing_"))
            {
                AttachExtraToBone(bodyLoader, RoleBone.m_BackBone, RoleBone.WingOffsetPos, RoleBone.WingOffsetRot);
            }//绑定尾饰
            else if (bodyName.StartsWith("hip_"))
            {
                AttachExtraToBone(bodyLoader, RoleBone.m_TailBone, RoleBone.HipOffsetPos, RoleBone.HipOffsetRot);
            }//绑定左手物件
            else if (bodyName.StartsWith("lefthand_"))
            {
                AttachExtraToBone(bodyLoader, RoleBone.m_LeftHandBone, RoleBone.LeftHandOffsetPos, RoleBone.LeftHandOffsetRot);
            }//绑定右手物件
            else if (bodyName.StartsWith("righthand_"))
            {
                AttachExtraToBone(bodyLoader, RoleBone.m_RightHandBone, RoleBone.RightHandOffsetPos, RoleBone.RightHandOffsetRot);
            }//绑定肩饰
            else if (bodyName.StartsWith("shoulders_"))
            {
                // The shoulder slot comes from the last two characters: a second-to-last 'r' adds
                // 2 and a final '2' adds 1. For example, a name ending "r2" gives 3, "l2" gives 1
                // and "r1" gives 2. The "shoulders_" prefix guarantees the name is long enough to
                // index.
                int index = 0;
                var strIndex = bodyName.Length - 2;
                if (bodyName[strIndex] == 'r')
	            {
                    index = 2;
	            }
                strIndex = bodyName.Length - 1;
                if (bodyName[strIndex] == '2')
                {
                    index += 1;
                }
                AttachExtraToBone(bodyLoader, RoleBone.m_ShoulderBone[index], RoleBone.ShoulderOffsetPos[index], RoleBone.ShoulderOffsetRot[index]);
            }
            else
            {
                AttachBodyToBone(bodyLoader);
            }

            // Runs after attaching so that the particle table just stored for this type takes the
            // current cloth effect level.
            ChangeClothItemEffect(bodyLoader.ClothType);

            ShowTrailEffectBySetting();
        }
    }

    public void DettachFromBone(int typeIndex)
    {
        // Looks up the registered loader; an empty slot or out-of-range index gives null, and the
        // overload then does nothing.
        DettachFromBone(GetBodyLoader(typeIndex));
    }

    public void PlayTransitionAni()
    {
        GameObject go = null;
        // Only Wing and Hip slots animate: the x scale starts at 0.001 and iTween grows it back to
        // the recorded scale over 1.67 seconds.
        for (int i = 0; i < m_arBodyExtra.Length; i++)
        {
            if (CheckTransitionPart((Common.ItemCloth_Type)i))
            {
                go = m_arBodyExtra[i];
                if (go != null)
                {
                    Vector3 scale = m_arBodyExtraScale[i];
                    go.transform.localScale = new Vector3(0.001f, scale.y, scale.z);
                    //发丝穿戴动画
                    Hashtable hash = new Hashtable();
                    hash.Add("time", 1.67f);
                    hash.Add("scale", scale);
                    iTween.ScaleTo(go, hash);
                }
            }
        }
    }

    /// <summary>
    /// [silly hack function]
    /// </summary>
    public void ChangeClothItemEffect(Common.ItemCloth_Type clothType)
    {
        // Null when the type was never attached or has been detached, in which case nothing
        // changes.
        Dictionary<ParticleSystem, float> dict = m_dicClothParticleEffect[(int)clothType];
        if (dict != null)
        {
            foreach (ParticleSystem comp in dict.Keys)
            {
                // Passes forceRenderer false, so untagged systems get their emission scaled and
                // tagged ones have their renderer toggled.
                ChangeEffectLevel(comp, false, dict[comp], PlayerSetting.ClothEffectLevel);
            }
        }
    }

    /// <summary>
    /// 脱离装备，还原身体
    /// </summary>
    /// <param name="bodyLoader"></param>
    public void DettachFromBone(RoleBodyLoader bodyLoader)
    {
        if (bodyLoader != null)
        {
            // The leg material is restored before any object is destroyed, while the render lists
            // still hold the affected parts.
            var clothType = bodyLoader.ClothType;
            //清除贴图引用
            if (bodyLoader.ClothType == Common.ItemCloth_Type.ItemCloth_Type_Socks || bodyLoader.ClothType == Common.ItemCloth_Type.ItemCloth_Type_TattooLeg)
            {
                // Passing null makes ReplaceDefaultLegMat put the default leg skin back on suit,
                // leg and feet renders and clear the stored leg material.
                ReplaceDefaultLegMat(null);
            }
            else
            {
                // For a suit, leg or feet part, reapplies the active custom leg material over the
                // default skin on that part's renders; other types are ignored there.
                ReplaceDefaultLegMatForNewPart(bodyLoader.ClothType);
            }
            string bodyName = bodyLoader.ResuceName;
            // Every bone-attached prefix destroys the extra slot for this type; skinned parts keep
            // their render objects, which ReleaseRender handles.
            if (bodyName.StartsWith("wing_"))
            {
                DettachExtraFromBone(clothType);
            }
            else if (bodyName.StartsWith("hip_"))
            {
                DettachExtraFromBone(clothType);
            }
            else if (bodyName.StartsWith("lefthand_"))
            {
                DettachExtraFromBone(clothType);
            }
            else if (bodyName.StartsWith("righthand_"))
            {
                DettachExtraFromBone(clothType);
            }
            else if (bodyName.StartsWith("shoulders_"))
            {
                DettachExtraFromBone(clothType);
            }

            // Cleared for every detached type whatever its prefix, so later ShowClothEffect or
            // ChangeClothItemEffect calls skip it.
            m_dicClothParticleEffect[(int)clothType] = null;     
        }
    }

    /// <summary>
    /// 设置对应部件的显示状态
    /// </summary>
    /// <param name="clothType">部件类型</param>
    /// <param name="show">true to show</param>
    public void SetBodyPartState(Common.ItemCloth_Type clothType, bool show)
    {
        // The extra and every render object of the type follow the flag together.
        GameObject extraGO = m_arBodyExtra[(int)clothType];
        if (extraGO != null)
        {
            extraGO.SetActive(show);
        }
        List<GameObject> list = m_arBodyRenderList[(int)clothType];
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].SetActive(show);
            }
        }
    }

    public GameObject GetBodyExtra(Common.ItemCloth_Type itemClothType)
    {
        // Both ends are excluded, so Null and Max return null instead of indexing.
        if (itemClothType < Common.ItemCloth_Type.ItemCloth_Type_Max && itemClothType > Common.ItemCloth_Type.ItemCloth_Type_Null)
        {
            return m_arBodyExtra[(int)itemClothType];
        }
        else
        {
            return null;
        }
    }

    public void ReplaceDefaultLegMat(Material mat)
    {
        // Renders are only rewritten when the material actually changes, but the field is updated
        // either way.
        if (m_LegMaterial != mat)
        {
            // Trace: socks bring material S while none is stored, so each call sets the stored
            // material to default D and swaps D-named materials for S, and the field becomes S. A
            // later call with null swaps S-named materials back to D and leaves the field null.
            ReplaceLegMatToRender(mat, Common.ItemCloth_Type.ItemCloth_Type_Suit);
            ReplaceLegMatToRender(mat, Common.ItemCloth_Type.ItemCloth_Type_Leg);
            ReplaceLegMatToRender(mat, Common.ItemCloth_Type.ItemCloth_Type_Feet);
        }
        m_LegMaterial = mat;
    }

    public void ReplaceDefaultLegMatForNewPart(Common.ItemCloth_Type itemtype)
    {
        // Only suit, leg and feet parts carry leg skin; other types pass through untouched.
        if (itemtype == Common.ItemCloth_Type.ItemCloth_Type_Suit || itemtype == Common.ItemCloth_Type.ItemCloth_Type_Leg || itemtype == Common.ItemCloth_Type.ItemCloth_Type_Feet)
        {
            if (RoleAttr != null)
            {
                // The default leg skin depends on whether the role is a boy.
                Material defSkin = SkinnLoader.GetDefaultLegSkinMat(RoleAttr.IsBoy);
                // Swapping is needed only while a custom leg material different from the default
                // is active.
                if (m_LegMaterial != null && defSkin != m_LegMaterial)
                {
                    _ReplaceMatToRender(itemtype, defSkin, m_LegMaterial);
                }
            }
            else
            {
                Debug.Log("Replace Default Leg Mat Error: RoleAttr is null");
            }
        }
    }

    /// <summary>
    /// (hack)
    /// </summary>
    /// <param name="clothType"></param>
    bool CheckTransitionPart(Common.ItemCloth_Type clothType)
    {
        if (clothType == Common.ItemCloth_Type.ItemCloth_Type_Wing
            || clothType == Common.ItemCloth_Type.ItemCloth_Type_Hip)
        {
            return true;
        }
        return false;
    }

    void ChangeEffectLevel(ParticleSystem ps, bool forceRenderer, float emissionRate, int level)
    {
        // A particle system can carry a level tag in its name between "[el]" and "[-]". For
        // example, "fx[el]2[-]" gives limit 2, so its renderer shows only when the level is at
        // least 2. A tag that does not parse as an sbyte leaves hasLevel false, and the system
        // falls through to the other branches.
        string name = ps.name;

        bool hasLevel = false;
        sbyte limit = -128;
        if (!string.IsNullOrEmpty(name))
        {
            int begin = name.IndexOf("[el]");
            if (begin >= 0)
            {
                int end = name.IndexOf("[-]", begin);
                string substr = name.Substring(begin + "[el]".Length, end - begin - "[el]".Length);
                hasLevel = sbyte.TryParse(substr, out limit);
            }
        }

        if (hasLevel)
        {
            // Tagged systems only have their renderer toggled; their emission rate is left alone.
            if (ps.renderer != null)
            {
                ps.renderer.enabled = (level >= limit);
            }
        }
        else if (forceRenderer)
        {
            // Forced mode just enables the renderer for a positive level, so the level -1 used for
            // hiding turns it off.
            ps.renderer.enabled = (level > 0);
        }
        else
        {
            // The level acts as a percentage of the stored base rate. For example, base 40 at
            // level 50 gives 20, and any level of 0 or below gives 0.
            ps.emissionRate = emissionRate * (level > 0 ? level : 0) / 100f;
        }
    }

    /// <summary>
    /// 绑定主要部件到男骨骼
    /// </summary>
    /// <param name="bodyLoader"></param>
    /// <returns></returns>
    void AttachBodyToBone(RoleBodyLoader bodyLoader)
    {
        if (bodyLoader != null)
        {
            Quaternion defRotation = new Quaternion(0, 0, 0, 0);
            List<string[]> boneNameList = new List<string[]>();
            // Bone names arrive as boxed StringHolder objects; entry n lists the bones for the
            // n-th render object that has a renderer.
            List<object> boneNames = bodyLoader.GetBoneNames;
            if (boneNames != null)
            {
                foreach (var boneName in boneNames)
                {
                    if (boneName != null)
                    {
                        StringHolder sh = (StringHolder)boneName;
                        boneNameList.Add(sh.content);
                    }
                }
            }

            // The loader's list is stored as is, so later material swaps, visibility toggles and
            // ReleaseRender work on these same objects.
            List<GameObject> renderObjs = bodyLoader.GetMainGameObject;
            m_arBodyRenderList[(int)bodyLoader.ClothType] = renderObjs;

            // The loader's particle table replaces whatever was stored for this type.
            m_dicClothParticleEffect[(int)bodyLoader.ClothType] = bodyLoader.GetClothParticleEffect;

            int index = 0;
            // Each object takes one of three paths: a skinned mesh with a mesh is rebound to the
            // role body's bones; a skinned renderer without a mesh is parked under the body and
            // hidden; an object with no renderer is hung by name or by prefix.
            for (int i = 0, length = renderObjs.Count; i < length; i++)
            {
                var renderer_obj = renderObjs[i];
                if (renderer_obj.renderer != null)
                {
                    SkinnedMeshRenderer renderer = renderer_obj.renderer as SkinnedMeshRenderer;
                    if (renderer != null)
                    {
                        //动态骨骼
                        if (renderer.sharedMesh != null)
                        {
                            // The skinned object is placed at the body origin, so its vertices
                            // follow the bones rather than its own transform.
                            mTempTrans = renderer.transform;
                            mTempTrans.parent = RoleBodyTrans;
                            mTempTrans.localPosition = Vector3.zero;
                            mTempTrans.rotation = defRotation;
                            // Offscreen updating keeps bounds current even when the mesh is
                            // outside the camera view.
                            renderer.updateWhenOffscreen = true;
							renderer.useLightProbes = m_buseLightProb;

                            CommonFunc.SetLayer(renderer_obj, m_CurrentPlayerLayer);
							
                            // The bounds check and the lookup both use index, which counts
                            // only objects that have a renderer.
                            if (index < boneNameList.Count && boneNameList[index] != null)
                            {
                                List<Transform> boneList = new List<Transform>();
                                foreach (var boneName in boneNameList[index])
                                {
                                    // Bones are searched for under the role body; names that are
                                    // not found are skipped, and if none are found the renderer
                                    // keeps its existing bones.
                                    Transform trans = RoleBodyTrans.Find(boneName);
                                    if (trans != null)
                                    {
                                        boneList.Add(trans);
                                    }
                                }
                                if (boneList.Count > 0)
                                {
                                    renderer.bones = boneList.ToArray();
                                }
                            }
                        }
                        else
                        {
                            renderer.transform.parent = RoleBodyTrans;
                            renderer.gameObject.SetActive(false);
                        }
                    }
                    index++;
                }
                else
                {
                    // An object with no renderer whose name matches a transform under the role
                    // body is parented there with an identity local pose.
                    Transform trans = RoleBodyTrans.Find(renderer_obj.name);
                    if (trans != null)
                    {
                        //部件（贴图）绑定骨骼
                        mTempTrans = renderer_obj.transform;
                        mTempTrans.parent = trans;
                        mTempTrans.localPosition = Vector3.zero;
                        mTempTrans.localRotation = Quaternion.Euler(Vector3.zero);
                        mTempTrans.localScale = Vector3.one;

                        CommonFunc.SetLayer(renderer_obj, m_CurrentPlayerLayer);
                    }
                    else
                    {
                        //额饰、脸饰、蛋蛋等挂点
                        string objName = renderer_obj.name;
                        // The children's skinned renderers get the same light-probe and offscreen
                        // settings as the main skinned parts.
                        SkinnedMeshRenderer[] skinnedMeshRenders = renderer_obj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                        for (int j = skinnedMeshRenders.Length, k = 0; k < j; k++)
                        {
                            SkinnedMeshRenderer meshRender = skinnedMeshRenders[k];
                            if (meshRender != null)
                            {
                                meshRender.useLightProbes = m_buseLightProb;
                                meshRender.updateWhenOffscreen = true;
                            }
                            else
                            {
                                Debug.LogError("NewPlayer AttachExtraToBone failed.SkinnedMeshRenderer can not be null.");
                            }
                        }
                        //check is separate-effect
                        if (objName.Contains("_separate-effect"))
                        {
                            mTempTrans = renderer_obj.transform;
                            mTempTrans.parent = RoleBodyTrans;
                            mTempTrans.localPosition = Vector3.zero;
                            mTempTrans.localRotation = Quaternion.Euler(Vector3.zero);
                            mTempTrans.localScale = Vector3.one;
                            CommonFunc.SetLayer(renderer_obj, m_CurrentPlayerLayer);
                        }
                        else if (objName.StartsWith("headwear_"))
                        {
                            //绑定头部饰品
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_HeadWear, RoleBone.HeadWearOffsetPos, RoleBone.HeadWearOffsetRot);
                        }
                        else if (objName.StartsWith("pant_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_Pant, RoleBone.PantOffsetPos, RoleBone.PantOffsetRot);
                        }
                        else if (objName.StartsWith("coat_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_Coat, RoleBone.CoatOffsetPos, RoleBone.CoatOffsetRot);

                        }
                        else if (objName.StartsWith("facial_"))
                        {
                            // Facial items share the head-wear bone and offsets with head wear.
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_HeadWear, RoleBone.HeadWearOffsetPos, RoleBone.HeadWearOffsetRot);

                        }
                        else if (objName.StartsWith("wrist_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_Wrist, RoleBone.WristOffsetPos, RoleBone.WristOffsetRot);
                        }
                        //绑定背饰
                        else if (objName.StartsWith("wing_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_BackBone, RoleBone.WingOffsetPos, RoleBone.WingOffsetRot);
                        }//绑定尾饰
                        else if (objName.StartsWith("hip_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_TailBone, RoleBone.HipOffsetPos, RoleBone.HipOffsetRot);
                        }
                        else if (objName.StartsWith("legwearleft_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_CalfLeft, RoleBone.CalfLeftOffsetPos, RoleBone.CalfLeftOffsetRot);
                        }
                        else if (objName.StartsWith("legwearright_"))
                        {
                            AttachSkinExtraToBone(renderer_obj, RoleBone.m_CalfRight, RoleBone.CalfRightOffsetPos, RoleBone.CalfRightOffsetRot);
                        }
                        else//绑定到男骨骼
                        {
                            // Unmatched names fall back to the body root with an identity local
                            // pose.
                            mTempTrans = renderer_obj.transform;
                            mTempTrans.parent = RoleBodyTrans;
                            mTempTrans.localPosition = Vector3.zero;
                            mTempTrans.localRotation = Quaternion.Euler(Vector3.zero);
                            mTempTrans.localScale = Vector3.one;

                            CommonFunc.SetLayer(renderer_obj, m_CurrentPlayerLayer);
                        }
                    }
                }
                if (renderer_obj != null)
                {
                    // Every object, including the meshless ones deactivated above, ends up
                    // matching the current show flag.
                    renderer_obj.SetActive(m_IsShow);
                }
            }

            // For socks and leg tattoos, the first render object's material becomes the custom leg
            // material; Renderer.material returns that renderer's own material instance.
            if (bodyLoader.ClothType == Common.ItemCloth_Type.ItemCloth_Type_Socks || bodyLoader.ClothType == Common.ItemCloth_Type.ItemCloth_Type_TattooLeg)
            {
                if (renderObjs.Count > 0)
                {
                    var obj0 = renderObjs[0];
                    if (obj0 != null && obj0.renderer != null)
                    {
                        ReplaceDefaultLegMat(obj0.renderer.material);
                    }
                }
            }
            else
            {
                // Any other part gets the active custom leg material applied if it is a suit, leg
                // or feet part.
                ReplaceDefaultLegMatForNewPart(bodyLoader.ClothType);
            }
        }
    }

    /// <summary>
    /// 个人替身贴皮肤
    /// </summary>
    /// <param name="mat"></param>
    /// <param name="etype"></param>
    void ReplaceLegMatToRender(Material mat, Common.ItemCloth_Type etype)
    {
        // A null target means restoring the default: the default skin is used and the skin
        // component is refreshed with it.
        if (mat == null)
        {
            mat = SkinnLoader.GetDefaultLegSkinMat(RoleAttr.IsBoy);
            ComSkin.Refresh(mat);
        }
        // When no custom material is stored yet, the default skin becomes the material to search
        // for.
        if (m_LegMaterial == null)
        {
            m_LegMaterial = SkinnLoader.GetDefaultLegSkinMat(RoleAttr.IsBoy);
            ComSkin.Refresh(mat);
        }
        // Replaces materials named like the stored leg material with the target on this part's
        // renders.
        _ReplaceMatToRender(etype, m_LegMaterial, mat);
    }

    /// <summary>
    /// Matching uses name containment, so instanced copies (which Unity names "X (Instance)") still
    /// match the source. Each replaced material is destroyed, and a null source or empty slot does
    /// nothing.
    /// </summary>
    void _ReplaceMatToRender(Common.ItemCloth_Type itemType, Material scr, Material des)
    {
        List<GameObject> legList = m_arBodyRenderList[(int)itemType];

        if (legList != null && scr != null)
        {
            for (int i = 0; i < legList.Count; i++)
            {
                GameObject legObj = legList[i];
                if (legObj != null)
                {
                    Renderer renderer = legObj.renderer;
                    if (renderer != null)
                    {
                        // Renderer.materials returns a copy of the array, so the edited array must
                        // be written back below for the swap to take effect.
                        Material[] materials = renderer.materials;
                        for (int matIndex = 0; matIndex < materials.Length; matIndex++)
                        {
                            Material material = materials[matIndex];
                            if (material != null && material.name.Contains(scr.name))
                            {
                                materials[matIndex] = des;
                                GameObject.Destroy(material);
                            }
                        }
                        renderer.materials = materials;
                    }
                }
                else
                {
                    Debug.LogError("NewPlayer _ReplaceMatToRender failed.GameObject can not be null.");
                }
            }
        }
    }


    /// <summary>
    /// 绑定随身物件到骨骼
    /// </summary>
    void AttachSkinExtraToBone(GameObject newExtra, Transform bone, Vector3 offsetPos, Vector3 offsetRot)
    {
        // Hangs an object on a bone with a fixed offset. The player root is moved to the origin,
        // and the object is first parented under the bone posed at offsetPos with zero rotation,
        // then under the bone posed at offsetPos and offsetRot. Parent assignment keeps the world
        // pose, so the object's local pose ends up relative to that offset pose. The bone and root
        // are then restored, and the object follows.
        if (newExtra == null)
        {
            return;
        }
        // Any animation on the item is enabled and looped.
        if (newExtra.animation != null)
        {
            newExtra.animation.enabled = true;
            newExtra.animation.wrapMode = WrapMode.Loop;
            newExtra.animation.Play();
        }

        if (bone != null)
        {
            // The root pose is saved so the temporary move to the origin can be undone at the end.
            Vector3 pos = cachedTransform.position;
            Quaternion rot = cachedTransform.rotation;
            cachedTransform.position = Vector3.zero;
            cachedTransform.rotation = Quaternion.identity;
            mTempTrans = newExtra.transform;

            Vector3 posMem = bone.position;
            Quaternion rotMem = bone.rotation;



            // With the root at the origin, this places the bone exactly at offsetPos.
            bone.position = offsetPos + cachedTransform.position;
            bone.rotation = Quaternion.Euler(Vector3.zero);
            // This first parenting only scopes the layer change; unparenting keeps the object's
            // world pose.
            mTempTrans.parent = bone;
            CommonFunc.SetLayer(newExtra, m_CurrentPlayerLayer);
            mTempTrans.parent = null;

            // The real parenting happens against the bone posed at its offset.
            bone.position = offsetPos;
            bone.rotation = Quaternion.Euler(offsetRot);
            mTempTrans.parent = bone;

            // Restoring the bone and root carries the object along with its computed local pose.
            bone.position = posMem;
            bone.rotation = rotMem;
            cachedTransform.position = pos;
            cachedTransform.rotation = rot;
        }
        else
        {
            Debug.LogWarning("NewPlayer AttachSkinExtraToBone, bone can not be null.");
        }
    }

    void AttachExtraToBone(RoleBodyLoader bodyLoader, Transform bone, Vector3 offsetPos, Vector3 offsetRot)
    {
        if (bodyLoader != null)
        {
            // Any previous extra of this type and its separate effect are destroyed first, even
            // when the new loader has no object and the method returns.
            DettachExtraFromBone(bodyLoader.ClothType);
            //把随身物件挂到骨骼节点
            GameObject extraGO = bodyLoader.GetExtraGameObject;
            if (extraGO == null)
            {
                return;
            }
            mTempTrans = extraGO.transform;
            // The resource name without ".clh" becomes the object name.
            extraGO.name = bodyLoader.ResuceName.Replace(".clh", string.Empty);
            int index = (int)bodyLoader.ClothType;
            if (index < m_arBodyExtra.Length)
            {
                m_arBodyExtra[index] = extraGO;
                // Overwritten below with the local scale the object has after being parented under
                // the bone.
                m_arBodyExtraScale[index] = mTempTrans.localScale;
            }
            if (index < m_dicClothParticleEffect.Length)
            {
                m_dicClothParticleEffect[index] = bodyLoader.GetExtraParticleEffect;
            }


            if (extraGO.animation != null)
            {
                extraGO.animation.wrapMode = WrapMode.Loop;
                extraGO.animation.Play();
            }
            if (bone != null)
            {
                Vector3 tmpPos = bone.position;
                Quaternion tmpRot = bone.rotation;
                // Unlike AttachSkinExtraToBone, the root is not moved; the bone is offset from the
                // root's current position.
                bone.position = offsetPos + cachedTransform.position;
                bone.rotation = Quaternion.Euler(Vector3.zero);
                mTempTrans.parent = bone;
                m_arBodyExtraScale[index] = mTempTrans.localScale;

                CommonFunc.SetLayer(extraGO, m_CurrentPlayerLayer);

                SkinnedMeshRenderer[] skinnedMeshRenders = extraGO.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                for (int j = skinnedMeshRenders.Length, k = 0; k < j; k++)
                {
                    SkinnedMeshRenderer meshRender = skinnedMeshRenders[k];
                    if (meshRender != null)
                    {
                        meshRender.useLightProbes = m_buseLightProb;
                        meshRender.updateWhenOffscreen = true;
                    }
                    else
                    {
                        Debug.LogError("NewPlayer AttachExtraToBone failed.SkinnedMeshRenderer can not be null.");
                    }
                }
			
                GameObject separateEffectGO = null;
                //find separate-effect
                foreach (Transform trans in mTempTrans)
                {
                    if (trans.name.Contains("_separate-effect"))
                    {
                        separateEffectGO = trans.gameObject;
                        break;
                    }
                }
                if (separateEffectGO != null)
                {
                    if (index < m_arBodyExtraSpEffect.Length)
                    {
                        m_arBodyExtraSpEffect[index] = separateEffectGO;
                    }
                    // The separate effect is moved under the player root, so it no longer follows
                    // the bone and is shown or hidden by ShowExtraSpEffect.
                    separateEffectGO.transform.parent = cachedTransform;
                    separateEffectGO.SetActive(m_IsShow);
                }


                // Unparent and reparent against the offset bone pose, as in AttachSkinExtraToBone,
                // so the local pose is relative to offsetPos and offsetRot.
                mTempTrans.parent = null;

                bone.position = offsetPos;
                bone.rotation = Quaternion.Euler(offsetRot);
                mTempTrans.parent = bone;

                // The original bone pose is restored and the extra follows it.
                bone.position = tmpPos;
                bone.rotation = tmpRot;

                // The new extra matches the current show flag.
                extraGO.SetActive(m_IsShow);

            }
            else
            {
                Debug.LogWarning("NewPlayer AttachExtraToBone,bone can not be null.");
            }
        }
    }

    void DettachExtraFromBone(Common.ItemCloth_Type clothType)
    {
        int index = (int)clothType;
        // Only an occupied slot is cleared; the separate effect is released only together with its
        // extra.
        if (index < m_arBodyExtra.Length && m_arBodyExtra[index] != null)
        {

            GameObject extraGO = m_arBodyExtra[index];
            // The slot is nulled first, so lookups see the part as gone even though Object.Destroy
            // only takes effect later in the frame.
            m_arBodyExtra[index] = null;
            if (extraGO != null)
            {
                Object.Destroy(extraGO);
            }

            if (index < m_arBodyExtraSpEffect.Length)
            {
                GameObject separateEffectGO = m_arBodyExtraSpEffect[index];
                m_arBodyExtraSpEffect[index] = null;

                if (separateEffectGO != null)
                {
                    Object.Destroy(separateEffectGO);
                }
            }
        }
    }

    private void ShowTrailEffectBySetting()
    {
        if(m_Player != null)
        {
            m_Player.ShowTrailEffectBySetting();
        }
    }

    public void ShowClothEffect(bool show)
    {
        for (Common.ItemCloth_Type type = Common.ItemCloth_Type.ItemCloth_Type_Hair; type < Common.ItemCloth_Type.ItemCloth_Type_Max; type++)
        {
            Dictionary<ParticleSystem, float> dict = m_dicClothParticleEffect[(int)type];
            // Hiding passes level -1, which gives zero emission on the emission path and turns off
            // renderers on the forced and tagged paths.
            var level = show ? PlayerSetting.ClothEffectLevel : -1;

            if (dict != null)
            {
                foreach (ParticleSystem comp in dict.Keys)
                {
                    if(comp != null)
                    {
                        if(SystemSetting.GetClothEffectHideAll())
                        {
                            // [silly hack] When hide all effect setting is on, the time limited cloth effect won't be disabled
                            if (!IsShowTimeEffect(comp))
                            {
                                // With hide-all on, the forced renderer path is used, and effects
                                // under a "_ShowTime" state machine are skipped.
                                ChangeEffectLevel(comp, true, dict[comp], level);
                            }
                        }
                        else
                        {
                            // Otherwise emission is scaled, or tagged renderers are toggled, by
                            // the level.
                            ChangeEffectLevel(comp, false, dict[comp], level);
                        }
                    }
                    else
                    {
                        Debug.LogError("ParticleSystem reference miss   SetClothEffect fail");
                    }
                }
            }
        }
    }

    /// <summary>
    /// [silly hack function] 
    /// </summary>
    /// <param name="comp"></param>
    /// <returns></returns>
    bool IsShowTimeEffect(UnityEngine.Component comp)
    {
        // Searches the component and its parents for a PlayMaker state machine whose name contains
        // "_ShowTime".
        PlayMakerFSM[] fsms = comp.GetComponentsInParent<PlayMakerFSM>();
        if(fsms != null)
        {
            PlayMakerFSM tempFsm = null;
            string fsmName = null;
            for(int i = 0; i < fsms.Length; i++)
            {
                tempFsm = fsms[i];
                if(tempFsm == null)
                {
                    continue;
                }

                fsmName = tempFsm.FsmName;
                if(string.IsNullOrEmpty(fsmName))
                {
                    continue;
                }

                if(fsmName.Contains("_ShowTime"))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 显示特殊效果
    /// </summary>
    public void ShowExtraSpEffect(bool m_bToShow)
    {
        // Covers every slot, whatever the cloth type.
        for (int i = 0; i < m_arBodyExtraSpEffect.Length; i++)
        {
            if (m_arBodyExtraSpEffect[i] != null)
            {
                m_arBodyExtraSpEffect[i].SetActive(m_bToShow);
            }
        }
    }

    /// <summary>
    /// Frees a skinned part's materials and its loader. The leg material is restored first for
    /// socks and tattoos, while the list still exists. Extras and the particle table are left to
    /// DettachFromBone.
    /// </summary>
    public void ReleaseRender(Common.ItemCloth_Type partType)
    {
        int index = (int)partType;
        if (index < m_arBodyRenderList.Length)
        {
            if (m_arBodyRenderList[index] != null)
            {
                if (partType == Common.ItemCloth_Type.ItemCloth_Type_Socks || partType == Common.ItemCloth_Type.ItemCloth_Type_TattooLeg)
                {
                    ReplaceDefaultLegMat(null);
                }
                List<GameObject> renderList = m_arBodyRenderList[index];
                for (int j = 0; j < renderList.Count; j++)
                {
                    GameObject renderObj = renderList[j];
                    if (renderObj != null && renderObj.renderer != null)
                    {
                        // Any renderer type is accepted here, so plain mesh renderers are handled
                        // too.
                        Renderer skinnedR = renderObj.renderer;
                        // Each object's current material instances are destroyed, since they are
                        // not shared through the stored list.
                        Material[] materials = skinnedR.materials;
                        foreach (Material mat in materials)
                        {
                            if (mat != null)
                            {
                                GameObject.Destroy(mat);
                            }
                        }
                    }
                }
                // Clearing the slot keeps later material swaps and visibility toggles off these
                // objects.
                m_arBodyRenderList[index] = null;
            }
            //身体贴图处理
            if (m_arBodyLoader[index] != null)
            {
                // The loader is released even when the render list was already empty.
                m_arBodyLoader[index].Release();
                m_arBodyLoader[index] = null;
            }
        }
    }

    public void RegistBodyLoader(int typeIndex, RoleBodyLoader bodyLoader)
    {
        // Out-of-range indices are ignored; an existing loader in the slot is replaced without
        // being released.
        if (m_arBodyLoader != null && typeIndex < m_arBodyLoader.Length)
        {
            m_arBodyLoader[typeIndex] = bodyLoader;
        }
    }

    public RoleBodyLoader GetBodyLoader(int typeIndex)
    {
        // Returns null for an out-of-range index or an empty slot.
        return (m_arBodyLoader != null && typeIndex < m_arBodyLoader.Length) ? m_arBodyLoader[typeIndex] : null;
    }

}
