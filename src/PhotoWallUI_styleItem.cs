/*
 * Shows one photo-wall style in a drag panel list, with its lock, trial and selection state and
 * its icon. RefreshUI rebuilds the visuals from StyleData and loads the icon asynchronously only
 * when its name changes. Clicks on the item are forwarded to the Del_try, Del_choose and
 * Del_unlock delegates that its owner assigns.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using UnityEngine;
using System;

internal class PhotoWallUI_styleItem : DragpanelItem
{
    /// <summary>
    /// D3 pads the style id to three digits, so id 7 gives "t_zpqyz_007_small".
    /// </summary>
    private const string STYLEICON_NAME = "t_zpqyz_{0:D3}_small";

    [SerializeField]
    private UITexture m_texStyle;
    [SerializeField]
    private UILabel m_lbLoveMedal;
    [SerializeField]
    private UILabel m_lbIntimacyIndex;
    [SerializeField]
    private UISprite m_spLock;
    [SerializeField]
    private GameObject m_goUnlockBtn;
    [SerializeField]
    private UISprite m_spTry;
    [SerializeField]
    private GameObject m_goChooseParent;
    [SerializeField]
    private GameObject m_goChoose;
    [SerializeField]
    private BoxCollider m_boxChoose;

    /// <summary>
    /// Name of the icon texture currently held; it is set only when a load finishes and cleared
    /// when the icon is released.
    /// </summary>
    private string m_styleIconAsset = string.Empty;

    public IPhotoWallStyle StyleData { get; set; }
    public Action<PhotoWallUI_styleItem> Del_try { get; set; }
    public Action<PhotoWallUI_styleItem> Del_choose { get; set; }
    public Action<PhotoWallUI_styleItem> Del_unlock { get; set; }

    public void RefreshUI()
    {
        InitUI();
    }

    /// <summary>
    /// Releases the icon texture; call it before the item is dropped or reused.
    /// </summary>
    public void RfreshUI_uinit()
    {
        UnloadStyleIcon();
    }

    void Start()
    {
    }

    private void InitUI()
    {
        IPhotoWallStyle styleData = StyleData;
        m_spTry.gameObject.SetActive(styleData.Trying);
        // Unlocked styles show the choose area; its collider is enabled only while the style is on
        // trial.
        m_goChooseParent.gameObject.SetActive(!styleData.LockState);
        if (m_goChooseParent.activeSelf)
        {
            m_goChoose.SetActive(styleData.Selected);
            m_boxChoose.enabled = styleData.Trying;
        }
        // A locked style shows the lock sprite, or the unlock button instead while it is on trial;
        // the medal and intimacy costs show only while it is locked.
        m_spLock.gameObject.SetActive(styleData.LockState && !styleData.Trying);
        m_goUnlockBtn.SetActive(styleData.LockState && styleData.Trying);
        m_lbLoveMedal.transform.parent.gameObject.SetActive(styleData.LockState);
        m_lbIntimacyIndex.transform.parent.gameObject.SetActive(styleData.LockState);
        if (m_lbLoveMedal.gameObject.activeSelf)
        {
            m_lbLoveMedal.text = styleData.UnlockNeedItem.Count.ToString();
        }
        if (m_lbIntimacyIndex.gameObject.activeSelf)
        {
            m_lbIntimacyIndex.text = styleData.IntimacyIndex.ToString();
        }

        string name = GetStyleIcon(styleData);
        // Comparing with the loaded name skips a reload when the same style is refreshed again.
        if (name != m_styleIconAsset)
        {
            UnloadStyleIcon();
            LoadStyleIcon(name);
        }
    }

    private void LoadStyleIcon(string name)
    {
        IconLoader.LoadTextureAsync(name, OnStyleIconLoadFinish);
    }

    private void UnloadStyleIcon()
    {
        if (!string.IsNullOrEmpty(m_styleIconAsset))
        {
            IconLoader.ReleaseTexture(m_styleIconAsset, OnStyleIconLoadFinish);
            m_styleIconAsset = string.Empty;
        }
    }

    private void OnStyleIconLoadFinish(string str)
    {
        m_styleIconAsset = str;
        Texture tex = IconLoader.GetTexture(str);
        // A missing texture hides the icon instead of showing an empty one.
        m_texStyle.gameObject.SetActive(tex != null);
        if (m_texStyle.gameObject.activeSelf)
        {
            m_texStyle.mainTexture = tex;
        }
    }

    private string GetStyleIcon(IPhotoWallStyle style)
    {
        string name = string.Format(STYLEICON_NAME, style.ID);
        return name;
    }

    private void OnUIMsg_unlock()
    {
        if (null != Del_unlock)
        {
            Del_unlock(this);
        }
    }

    private void OnUIMsg_try()
    {
        // A style already on trial does not send another try request.
        if (!StyleData.Trying && null != Del_try)
        {
            Del_try(this);
        }
    }

    private void OnUIMsg_choose()
    {
        if (null != StyleData && !StyleData.Selected && null != Del_choose)
        {
            Del_choose(this);
        }
    }
}
