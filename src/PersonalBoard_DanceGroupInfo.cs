/*
 * Shows the player's dance-group details on the board: labels filled from MyDanceGroupData, a
 * badge icon loaded asynchronously, and a badge effect prefab loaded by coroutine and placed near
 * the badge. m_nEffectType records which effect finished loading, so SetDanceGroupInfo reloads
 * only when the group's effect id changes or none has loaded. m_bEffectLoadingShown tracks whether
 * this script turned the global loading indicator on, so that stopping its coroutines early can
 * still turn it off. ClearDanceGroupInfo releases the icon, stops loading, destroys the effect and
 * resets this state.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Loading;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PersonalBoard_DanceGroupInfo : MonoBehaviour
{
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl;
    [SerializeField]
    private UITexture m_SpriteBadge;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UILabel m_LabelGroupId;
    [SerializeField]
    private UILabel m_LabelGroupName;
    [SerializeField]
    private UILabel m_LabelGroupDate;
    [SerializeField]
    private UILabel m_LabelMyPosition;
    [SerializeField]
    private UILabel m_LabelGroupLevel;
    [SerializeField]
    private UILabel m_LabelMemberCount;
    [SerializeField]
    private UILabel m_LabelGroupIntro;

    /// <summary>
    /// Cached from MyDanceGroupData.m_MyGroupInfo by InitDanceGroupInfo and nulled by
    /// ClearDanceGroupInfo; it also supplies the badge key used when the icon is released.
    /// </summary>
    private MyDanceGroupInfo m_DanceGroupInfo; 


    /// <summary>
    /// Holds the current effect instance with its anchor transform and position; it is replaced on
    /// each effect reload.
    /// </summary>
    EffectElemTuanhui m_EffectBase = null;
    UInt16 m_nEffectType = 0;
    bool m_bEffectLoadingShown = false;


    public void InitDanceGroupInfo()
    {
        if (MyDanceGroupData.HasDanceGroup)
        {
            if (MyDanceGroupData.m_MyGroupInfo != null)
            {
                m_DanceGroupInfo = MyDanceGroupData.m_MyGroupInfo;
                SetDanceGroupInfo();
            }
        }
    }

    public void ClearDanceGroupInfo()
    {
        if (null != m_DanceGroupInfo)
        {
            // Released with the same key and callback as the load in SetDanceGroupInfo, so this
            // must run before the cached info is set to null.
            IconLoader.ReleaseTexture("t_tuan_" + m_DanceGroupInfo.m_nBadge, LoadIconFinish);
        }
        // Coroutines are stopped before the flag check, because a stopped LoadEffectPartAsyn never
        // reaches its own ShowLoading(false).
        StopAllCoroutines();
        if (m_bEffectLoadingShown)
        {
            m_bEffectLoadingShown = false;
            LoadingMgr.ShowLoading(false);
        }
        UnloadEffectSync(m_EffectBase);
        m_DanceGroupInfo = null;
        // Resetting to 0 forces the next SetDanceGroupInfo to reload the effect.
        m_nEffectType = 0;
    }

    /// <summary>
    /// Reads the cached info object, so it shows whatever profile that object holds now.
    /// </summary>
    public void RefreshProfile()
    {
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// The loading texture is hidden whether or not the icon was found.
    /// </summary>
    void LoadIconFinish(string strIcon)
    {
        Texture tempTex = IconLoader.GetTexture(strIcon);
        if (tempTex != null)
        {
            m_SpriteBadge.mainTexture = tempTex;
        }
        else
        {
            Debug.LogError("PersonalBoard_DanceGroupInfo LoadIconFinish, there is no icon; " + strIcon);
        }
        EnableLoadingTexture(false);
    }
      
    void SetDanceGroupInfo()
    {
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync("t_tuan_" + m_DanceGroupInfo.m_nBadge, LoadIconFinish);
        m_LabelGroupId.text = m_DanceGroupInfo.m_nGroupID.ToString();
        m_LabelGroupName.text = m_DanceGroupInfo.m_strGroupName;
        m_LabelGroupDate.text = CommonFunc.GetDateTimeByInt32From1970((int)m_DanceGroupInfo.m_nCreateTime).ToString("yyyy-MM-dd");
        m_LabelMyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        m_LabelGroupLevel.text = "Lv " + m_DanceGroupInfo.m_nLevel;
        // Shows current members over the maximum, for example "12/50".
        m_LabelMemberCount.text = MyDanceGroupData.GetMemberCount() + "/" + m_DanceGroupInfo.m_nMaxMemberCount;
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;

        // Example: an effect with id 3 is loaded and the group now has 5, so 3 is destroyed and 5
        // loads; if the group still has 3, the effect is kept. A value of 0 means no effect has
        // finished loading, so a reload always happens then.
        if (m_nEffectType == 0 || m_nEffectType != m_DanceGroupInfo.m_nEffect)
        {
            StopAllCoroutines();
            if (m_bEffectLoadingShown)
            {
                m_bEffectLoadingShown = false;
                LoadingMgr.ShowLoading(false);
            }
            UnloadEffectSync(m_EffectBase);
            m_EffectBase = new EffectElemTuanhui();
            m_EffectBase.tf = m_SpriteBadge.transform;
            // Offset 0.1 toward negative z from the badge's world position.
            m_EffectBase.Pos = m_EffectBase.tf.position + new Vector3(0f, 0f, -0.1f);
            StartCoroutine(LoadEffectPartAsyn(m_EffectBase, m_DanceGroupInfo.m_nEffect));
        }
    }

    /// <summary>
    /// Keeps the global loading indicator on for the whole load and advances _LoadEffectAsync once
    /// per frame. The effectId is recorded only after that finishes, so a stopped load leaves
    /// m_nEffectType unchanged and is retried later. An unknown id skips loading and also leaves
    /// m_nEffectType unchanged.
    /// </summary>
    IEnumerator LoadEffectPartAsyn(EffectBase effectBase, UInt16 effectId)
    {
        LoadingMgr.ShowLoading(true);
        m_bEffectLoadingShown = true;
        CTuanhuiEffectInfo tempEffectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(effectId);
        if (tempEffectInfo != null)
        {
            effectBase.EffectName = tempEffectInfo.m_name;

            var itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
                yield return null;

            m_nEffectType = effectId;
        }
        m_bEffectLoadingShown = false;
        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// Steps EffectLoader until the named effect is loaded, then instantiates it under the badge's
    /// parent at the stored position, applies the root scale and moves it to the UI layer. An empty
    /// name does nothing.
    /// </summary>
    IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
            while (itor.MoveNext())
                yield return null;

            GameObject tempEffectAssect = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (tempEffectAssect!= null)
            {
                effectBase.EffectMain = GameObject.Instantiate(tempEffectAssect) as GameObject;
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
                effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;
                Vector3 tempScale = Vector3.one;
                tempScale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
                effectBase.EffectMain.transform.localScale = tempScale;
                CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true);
            }
        }
    }

    /// <summary>
    /// Destroys the instance and releases the loader entry only when an instance exists, so a load
    /// stopped before instantiation releases nothing here.
    /// </summary>
    void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null)
        {
            // Effect
            if (!string.IsNullOrEmpty(effectBase.EffectName))
            {
                GameObject temp = effectBase.EffectMain;
                if (temp != null)
                {
                    effectBase.EffectMain = null;
                    GameObject.Destroy(temp);

                    EffectLoader.ReleaseEffect(effectBase.EffectName, null);
                }
            }
            effectBase = null;
        }
    }

    /// <summary>
    /// Hides the whole board through the board control before opening the my-dance-group UI with
    /// the board's UI flag.
    /// </summary>
    void OnClickDanceGroupBtn()
    {
        GlobalFunc.SendUmengEventName("wutuan_myparty_info");
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_mydancegroup, m_BoardControl.BelongUIID);
        }
    }
}
