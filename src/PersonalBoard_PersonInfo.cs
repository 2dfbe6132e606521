/*
 * Drives the personal info panel of the main player's profile board. InitPersonInfo caches the
 * main player from CommonLogicData in m_Player and fills in the name, gender, level and exp,
 * fashion, constellation, signature, photo, charm and title; the Refresh methods later re-read
 * single parts from that cached player. Buff icons are drawn in two steps: SetBuffInfo(PlayerGene)
 * only sends a buff-status request, and RefreshBuffInfo(bool) turns the genes and other flags into
 * per-slot flags that lay out pooled icons. While m_bIsInput is set, a button click only commits
 * the signature edit instead of doing its own action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Buff;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.HeadBorder;

public class PersonalBoard_PersonInfo : MonoBehaviour 
{
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl;
    [SerializeField]
    private PersonalBoard_WishControl m_WishControl;
    [SerializeField]
    private PersonalBoard_ChangeName m_ChangeName;
    [SerializeField]
    private UIImageButton m_BtnMedal;
    [SerializeField]
    private UIImageButton m_BtnWish;
    [SerializeField]
    private GameObject m_BtnHandbook;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private Color m_ColorName = Color.white;
    [SerializeField]
    private UISprite m_SpriteBoy;
    [SerializeField]
    private UISprite m_SpriteGirl;
    [SerializeField]
    private UILabel m_LabelLevel;
    [SerializeField]
    private UILabel m_LabelCollect;
    [SerializeField]
    private UILabel m_LabelBrilliant;
    [SerializeField]
    private UILabel m_LabelExp;
    [SerializeField]
    private UISprite m_SpriteExpBar;
    [SerializeField]
    private float m_nExpBarMaxLength = 100.0f;
    [SerializeField]
    private UILabel m_FashionLabel;
    [SerializeField]
    private UISprite m_SpriteBuffPrefab;
    [SerializeField]
    private Transform m_TransBuff;
    [SerializeField]
    private Transform m_TransBuffEnd;
    [SerializeField]
    private float m_nBuffGapLength = 50.0f;
    [SerializeField]
    private UILabel m_LabelConstellation;
    [SerializeField]
    private UISprite m_SpriteConstellation;
    [SerializeField]
    private BoxCollider m_BtnConstellation;
    [SerializeField]
    private GameObject m_GoConstellationTips;
    [SerializeField]
    private UIInput m_InputSignature;

    [SerializeField]
    private GameObject m_GoFakeWish;

    [SerializeField]
    private Glob_UIPhoto m_UIPhoto;

    [SerializeField]
    private HornUIParam mTitleShow;

    [SerializeField]
    private UILabel mLblCharmValue;
    [SerializeField]
    private UILabel mLblDefaultInput;
    [SerializeField]
    private UILabel mLblDefaultTitle;

    /// <summary>
    /// Null until InitPersonInfo finds a main player; every Refresh method checks it and does
    /// nothing before that.
    /// </summary>
    private PlayerBase m_Player;

    /// <summary>
    /// True between OnStartInput and OnFinishInput while the signature field is being edited;
    /// Update and the click handlers depend on it.
    /// </summary>
    private bool m_bIsInput = false;

    [SerializeField]
    UIAtlas[] mAtlasArr;
    /// <summary>
    /// Atlases from mAtlasArr keyed by their object name, used to resolve the atlas name stored in
    /// each buff tab.
    /// </summary>
    private Dictionary<string, UIAtlas> m_DicAtlas;

    /// <summary>
    /// Pool of cloned buff icons, reused by index on each layout; icons beyond the current visible
    /// count are hidden, not destroyed.
    /// </summary>
    private List<UISprite> m_BuffList;

    /// <summary>
    /// Reused per-slot flags indexed by BuffPos; GetBuffStatus clears and refills it, so the
    /// returned array changes on the next call.
    /// </summary>
    private bool[] m_ShowBuffStaus;

    [SerializeField]
    private GameObject m_PhotoRed;

    #region Mono func

    private void Awake()
    {
        // The template stays hidden so only its clones show; clones copy this inactive state until
        // SetBuffInfo activates them.
        UIUtils.SetActive(m_SpriteBuffPrefab, false);

        m_DicAtlas = new Dictionary<string, UIAtlas>();
        if (mAtlasArr != null)
        {
            for (int i = 0; i < mAtlasArr.Length; i++)
            {
                if (mAtlasArr[i] != null)
                {
                    // Dictionary.Add throws if two atlases share a name, so names in mAtlasArr
                    // must be unique.
                    m_DicAtlas.Add(mAtlasArr[i].name, mAtlasArr[i]);
                }
            }
        }
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, paired with OnDisable, so the red point is not updated on
        // a disabled panel.
        HeadBorderData.CurrentHeadBorderChangedEvent += this.RefreshHeadBoderRed ;
    }

    private void OnDisable()
    {
        HeadBorderData.CurrentHeadBorderChangedEvent -= this.RefreshHeadBoderRed ;
    }

    private void Update()
    {
        if (m_bIsInput)
        {
            if (m_InputSignature != null)
            {
                // Shows the placeholder text only while the field being edited is empty.
                UIUtils.SetActive(mLblDefaultInput, m_InputSignature.curCharCount == 0);
            }
        }
    }

    #endregion

    public void InitPersonInfo()
    {
        m_ChangeName.gameObject.SetActive(false);
        // Button visibility is set from function switches before any player data is read, so it
        // applies even without a main player.
        ArrangeBtn();

        PlayerBase pb = CommonLogicData.MainPlayer;
        if (pb != null)
        {
            m_Player = pb;

            if (m_Player.RoleAttr != null)
            {
                m_LabelName.text = m_Player.RoleAttr.RoleName;
                UpdateVipNameColor();

                m_SpriteBoy.gameObject.SetActive(m_Player.RoleAttr.IsBoy);
                m_SpriteGirl.gameObject.SetActive(!m_Player.RoleAttr.IsBoy);

                m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
                // Exp is shown against the total needed for the current level, e.g. "30/120".
                float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
                m_LabelExp.text = m_Player.RoleAttr.Exp.ToString() + "/" + totalExp.ToString();
                SetExpBar(m_Player.RoleAttr.Exp, totalExp);

                m_FashionLabel.text = m_Player.RoleAttr.FashionValue.ToString();
                // This only sends the buff-status request; the icons are laid out later through
                // RefreshBuffInfo.
                SetBuffInfo(m_Player.RoleGene);

                m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
                SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);
                m_InputSignature.text = m_Player.RoleAttr.Signature;
                UIUtils.SetActive(mLblDefaultInput, string.IsNullOrEmpty(m_Player.RoleAttr.Signature));

                // Cancels any earlier photo load so two loads never run on the same photo at once.
                StopAllCoroutines();
                StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID, m_Player.RoleAttr.IsBoy));

                UIUtils.LabelShow(mLblCharmValue, LWStarData.CharmValue.ToString());
                ShowTitle(LWStarData.CharmLevel);
            }

            if (m_Player.RoleItem != null)
            {
                // The cast throws if RoleItem is not a MainPlayerItem.
                MainPlayerItem item = (MainPlayerItem)m_Player.RoleItem;
                m_LabelCollect.text = item.CollectCount.ToString();
                m_LabelBrilliant.text = item.BrilliantCount.ToString();
            }
        }
        // The id argument is ignored by the handler; it only rereads the red point state.
        this.RefreshHeadBoderRed(0);
    }

    public void RefreshUI()
    {
        // Puts back the real wish control that ClearPersonInfo swapped for the placeholder, unless
        // the HideForIos switch is on.
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_GoFakeWish.SetActive(false);
            m_WishControl.gameObject.SetActive(true);
        }        
    }

	/// <summary>
	/// 清除人物信息
	/// </summary>
	public void ClearPersonInfo()
	{
        // Stops a photo load still in progress before the photo and title are released below.
        StopAllCoroutines();
		m_WishControl.ClearWishInfo();

        // Swaps the wish control for its placeholder, the reverse of RefreshUI; skipped when
        // HideForIos hides both.
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_WishControl.gameObject.SetActive(false);
            m_GoFakeWish.SetActive(true);
        }

        // Releases the title as well as the photo.
        ReleasePhoto();
	}

    /// <summary>
    /// 刷新名字
    /// </summary>
    public void RefreshName()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelName.text = m_Player.RoleAttr.RoleName;
            UpdateVipNameColor();
        }
    }

    public void RefreshSignature()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_InputSignature.text = m_Player.RoleAttr.Signature;
        }
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    public void RefreshLevel()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
            float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            m_LabelExp.text = m_Player.RoleAttr.Exp.ToString() + "/" + totalExp.ToString();
            SetExpBar(m_Player.RoleAttr.Exp, totalExp);
        }
    }

    /// <summary>
    /// 刷新收集數
    /// </summary>
    public void RefreshCollect()
    {
        if (m_Player != null && m_Player.RoleItem != null)
        {
            MainPlayerItem item = (MainPlayerItem)m_Player.RoleItem;
            m_LabelCollect.text = item.CollectCount.ToString();
        }
    }

    /// <summary>
    /// 刷新光亮賞
    /// </summary>
    public void RefreshBrilliant()
    {
        if (m_Player != null && m_Player.RoleItem != null)
        {
            MainPlayerItem item = (MainPlayerItem)m_Player.RoleItem;
            m_LabelBrilliant.text = item.BrilliantCount.ToString();
        }
    }

    /// <summary>
    /// 刷新基因
    /// </summary>
    public void RefreshGene()
    {
        if (m_Player != null && m_Player.RoleGene != null)
        {
            // Like InitPersonInfo, this only asks for buff status again rather than drawing icons.
            SetBuffInfo(m_Player.RoleGene);
        }
    }

    public void RefreshBuffInfo(bool isShowLWStarBuff)
    {
        if (m_Player != null && m_Player.RoleGene != null)
        {
            // The slot flags are built from local data and then laid out at once.
            SetBuffInfo(GetBuffStatus(m_Player.RoleGene, isShowLWStarBuff));
        }
    }

    private void SendLWStarBuffReq()
    {
        // The request has no fields set; only its type is sent.
        GameMsg_C2S__GetBuffStatusReq getBuff = new GameMsg_C2S__GetBuffStatusReq();
        NetworkMgr.SendMsg(getBuff);
    }

    private bool[] GetBuffStatus(PlayerGene roleGene, bool isShowLWStarBuff)
    {
        if (m_ShowBuffStaus == null)
        {
            // One flag per BuffPos slot, so the length matches the buff tab count that SetBuffInfo
            // checks.
            m_ShowBuffStaus = new bool[(int)BuffPos.BuffPos_End];
        }

        // Slots this method does not set below stay false, so their icons stay hidden.
        for (int i = 0; i < m_ShowBuffStaus.Length; i++)
        {
            m_ShowBuffStaus[i] = false;
        }

        bool isShowMarryBuff = false;
        bool isShowExpBuff = false;
        bool isShowCostumeActivityBuff = false;
        bool isShowSpecialBuff = false;

        // Any single exp gene is enough, so the loop stops at the first one.
        foreach (ushort gene in roleGene.AllGene.Keys)
        {
            if (CommonFunc.IsExpGene(gene))
            {
                isShowExpBuff = true;
                break;
            }
        }

        // An active VIP level above zero or the extra-exp switch also shows the exp buff, even
        // with no exp gene.
        if (VIPData.Instance.VIPInfo.m_nLevel > 0 && VIPData.Instance.VIPInfo.m_bValid)
        {
            isShowExpBuff = true;
        }

        if (ExtraExpData.m_ExtraExpOpen)
        {
            isShowExpBuff = true;
        }

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr.TransformID > 0)
        {
            // The costume activity buff shows when the player is transformed (TransformID above 0)
            // but no cloth-effect transform exists for that id and gender.
            CClothEffectTransformInfo clothEffectTransformInfo = TransfomrInfoMgr.GetClothEffectTransformByTransformID((uint)player.RoleAttr.TransformID, player.RoleAttr.IsBoy);
            if (clothEffectTransformInfo == null)
            {
                isShowCostumeActivityBuff = true;
            }
        }

        foreach (ushort gene in roleGene.AllGene.Keys)
        {
            if (!isShowSpecialBuff && CommonFunc.IsSpecialGene(gene))
            {
                isShowSpecialBuff = true;
            }

            if (!isShowMarryBuff && CommonFunc.IsMarryGene(gene))
            {
                isShowMarryBuff = true;
            }

            // Stops early once both flags are found, as neither can turn back to false.
            if (isShowMarryBuff && isShowSpecialBuff)
            {
                break;
            }
        }

        // The CapaValue slot comes from the caller, not from the genes.
        m_ShowBuffStaus[(int)BuffPos.BuffPos_CapaValue] = isShowLWStarBuff;
        m_ShowBuffStaus[(int)BuffPos.BuffPos_Marry] = isShowMarryBuff;
        m_ShowBuffStaus[(int)BuffPos.BuffPos_Exp] = isShowExpBuff;
        m_ShowBuffStaus[(int)BuffPos.BuffPos_CostumeActivity] = isShowCostumeActivityBuff;
        m_ShowBuffStaus[(int)BuffPos.BuffPos_FamilySpecial] = isShowSpecialBuff;

        return m_ShowBuffStaus;
    }

    /// <summary>
    /// 刷新星座
    /// </summary>
    public void RefreshConstellation()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
            SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);
        }
    }

    /// <summary>
    /// refresh the photo by the photoid;
    /// </summary>
    public void RefreshPhoto()
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            // Stops the running load and releases the old photo before loading again, so the new
            // photo replaces it instead of overlapping.
            StopAllCoroutines();
            ReleasePhoto();
            StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID, m_Player.RoleAttr.IsBoy));
        }
    }

    /// <summary>
    /// 刷新头像框红点
    /// </summary>
    public void RefreshHeadBoderRed(ushort headBoderId)
    {
        // The red point reflects HeadBorderData's overall state, whichever border changed.
        UIUtils.SetActive(m_PhotoRed,HeadBorderData.GetRedPointState());

    }

    /// <summary>
    /// 设置祝福,勋章,图鉴按钮的开启关闭
    /// </summary>
    private void ArrangeBtn()
    {
        // With HideForIos on, both the wish control and its placeholder are hidden; otherwise only
        // the wish button is shown here and RefreshUI decides which of the two appears.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_WishControl.gameObject.SetActive(false);
            m_GoFakeWish.gameObject.SetActive(false);
        }
        else
        {
            m_BtnWish.gameObject.SetActive(true);
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
        {
            m_BtnMedal.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMedal.gameObject.SetActive(false);
        }

        // The handbook button follows its switch directly, as the medal button does above.
        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
    }

    private void UpdateVipNameColor()
    {
        // An expired VIP counts as level 0, so the name takes the color for level 0 with
        // m_ColorName as the fallback.
        ushort level = 0;
        if (VIPData.Instance.VIPInfo.m_bValid)
        {
            level = VIPData.Instance.VIPInfo.m_nLevel;
        }
        m_LabelName.color = VIPData.GetVIPNameColor(level, m_ColorName);
    }

    /// <summary>
    /// 设置經驗條
    /// </summary>
    /// <param name="exp">已有經驗值</param>
    /// <param name="totalExp">總經驗值</param>
    private void SetExpBar(float exp, float totalExp)
    {
        float length = 0.0f;
        // Zero exp hides the bar and leaves its scale unchanged.
        if (exp == 0)
        {
            m_SpriteExpBar.gameObject.SetActive(false);
        }
        else
        {
            if (totalExp > 0.0f)
            {
                // Exp above the total is clamped so the bar never passes full: exp 150 of 100
                // gives length 100 with the default max.
                if (exp > totalExp)
                {
                    exp = totalExp;
                }
                // E.g. exp 30 of 120 with max length 100 gives 30 / 120 * 100 = 25.
                length = exp / totalExp * m_nExpBarMaxLength;
                m_SpriteExpBar.gameObject.SetActive(true);
            }
            else
            {
                // A total of zero or less would divide by zero, so the bar is hidden and its scale
                // is set to length 0 below.
                m_SpriteExpBar.gameObject.SetActive(false);
                Debug.LogError("PersonalBoard set ExpBarLength error, totalExp = " + totalExp);
            }
            // Only the x scale shows progress; y is fixed at 7.
            m_SpriteExpBar.transform.localScale = new Vector3(length, 7.0f, 1.0f);
        }
    }

    private void SetBuffInfo(PlayerGene roleGene)
    {
        // Laying out the icons waits for RefreshBuffInfo, which another part of the program calls;
        // the gene data is not read here.
        SendLWStarBuffReq();
    }

    private void SetBuffInfo(bool[] showBuff)
    {
        if (m_BuffList == null)
        {
            m_BuffList = new List<UISprite>();
        }

        int buffIndex = 0;

        // Runs at most once and acts as a block that any failed check can leave with break, so the
        // hiding loop at the end always runs; on an early exit buffIndex is 0 and every pooled
        // icon is hidden.
        for (; ; )
        {
            if (showBuff == null)
            {
                break;
            }

            if (m_SpriteBuffPrefab == null)
            {
                break;
            }

            if (m_DicAtlas == null)
            {
                break;
            }

            List<CBuffTab> buffTabList = BuffDataMgr.GetBuffTabList();
            // showBuff is indexed by tab position, so its length must equal the tab count exactly.
            if (buffTabList == null || buffTabList.Count == 0 || buffTabList.Count != showBuff.Length)
            {
                Debug.LogError("BuffTabList count is not correct, place check");
                break;
            }

            Vector3 pos = Vector3.zero;
            if (m_TransBuff != null)
            {
                pos = m_TransBuff.transform.localPosition;
                // With more than 4 tabs the gap spreads all tab positions between the two markers,
                // e.g. x 0 to 300 with 6 tabs gives 300 / 5 = 60; with 4 or fewer, the current gap
                // is kept.
                if (m_TransBuffEnd != null && buffTabList.Count > 4)
                {
                    m_nBuffGapLength = Mathf.Abs(m_TransBuffEnd.localPosition.x - m_TransBuff.localPosition.x) / (buffTabList.Count - 1);
                }
            }

            UISprite tempSp = null;

            // Only shown slots advance pos and buffIndex, so visible icons sit side by side from
            // m_TransBuff with no gaps for hidden slots.
            for (int i = 0; i < buffTabList.Count; i++)
            {
                if (!showBuff[i])
                {
                    continue;
                }

                if (buffTabList[i] == null)
                {
                    continue;
                }

                if (buffTabList[i].IconInfo == null || buffTabList[i].IconInfo.SpriteName == null)
                {
                    Debug.LogWarning("buffTabList[i].IconInfo can't be null");
                    continue;
                }

                // Reuses the pooled icon at the current visible index; a new clone is made only
                // when the pool is too short.
                if (m_BuffList.Count > buffIndex)
                {
                    tempSp = m_BuffList[buffIndex];
                }
                else
                {
                    tempSp = GameObject.Instantiate(m_SpriteBuffPrefab, m_SpriteBuffPrefab.cachedTransform.position, m_SpriteBuffPrefab.cachedTransform.rotation) as UISprite;
                    if (tempSp != null)
                    {
                        m_BuffList.Add(tempSp);
                        // Clones sit under the same parent as the template with its local position
                        // and scale, then move to pos below.
                        tempSp.cachedTransform.parent = m_SpriteBuffPrefab.cachedTransform.parent;
                        tempSp.cachedTransform.localPosition = m_SpriteBuffPrefab.cachedTransform.localPosition;
                        tempSp.cachedTransform.localScale = m_SpriteBuffPrefab.cachedTransform.localScale;
                    }
                }

                if (tempSp == null)
                {
                    Debug.LogWarning("PersonalBoard_PersonInfo.SetBuffInfo() sp can't be null");
                    continue;
                }

                // An atlas name not in m_DicAtlas gives a null atlas.
                tempSp.atlas = GetUIAtals(buffTabList[i].IconInfo.AtlasName);
                tempSp.spriteName = buffTabList[i].IconInfo.SpriteName;

                // showBuff[i] is always true at this point, so this activates the icon, which may
                // be a hidden pooled one or an inactive clone.
                UIUtils.SetActive(tempSp, showBuff[i]);

                tempSp.cachedTransform.localPosition = pos;
                pos.x += m_nBuffGapLength;
                buffIndex++;
            }

            break;
        }

        // Hides pooled icons left over from a layout that had more visible buffs.
        for (int i = buffIndex; i < m_BuffList.Count; i++)
        {
            UIUtils.SetActive(m_BuffList[i], false);
        }
    }

    private void SetConstellation(byte constellation, bool canChange)
    {
        // The sprite suffix is the constellation value plus 2, e.g. constellation 0 gives
        // "xingzuo_2".
        string spriteName = "xingzuo_" + (constellation + 2).ToString();
        m_SpriteConstellation.spriteName = spriteName;
        // The constellation button's collider and its tip are on only when a change is allowed.
        m_BtnConstellation.enabled = canChange;

        m_GoConstellationTips.SetActive(canChange);
    }

    private IEnumerator SetPhoto(uint roleId, bool isBoy)
    {
        if (m_UIPhoto != null)
        {
            IEnumerator itor = m_UIPhoto.LoadPhoto(roleId, isBoy ? Sex_Type.Male : Sex_Type.Female, PhotoType.Small);
            // Steps the loader by hand, one MoveNext per frame; values it yields are dropped and
            // only the frame pacing is kept.
            while (itor.MoveNext())
                yield return null;
        }
    }

    private void ReleasePhoto()
    {
        if (m_UIPhoto != null)
        {
            m_UIPhoto.ReleasePhoto();
        }

        if (mTitleShow != null)
        {
            mTitleShow.Release();
        }
    }

    private void ShowTitle(byte charmLv)
    {
        if (mTitleShow != null)
        {
            bool isShowTitle = false;
            // A title is shown only when the LWStar switch is on, the guide has unlocked it and
            // the charm level maps to title info.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar) && NewGuideData.GetUnlockState(UnlockFuncType.LWStar))
            {
                CTitleInfo title = TitleDataMgr.GetTitleInfoByID(LWStarDataMgr.GetTitleIDByCharmLv(charmLv));
                if (title != null)
                {
                    mTitleShow.ShowTitle(title.m_UIIconName, title.m_TitleEffectWidth, 1f);

                    Vector3 pos = mTitleShow.TitleParentCachedPos;
                    // Puts the title parent half the title width plus 28 to the right, e.g. width
                    // 100 gives x 78.
                    pos.x = mTitleShow.Width / 2f + 28f;
                    mTitleShow.UpdateTitleParentPos(pos);

                    isShowTitle = true;
                }
            }

            // Without a title, the default label shows and the title display is hidden.
            UIUtils.SetActive(mLblDefaultTitle, !isShowTitle);
            if (!isShowTitle)
            {
                mTitleShow.Hide();
            }
        }
    }

    private void OnClickMedalBtn()
    {
        // New-tips are closed on every click, even one that only commits the signature.
        m_BoardControl.CloseNewTips();

        if (m_bIsInput)
        {
            OnFinishInput();
        }
        else
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
            {
                m_BoardControl.HideBoard();
                UIMgr.ShowUISync(UIFlag.ui_medal);
            }
            else
            {
                string notOpenStr = SystemTips.GetTipsContent("Medal_NotOpen");
                TipsBoxMgr.ShowOKTipsBox(notOpenStr);
            }
        }
    }

    private void OnClickBuffBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
        }
        else
        {
            // With the BuffBar switch off, the click does nothing.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.BuffBar))
            {
                UIMgr.ShowUISync(UIFlag.ui_playerbuff);
            }
        }
    }

    private void OnClickConstellationBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
        }
        else
        {
            // The board is hidden before the constellation UI opens.
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.ui_changeconstellation);
        }
    }

    private void OnClickNameBtn()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
        }
        else
        {
            // Opens the rename panel inside this board, unlike the photo and constellation
            // buttons, which hide the board.
            m_ChangeName.gameObject.SetActive(true);
            m_ChangeName.InitChangeName();
        }
    }

    private void OnClickChangePhoto()
    {
        if (m_bIsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.ui_photoupload);
        }
    }

    private void OnStartInput()
    {
        m_bIsInput = true;
        // The placeholder hides at once; from here Update shows it again whenever the field is
        // empty.
        UIUtils.SetActive(mLblDefaultInput, false);
    }
    private void OnFinishInput()
    {
        if (m_bIsInput)
        {
            string signature = m_InputSignature.text;
            // A change request is sent only when the text differs from the signature in RoleAttr;
            // unchanged text only ends editing.
            if (m_Player != null && m_Player.RoleAttr != null && signature.CompareTo(m_Player.RoleAttr.Signature) != 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ChangeSignature { m_strChangeSignature = signature });
            }

            // Editing ends whether or not anything was sent.
            m_bIsInput = false;
        }
    }

    private UIAtlas GetUIAtals(string atlasName)
    {
        if (m_DicAtlas == null)
        {
            return null;
        }

        // An unknown atlas name gives null rather than an exception.
        if (!m_DicAtlas.ContainsKey(atlasName))
        {
            return null;
        }

        return m_DicAtlas[atlasName];
    }
}
