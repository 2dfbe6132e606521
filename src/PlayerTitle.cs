/*
 * Builds and lays out the floating name plate above a character. The plate holds the name, the
 * group name with its rank sprite, badge and effect, a centered row of medal icons, a VIP effect,
 * a wedding ring, a title (an atlas sprite or a loaded particle effect), a seven-color effect and
 * floating exp text. Placement is chained: the name area's height depends on whether the group
 * line shows, the medal row sits above the name area, and the ring and title are placed left of
 * the name by its printed width. Each setter that changes text or pieces calls the matching
 * RefreshPos_ methods. Loaded resources are remembered by name or id so they can be released, and
 * UnloadPlayerTitleEffect tears them all down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Player;
// 玩家名字板
public class PlayerTitle : MonoBehaviour,PlayerTitleBase
{
    /// <summary>
    /// 团会相关
    /// </summary>
    [SerializeField]
    private GameObject m_goDanceGroupArea;
    /// <summary>
    /// Group name label; its printed width sets where the rank sprite and badge go.
    /// </summary>
    [SerializeField]
    private UILabel m_DanceGroup;
    /// <summary>
    /// Parent of the rank sprite, shown only for ranks 0 to 4 while the group text is not empty.
    /// </summary>
    [SerializeField]
    private GameObject m_DanceGroupPosGo;
    [SerializeField]
    private UISprite m_DanceGroupPos;

    //徽章
    [SerializeField]
    private UITexture m_danceGroupTuanhuiBadgeSP;
    //团会领袖脚下特效
    [SerializeField]
    private GameObject m_danceGroupTuanhui = null;
    /// <summary>
    /// Group effect instances are parented here; LoadIconFinish moves its x by the badge width.
    /// </summary>
    [SerializeField]
    private Transform m_danceGroupTuanhuiEffectTF;

    /// <summary>
    /// 玩家名字的图标位置变更
    /// </summary>
    [SerializeField]
    private GameObject m_goRoleNameArea;
    /// <summary>
    /// The printed width of this label drives the horizontal placement of the ring, the title and
    /// the VIP effect.
    /// </summary>
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private CreateEffect m_VipEffect;
    /// <summary>
    /// 经验特效
    /// </summary>
    [SerializeField]
    private HUDText m_HUDText;

    /// <summary>
    /// 戒指特效骨骼
    /// </summary>
    [SerializeField]
    private GameObject m_RingParent;
    /// <summary>
    /// Parent the loaded ring instance is attached to.
    /// </summary>
    [SerializeField]
    private Transform m_RingTransform;
    /// <summary>
    /// 戒指
    /// </summary>
    private GameObject m_ringObj = null;
    /// <summary>
    /// Color used by SetNpcName instead of the player colors.
    /// </summary>
    [SerializeField]
    private Color32 m_NpcColor = Color.white;

    /// <summary>
    /// Owner of the plate. While it is null, VIP positioning is skipped, the group effect is not
    /// loaded, and hiding the group line does not unload that effect.
    /// </summary>
    private PlayerBase m_OwnPlayer = null;
    /// <summary>
    /// Read and written directly, with no refresh of the plate.
    /// </summary>
    public PlayerBase OwnPlayer
    {
        get { return m_OwnPlayer; }
        set { m_OwnPlayer = value; }
    }
    //加载团会光效
    private EffectElemTuanhui m_effectBase = null;
    /// <summary>
    /// Badge id whose texture was requested, kept so UnLoadTuanhui can release the same name. Zero
    /// means no badge.
    /// </summary>
    private ushort m_nBadgeId = 0;
    /// <summary>
    /// Effect id that RepleaceEffect hands to the load coroutine.
    /// </summary>
    private ushort m_nEffect = 0;

    //循环彩虹特效节点
    [SerializeField]
    private Transform m_SevenColorArea = null;
    //循环彩虹
    private PlayerTitleSevenColor m_SevenColor = null;
    //是否已经显示过循环彩虹效果
    private bool m_HasShowSevenColorEffect = false;
    /// <summary>
    /// Prefab name used both to load the seven-color effect and to release it.
    /// </summary>
    private string m_SevenColorPrefabRes = "pr_sevencolor";

    //勋章
    [SerializeField]
    private UISimpleGrid m_medalGrid = null;
    [SerializeField]
    private MedalGlodIcon m_preMedalIcon = null;
    /// <summary>
    /// Pool of medal icons reused across SetMedalIcon calls. m_nMedalUsePos counts how many are
    /// handed out in the current pass.
    /// </summary>
    private List<MedalGlodIcon> m_ListMedalItem = new List<MedalGlodIcon>();
    private int m_nMedalUsePos = 0;
    /// <summary>
    /// Exposes the component's own GameObject.
    /// </summary>
    public GameObject GameObject
    {
        get
        {
            return this.gameObject;
        }
    }

    //称号
    [SerializeField]
    private Transform m_TransformContent=null;

	//图片称号
	[SerializeField]
	private UISprite m_SpriteTitle=null;

    //称号
    private GameObject m_TransformTitleGo = null;
    /// <summary>
    /// Maps each particle system of the loaded title effect to its material's original render
    /// queue. SetParticleQueue works from these values, so repeated offsets do not pile up.
    /// </summary>
    private Dictionary<ParticleSystem, int> m_PsArray = new Dictionary<ParticleSystem, int>();
    /// <summary>
    /// Current title id. Zero means no title, and RefreshPos_TransformTitle does nothing while it
    /// is zero.
    /// </summary>
    private uint m_TitleID = 0;
    /// <summary>
    /// Not empty while a ring effect is loaded; UnLoadWeddingRing releases by this name.
    /// </summary>
    private string m_ringEffectName = string.Empty;
    /// <summary>
    /// Asset name of the requested title effect, released with the same callback it was loaded
    /// with.
    /// </summary>
    private string m_TitleRes = null;
    /// <summary>
    /// Size factor last applied by ResetTransformTitleScale. It is divided back out before a new
    /// factor is applied.
    /// </summary>
    private float m_TransformScale = 1;
    /// <summary>
    /// Title width used to center the title left of the name. It comes from title data for effect
    /// titles and from the sprite's x scale for atlas titles.
    /// </summary>
    private float m_TitleWidth = 0;

    public GameObject RoleNameAreaObject
    {
        get { return m_goRoleNameArea; }
    }
    /// <summary>
    /// Gives the labels the shared UI font once the component starts.
    /// </summary>
    void Start()
    {
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_DanceGroup.font = GlobalValue.s_UIFont;
        m_HUDText.font = GlobalValue.s_UIFont;
    }

    public void EnableTitle(bool isEnable)
    {
        base.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// The main player's name is yellow and others are white. All three refreshes depend on the
    /// printed name width. The ring goes before the title, because the title's offset includes the
    /// ring width.
    /// </summary>
    public void SetPlayerName(string name, bool bMain)
    {
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_NameLabel.text = name;

        if (bMain) {
            m_NameLabel.color = Color.yellow;
        } else {
            m_NameLabel.color = Color.white;
        }
        RefreshPos_VIPIcon();
        RefreshPos_WeddingRing();
        RefreshPos_TransformTitle();
    }

    /// <summary>
    /// Does anything only when the id changes. It releases the old title first. An atlas title
    /// shows at once, at 1.5 times the sprite's scale. Any other source loads an effect
    /// asynchronously, and OnLoadTransformTitle finishes placing it. An id of 0 only clears the
    /// title.
    /// </summary>
    public void SetClothEffectTransformTitle(uint titleID)
    {
        if (m_TitleID != titleID)
        {
            ReleaseTransformTitle();
            m_TitleID = titleID;
            if (titleID != 0 && m_SpriteTitle != null)
            {
                CTitleInfo info = TitleDataMgr.GetTitleInfoByID(titleID);
                if (info != null)
                {
                    if (info.m_RoomIconName.GetFlagType == TitleResFrom.FromAtlas)
                    {
                        m_SpriteTitle.gameObject.SetActive(true);
                        m_SpriteTitle.spriteName = info.m_RoomIconName.m_strName;
                        m_SpriteTitle.transform.localScale = GlobalFunc.SpriteScale(m_SpriteTitle.atlas, info.m_RoomIconName.m_strName) * 1.5f;
                        RefreshPos_TransformTitle();
                    }
                    else
                    {
                        m_SpriteTitle.gameObject.SetActive(false);
                        EffectLoader.LoadEffectAsync(info.m_RoomIconName.m_strName, new Callback<string>(OnLoadTransformTitle));
                        // The name is stored so ReleaseTransformTitle can later release this
                        // request.
                        m_TitleRes = info.m_RoomIconName.m_strName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys the instance, forgets the recorded queues, releases the effect request, resets the
    /// size factor and hides the sprite. m_TitleID is left for the caller to set.
    /// </summary>
    private void ReleaseTransformTitle()
    {
        if (m_TransformTitleGo != null)
        {
            Destroy(m_TransformTitleGo);
        }
        m_TransformTitleGo = null;
        m_PsArray.Clear();
        if (!string.IsNullOrEmpty(m_TitleRes))
        {
            EffectLoader.ReleaseEffect(m_TitleRes, new Callback<string>(OnLoadTransformTitle));
        }
        m_TitleRes = null;
        m_TransformScale = 1;
        if (m_SpriteTitle != null) m_SpriteTitle.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs when the title effect finishes loading. It instantiates the effect under the content
    /// node and copies the asset's local rotation and scale onto it after parenting. It takes the
    /// width from title data. Each particle system's start size is enlarged 1.45 times, so a size
    /// of 2 becomes 2.9. Only systems that have a renderer and a material get their queue recorded.
    /// </summary>
    private void OnLoadTransformTitle(string assetName)
    {
        GameObject asset = EffectLoader.GetEffectSource(assetName);
        if (asset != null)
        {
            m_TransformTitleGo = Instantiate(asset) as GameObject;
            m_TransformTitleGo.transform.parent = m_TransformContent;
            CTitleInfo info = TitleDataMgr.GetTitleInfoByID(m_TitleID);
            if (info != null)
            {
                m_TitleWidth = info.m_TitleEffectWidth;
            }
            m_TransformTitleGo.transform.localRotation = asset.transform.localRotation;
            m_TransformTitleGo.transform.localScale = asset.transform.localScale;
            CommonFunc.SetLayer(m_TransformTitleGo, GameLayer.Player_Title, true, GameLayer.NONE);
            m_PsArray.Clear();
            ParticleSystem[] pss = m_TransformTitleGo.GetComponentsInChildren<ParticleSystem>();
            if (pss != null && pss.Length > 0)
            {
                float originVaule = 0;
                for (int i = 0; i < pss.Length; i++)
                {
                    originVaule = pss[i].startSize;
                    pss[i].startSize = originVaule * 1.45f;
                    if (pss[i].renderer != null && pss[i].renderer.material != null)
                    {
                        m_PsArray[pss[i]] = pss[i].renderer.material.renderQueue;
                    }
                }
            }
            // A fresh instance starts from factor 1, so later rescales divide by 1.
            m_TransformScale = 1;
        }
        // Runs even when no asset was found, so the sprite path's position is still refreshed.
        RefreshPos_TransformTitle();
    }

    /// <summary>
    /// A negative offset lowers each system below its original queue: 3000 with -10 gives 2990.
    /// Zero or a positive offset restores the original 3000.
    /// </summary>
    public void SetParticleQueue(int offset)
    {
        if (m_PsArray != null && m_PsArray.Count > 0)
        {
            foreach (KeyValuePair<ParticleSystem, int> kv in m_PsArray)
            {
                if (kv.Key != null && kv.Key.renderer != null && kv.Key.renderer.material != null)
                {
                    kv.Key.renderer.material.renderQueue = offset < 0 ? kv.Value + offset : kv.Value;
                }
            }
        }
    }

    /// <summary>
    /// Rescales only the systems recorded in m_PsArray. It divides out the previous factor and
    /// applies the new one. A size of 2.9 at factor 1, scaled to 0.5, becomes 1.45. Scaling that to
    /// 2 gives 1.45 / 0.5 * 2 = 5.8.
    /// </summary>
    public void ResetTransformTitleScale(float scale)
    {
        if (m_PsArray != null && m_PsArray.Count > 0)
        {
            float originValue = 0;
            foreach (KeyValuePair<ParticleSystem, int> kv in m_PsArray)
            {
                if (kv.Key != null)
                {
                    originValue = kv.Key.startSize;
                    kv.Key.startSize = originValue / m_TransformScale * scale;
                }
            }
        }
        // The instance is turned off and on again, so its particle systems are re-enabled with the
        // new sizes.
        UIUtils.SetActive(m_TransformTitleGo, false);
        UIUtils.SetActive(m_TransformTitleGo, true);
        m_TransformScale = scale;
    }

    /// <summary>
    /// Sets only the text and color; nothing is repositioned.
    /// </summary>
    public void SetNpcName(string name)
    {
        m_NameLabel.text = name;
        m_NameLabel.color = m_NpcColor;
    }

    /// <summary>
    /// With a group name, the name takes the name label's color. The rank sprite goes at the right
    /// end of the printed text and the badge at the left end, measured from the label's x. A label
    /// at x 0 with printed width 100 and scale 0.01 puts the rank at 0.5 and the badge at -0.5. An
    /// empty name hides the group line.
    /// </summary>
    public void SetDanceGroup(string danceGroup, byte posLev, byte badgeid, byte effectId)
    {
        if (!string.IsNullOrEmpty(danceGroup))
        {
            //团名
            m_DanceGroup.font = GlobalValue.s_UIFont;
            m_DanceGroup.text = danceGroup;
            m_DanceGroup.color = m_NameLabel.color;

            //团位置
            ChangeDanceGroupPos(posLev);
            Vector3 DanceGroupPosPos = Vector3.zero;
            Vector3 danceGroupTuanhuiBadgePos = Vector3.zero;
            Vector2 printedSize = m_DanceGroup.font.CalculatePrintedSize(m_DanceGroup.text, m_DanceGroup.supportEncoding, m_DanceGroup.symbolStyle);
            DanceGroupPosPos.x = m_DanceGroup.transform.localPosition.x + printedSize.x * m_DanceGroup.cachedTransform.localScale.x / 2;
            danceGroupTuanhuiBadgePos.x = m_DanceGroup.transform.localPosition.x - printedSize.x * m_DanceGroup.cachedTransform.localScale.x / 2;
            m_DanceGroupPosGo.transform.localPosition = DanceGroupPosPos;
            m_danceGroupTuanhui.transform.localPosition = danceGroupTuanhuiBadgePos;
            // Shows the group area and lifts the name area before the badge and effect are loaded.
            RefreshPos_Area(true);
            //团徽章与光效
            ChangeDanceGroupTuanhuiBadgeAndEffect(badgeid, effectId);
        }
        else
        {
            RefreshPos_Area(false);
        }
    }

    public void StartCreateMedalIcon(Dictionary<byte, string> dicMedalIcon)
    {
        SetMedalIcon(dicMedalIcon);
    }
    //设置勋章
    public void SetMedalIcon(object dicObj)
    {
        // The argument must be a Dictionary<byte, string>. Any other type makes the cast throw,
        // and null fails at ContainsKey.
        Dictionary<byte, string> dic = (Dictionary<byte, string>)dicObj;
   
        // Hides and frees every pooled icon and resets the use counter, so the pass starts from
        // slot 0.
        FreeEmptyMedalItemNode(0);
        m_nMedalUsePos = 0;
        int medaliconcount = 0;
        // Icons follow the order of MedalData.ListEquipMedalTypes; types missing from the
        // dictionary are skipped.
        for (int i = 0; i < MedalData.ListEquipMedalTypes.Count; i++)
        {
            byte medaltype = MedalData.ListEquipMedalTypes[i];
            if (dic.ContainsKey(medaltype))
            {
                MedalGlodIcon icon = GetEmptyItemNode();
                if (icon != null)
                {
                    icon.InitIcon(dic[medaltype], GameLayer.Player_Title);
                }
                medaliconcount += 1;
            }
        }
        //设置居中。
        Vector3 pos1 = m_medalGrid.transform.localPosition;
        // Centers the row by moving the grid left by half its span, -(n - 1) * CellWidth / 2.
        // Three icons with CellWidth 0.2 give -0.2; one icon gives 0.
        float posx = -1 * ((float)(medaliconcount - 1)) * m_medalGrid.CellWidth / 2.0f;
        m_medalGrid.transform.localPosition = new Vector3(posx, pos1.y, pos1.z);
        RefreshPos_Medal();
    }
    //从列表里区出一个空闲的node
    private MedalGlodIcon GetEmptyItemNode()
    {
        MedalGlodIcon returnObj = null;
        if (m_ListMedalItem.Count <= m_nMedalUsePos)
        {
            GameObject gon = (GameObject)GameObject.Instantiate(m_preMedalIcon.gameObject);
            if (gon != null)
            {
                returnObj = gon.GetComponent<MedalGlodIcon>();
                m_ListMedalItem.Add(returnObj);
                m_medalGrid.AddItemToGrid(gon);
                returnObj.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
        else
        {
            returnObj = m_ListMedalItem[m_nMedalUsePos];
        }
        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("PlayerTitle GetEmptyItemNode, returnObj can not be null.");
        }
        m_nMedalUsePos++;
        return returnObj;
    }
    //将多余的list释放
    private void FreeEmptyMedalItemNode(int nPos)
    {
        //归零
        m_nMedalUsePos = 0;
        if (nPos >= m_ListMedalItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListMedalItem.Count; i++)
        {
            m_ListMedalItem[i].FreeResources();
            m_ListMedalItem[i].gameObject.SetActive(false);
        }
    }
    //改变帮会位置
    public void ChangeDanceGroupPos(byte position)
    {
        // The byte can never be negative, so only the upper bound 4 and the group text decide
        // whether the rank shows. Ranks 0 to 4 select sprites "wt_0" to "wt_4", scaled to the
        // sprite's atlas size.
        if (position >= 0 && position <= 4 && !string.IsNullOrEmpty(m_DanceGroup.text))
        {
            m_DanceGroupPosGo.SetActive(true);
            m_DanceGroupPos.spriteName = "wt_" + position;
            Vector3 DanceGroupPosScale = GlobalFunc.SpriteScale(m_DanceGroupPos.atlas, m_DanceGroupPos.spriteName);
            m_DanceGroupPos.transform.localScale = DanceGroupPosScale;
        }
        else
        {
            m_DanceGroupPosGo.SetActive(false);
        }
    }
    /// <summary>
    /// Runs when the badge texture has loaded. The badge is drawn at 65 percent of the texture's
    /// scale, and the effect node moves left by half the badge width. A scale x of 0.4 becomes
    /// 0.26, which puts the effect at x -0.13.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture badge1 = IconLoader.GetTexture(strIcon);
        if (badge1 != null)
        {
            if (m_danceGroupTuanhuiBadgeSP != null)
            {
                m_danceGroupTuanhuiBadgeSP.mainTexture = badge1;
                Vector3 badge1scael = CommonFunc.GetTextureScale(badge1);
                badge1scael *= 0.65f;
                m_danceGroupTuanhuiBadgeSP.transform.localScale = badge1scael;
                Vector3 effectPos = m_danceGroupTuanhuiEffectTF.localPosition;
                effectPos.x = -m_danceGroupTuanhuiBadgeSP.transform.localScale.x / 2;
                m_danceGroupTuanhuiEffectTF.localPosition = effectPos;
            }
            else
            {
                Debug.LogError("PlayerTitle LoadIconFinish,m_danceGroupTuanhuiBadgeSP can not be null.");
            }
        }
        else
        {
            Debug.LogError("PlayerTitle LoadIconFinish,there is no Icon: " + strIcon);
        }
    }
    /// <summary>
    /// Acts only while the badge object is active; otherwise the ids are not stored either. A zero
    /// badge id loads no texture, but the effect is still replaced.
    /// </summary>
    public void ChangeDanceGroupTuanhuiBadgeAndEffect(ushort nBadge, ushort nEffect)
    {

        if (m_danceGroupTuanhui.activeSelf)
        {
            m_nBadgeId = nBadge;
            // 加载团徽章。
            if (m_nBadgeId > 0)
            {
                IconLoader.LoadTextureAsync("t_tuan_" + nBadge, new Callback<string>(LoadIconFinish));
            }
            m_nEffect = nEffect;
            RepleaceEffect();
        }
    }
    public void RemoveDanceGroup()
    {
        RefreshPos_Area(false);
    }
    /// <summary>
    /// Types strictly between None and Max get a localized couple prefix, a space, then the name.
    /// Any other type shows the bare name. The name color is left unchanged.
    /// </summary>
    public void SetWeddingPlayerType(byte type, string name)
    {
        string title = string.Empty;
        if (type > (byte)WeddingPlayerType.None && type < (byte)WeddingPlayerType.Max)
        {
            title = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CoupleType_" + type) + " " + name;
        }
        else
        {
            title = name;
        }
        m_NameLabel.text = title;

        RefreshPos_VIPIcon();
        RefreshPos_WeddingRing();
        RefreshPos_TransformTitle();
    }
    
    /// <summary>
    /// With the group line shown, the name area sits at the group label's y plus its y scale plus
    /// 0.05. A label at y 0.1 with scale 0.2 gives 0.35. Hidden, the name area goes to 0 and the
    /// group effect is unloaded. The ring follows the same height, then the medals are moved.
    /// </summary>
    private void RefreshPos_Area(bool bShowDanceGroup)
    {
        
        float posy = 0;
        if (bShowDanceGroup)
        {
            m_goDanceGroupArea.SetActive(true);
            posy = m_DanceGroup.transform.localPosition.y + m_DanceGroup.transform.localScale.y + 0.05f;
        }
        else
        {
            m_goDanceGroupArea.SetActive(false);
            if (m_OwnPlayer != null)
            {
                UnloadEffectSync(m_effectBase);
            }
        }
        Vector3 nameAreaPos = m_goRoleNameArea.transform.localPosition;
        nameAreaPos.y = posy;
        m_goRoleNameArea.transform.localPosition = nameAreaPos;
        if (m_ringObj != null)
        {
            Vector3 ringpos = m_ringObj.transform.localPosition;
            ringpos.y = posy;
            m_ringObj.transform.localPosition = ringpos;
        }
        RefreshPos_Medal();
    }

    /// <summary>
    /// Only for an owner whose attributes mark it as VIP. It takes a point at the label's right
    /// end, offset by the label pivot and scaled by its size, and turns it into world space. The
    /// VIP effect's parent is moved there, plus half of the level's effect x scale along the
    /// parent's own x axis.
    /// </summary>
    private void RefreshPos_VIPIcon()
    {
        if (OwnPlayer == null)
            return;
        PlayerAttr playerattr = OwnPlayer.RoleAttr;
        if (playerattr == null) return;
        if (!playerattr.IsVIP) return;
        if (m_NameLabel == null) return;
        Transform tfParent = m_VipEffect.Parent;
        if (tfParent == null) return;
        Vector2 my2dPos = Vector2.Scale(
                    new Vector2(1, -0.5f) + m_NameLabel.pivotOffset,
                    m_NameLabel.relativeSize);
        Transform selectedU2DTrans = m_NameLabel.cachedTransform;
        Vector3 my3dPos = Vector3.zero;
        if (selectedU2DTrans != null)
            my3dPos = selectedU2DTrans.TransformPoint(my2dPos);
        else
            my3dPos = my2dPos;
        /*
         VIP文字的偏移
         */
        Vector2 signOffset = Vector2.Scale(0.5f * Vector2.right, VIPData.Instance.GetTitleEffectScale(playerattr.VIPLevel));
        Vector3 newPos = tfParent.TransformVector(signOffset);
        tfParent.position = my3dPos + newPos;
    }
    
    
    /// <summary>
    /// Keeps the grid's x from the centering and sets its y 0.16 above the name area.
    /// </summary>
    private void RefreshPos_Medal()
    {
        Vector3 greedpos = m_medalGrid.transform.localPosition;
        greedpos.y = m_goRoleNameArea.transform.localPosition.y + 0.16f;
        m_medalGrid.transform.localPosition = greedpos;
    }

    /// <summary>
    /// Places the title left of the name, with y and z at 0. Moving left, x is cut by half the
    /// scaled name width times the root scale (times 1.058 for boys), then half the title width,
    /// then the ring width, then 10 for effect titles or 5 for sprite titles. A name half-width of
    /// 1, root scale 1, width 40 and no ring gives -1 - 20 - 10 = -31.
    /// </summary>
    public void RefreshPos_TransformTitle()
    {
        if (m_NameLabel.font != null && m_TitleID != 0)
        {
            Vector3 pos = Vector3.zero;
            Vector2 printedSize = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            float nameScale = printedSize.x * m_NameLabel.cachedTransform.localScale.x * 0.5f;
            if (m_TransformTitleGo != null) 
            {
                Vector3 localScale = CommonFunc.GetRootScale(m_TransformTitleGo);
                if (null != m_OwnPlayer && null != m_OwnPlayer.RoleAttr && m_OwnPlayer.RoleAttr.IsBoy)
                {
                    localScale *= 1.058f;
                }
                pos.x -= nameScale * localScale.x;
                pos.x -= m_TitleWidth * 0.5f;
                if (null != m_ringObj)
                {
                    pos.x -= CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>()) * localScale.x;
                }
                pos.x -= 10;
                m_TransformTitleGo.transform.localPosition = pos;
            }
            else if (null != m_SpriteTitle)
            {
                // For sprite titles the width is read from the sprite's scale on every call.
                m_TitleWidth = m_SpriteTitle.cachedTransform.localScale.x;
                Vector3 localScale = CommonFunc.GetRootScale(m_SpriteTitle.gameObject);
                if (null != m_OwnPlayer && null != m_OwnPlayer.RoleAttr && m_OwnPlayer.RoleAttr.IsBoy)
                {
                    localScale *= 1.058f;
                }
                pos.x -= nameScale * localScale.x;
                pos.x -= m_TitleWidth * 0.5f;
                if (null != m_ringObj)
                {
                    pos.x -= CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>()) * localScale.x;
                }
                pos.x -= 5;
                m_SpriteTitle.transform.localPosition = pos;
            }
        }
    }

    public void EnableMedalIcons(bool isEnable)
    {
        if (m_medalGrid != null)
        {
            m_medalGrid.gameObject.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("PlayerTitle EnableMedalIcons,m_medalGrid can not be null.");
        }
    }

    /// <summary>
    /// Always releases the current VIP effect, then creates the effect named for the level only
    /// when valid. The position refresh then does nothing unless the owner is a VIP.
    /// </summary>
    public void SetVIPIcon(bool bValid, ushort nLevel)
    {
        if (m_VipEffect != null)
        {
            m_VipEffect.Release();
            if(bValid)
                m_VipEffect.Create(VIPData.Instance.GetTitleEffectName(nLevel));

            /*
             在角色的怪怪或昵称变化后重新计算vip位置更新
             */
            RefreshPos_VIPIcon();
        }
    }
    /// <summary>
    /// Shows green text such as "+50exp", raised to the name area's y plus the name label's y
    /// scale.
    /// </summary>
    public void AddExpEffect(int exp)
    {
        if (m_HUDText != null)
        {
            string lables = "+" + exp + "exp";
            //调整飘字曝光特效位置到稍偏头
            float posy = m_goRoleNameArea.transform.localPosition.y + m_NameLabel.transform.localScale.y;
            Vector3 hudTextPos = m_HUDText.transform.localPosition;
            hudTextPos.y = posy;
            m_HUDText.transform.localPosition = hudTextPos;
            m_HUDText.Add(lables, Color.green, 0f);
        }
    }

    /// <summary>
    /// 换团光效
    /// </summary>
    private void RepleaceEffect()
    {
        // Needs an owner. It reuses one effect holder, points it at the effect node's current
        // world position and loads without a loading screen.
        if (null != m_OwnPlayer)
        {
            if (null == m_effectBase)
            {
                m_effectBase = new EffectElemTuanhui();
            }
            m_effectBase.tf = m_danceGroupTuanhuiEffectTF;
            m_effectBase.Pos = m_effectBase.tf.position;
            StartCoroutine(LoadEffectPartAsyn(m_effectBase, m_nEffect, false));
        }
    }

    /// <summary>
    /// Unloads the current effect first. That clears its name only when an instance existed, so the
    /// same effect can then load again. It loads only when the id maps to data whose name differs
    /// from the stored one. The loading screen, if asked for, wraps the whole step.
    /// </summary>
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(true);
        }
        UnloadEffectSync(effectBase);
        CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(nEffectId);
        if (effectInfo != null && !effectBase.EffectName.Equals(effectInfo.m_name))
        {
            effectBase.EffectName = effectInfo.m_name;
            var itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }
    /// <summary>
    /// Steps the synchronous loader one move per frame, then instantiates the asset under the
    /// holder's transform at zero position and unit scale. It also sets the effect node's own scale
    /// to the value GetRootScale returns for it, and puts the instance on the title layer.
    /// </summary>
    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        // 这个effectBase表示实际的特效节点
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            //加载资源
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            //得到资源赋值给特效中心点
            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (effectAsset != null)
            {
                effectBase.EffectMain = Instantiate(effectAsset) as GameObject;
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf;
                effectBase.EffectMain.transform.localPosition = Vector3.zero;
                effectBase.EffectMain.transform.localScale = Vector3.one;
                Vector3 effectScale = m_danceGroupTuanhuiEffectTF.localScale;
                effectScale = CommonFunc.GetRootScale(m_danceGroupTuanhuiEffectTF.gameObject);
                m_danceGroupTuanhuiEffectTF.localScale = effectScale;

                CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.Player_Title, true, GameLayer.NONE);
            }
        }
    }

    /// <summary>
    /// Acts only when the holder has both a name and an instance. It destroys the instance,
    /// releases the asset by name and clears the name.
    /// </summary>
    public void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName))
        {
            GameObject go = effectBase.EffectMain;
            if (go != null)
            {
                effectBase.EffectMain = null;
                GameObject.Destroy(go);
                EffectLoader.ReleaseEffect(effectBase.EffectName, null);
                effectBase.EffectName = string.Empty;
            }
        }
    }

    /// <summary>
    /// Ring, group effect and badge, medals, then title. The ring goes first because its unload
    /// repositions the title.
    /// </summary>
    public void UnloadPlayerTitleEffect()
    {
        UnLoadWeddingRing();
        UnLoadTuanhui();
        UnloadMedal();
        ReleaseTransformTitle();
    }

    /// <summary>
    /// The badge texture is released with the same callback it was requested with, and its id is
    /// reset.
    /// </summary>
    private void UnLoadTuanhui()
    {
        UnloadEffectSync(m_effectBase);
        if (m_nBadgeId > 0)
        {
            IconLoader.ReleaseTexture("t_tuan_" + m_nBadgeId, new Callback<string>(LoadIconFinish));
            m_nBadgeId = 0;
        }
    }

    private void UnloadMedal()
    {
        // Icons are freed before their objects are destroyed, and the list is then cleared.
        FreeEmptyMedalItemNode(0);
        for (int i = 0; i < m_ListMedalItem.Count; i++)
        {
            if (null != m_ListMedalItem[i])
            {
                GameObject.DestroyObject(m_ListMedalItem[i].gameObject);
            }
        }
        m_ListMedalItem.Clear();
        m_nMedalUsePos = 0;
    }
 
    /// <summary>
    /// 卸载婚戒
    /// </summary>
    private void UnLoadWeddingRing()
    {
        if (!string.IsNullOrEmpty(m_ringEffectName))
        {
            if (null != m_ringObj)
            {
                // Detached before Destroy, which in Unity runs later in the frame, so the ring
                // leaves the hierarchy at once.
                m_ringObj.transform.parent = null;
                GameObject tempWedding = m_ringObj;
                m_ringObj = null;
                Destroy(tempWedding);
            }
            EffectLoader.ReleaseEffect(m_ringEffectName, null);
            m_RingParent.SetActive(false);
            m_ringEffectName = string.Empty;
        }
        // Runs even when no ring was loaded, since the title's offset includes the ring width.
        RefreshPos_TransformTitle();
    }

    /// <summary>
    /// 加载婚戒特效
    /// </summary>
    /// <param name="weddingRingID"></param>
    /// <returns></returns>
    public IEnumerator LoadWeddingRingAsync(uint weddingRingID)
    {
        if (weddingRingID <= 0)
        {
            UnLoadWeddingRing();
        }
        else
        {
            UnLoadWeddingRing();
            m_RingParent.SetActive(true);
            CWeddingRingEffectInfo effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(weddingRingID);
            if (null != effectInfo)
            {
                m_ringEffectName = effectInfo.m_RingEffectName;
                IEnumerator itor = EffectLoader.LoadEffectSync(m_ringEffectName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                GameObject effectAsset = EffectLoader.GetEffectSource(m_ringEffectName);
                if (null != effectAsset)
                {
                    m_ringObj = Instantiate(effectAsset) as GameObject;
                    Vector3 ringLocalScale = m_ringObj.transform.localScale;
                    m_ringObj.transform.parent = m_RingTransform;
                    m_ringObj.transform.localScale = Vector3.one;
                    int childCount = m_ringObj.transform.childCount;
                    Transform t;
                    for (int i = 0; i < childCount; i++)
                    {
                        t = m_ringObj.transform.GetChild(i);
                        if (null != t && t.GetComponentsInChildren<ParticleSystem>().Length > 0)
                        {
                            t.localScale = Vector3.Scale(CommonFunc.GetRootScale(t.gameObject), ringLocalScale);
                        }
                    }
                    RefreshPos_WeddingRing();
                    CommonFunc.SetLayer(m_ringObj,GameLayer.Player_Title, true, GameLayer.NONE);
                }
            }
        }
    }

    /// <summary>
    /// Puts the ring just left of the name at the name area's height: x = -(half the scaled name
    /// width + half the ring mesh width + 0.03). A half-name of 0.5 and ring width 0.2 give -0.63.
    /// The title is then refreshed, since its offset includes the ring.
    /// </summary>
    private void RefreshPos_WeddingRing()
    {
        if (m_NameLabel.font != null && m_ringObj != null)
        {
            float width = CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>());
            Vector3 pos = Vector3.zero;
            pos.y = m_goRoleNameArea.transform.localPosition.y;
            Vector2 printedSize = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            pos.x -= printedSize.x * m_NameLabel.cachedTransform.localScale.x / 2 + width / 2 + 0.03f;
            m_ringObj.transform.localPosition = pos;
        }
        RefreshPos_TransformTitle();
    }
    
    /// <summary>
    /// Reads seven progress values for types 1 to 7 of the suit. If any value equals 100, the
    /// effect is shown with all seven values. Otherwise a pending load is stopped, the instance is
    /// destroyed and released, and the shown flag is reset. Nothing happens when the owner has no
    /// item data.
    /// </summary>
    public void ShowSevenColor(uint suitID)
    {
        ushort[] process = new ushort[7];
        if (m_OwnPlayer.RoleItem != null) //可能没有role数据
        {
            ClothEffectSevenColorProgress progress = m_OwnPlayer.RoleItem.GetClothEffectSevenColorProgress(suitID);
            bool hassevencolor = false;
            if (progress != null)
            {
                for (int i = 0; i < process.Length; i++)
                {
                    process[i] = progress.GetProgress((ClothEffectSevenColorType)(byte)(i + 1));
                    if (process[i] == 100)
                    {
                        hassevencolor = true;
                    }
                }
            }

            if (hassevencolor)
            {
                // Started by name so that StopCoroutine with the same name can cancel it.
                StartCoroutine("LoadSevenColor", process);
            }
            else
            {
                StopCoroutine("LoadSevenColor");
                if (m_SevenColor != null)
                {
                    Destroy(m_SevenColor.gameObject);
                    m_SevenColor = null;
                    PrefabLoader.ReleasePrefab(m_SevenColorPrefabRes);
                }
                m_HasShowSevenColorEffect = false;
            }
        }
    }

    /// <summary>
    /// The flag is set before loading so later calls skip the load. The prefab is instantiated once
    /// under the seven-color area, and every call passes the latest progress to Show.
    /// </summary>
    private IEnumerator LoadSevenColor(object obj)
    {
        ushort[] process = obj as ushort[];
        if (!m_HasShowSevenColorEffect)
        {
            m_HasShowSevenColorEffect = true;
            if (m_SevenColor == null)
            {
                IEnumerator itor = PrefabLoader.LoadPrefabSync(m_SevenColorPrefabRes, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                UnityEngine.Object o = PrefabLoader.GetPrefab(m_SevenColorPrefabRes);
                if (o != null)
                {
                    GameObject sevenColor = Instantiate(o) as GameObject;
                    sevenColor.transform.parent = m_SevenColorArea;
                    sevenColor.transform.localScale = Vector3.one;
                    sevenColor.transform.localPosition = Vector3.zero;
                    m_SevenColor = sevenColor.GetComponent<PlayerTitleSevenColor>();
                }
            }
        }
        if (m_SevenColor != null)
        {
            m_SevenColor.Show(process);
        }
    }

    /// <summary>
    /// Hides or shows the whole seven-color area without unloading it.
    /// </summary>
    public void SetSevenColor(bool show)
    {
        m_SevenColorArea.gameObject.SetActive(show);
    }
}
