/*
 * Shows a running party: its title, the joined player count and obtainable experience, a grid of
 * players, and a countdown to the end. A top background texture is loaded asynchronously. The
 * panel implements ILWStarPartyShow so grid rows can open a shared player options popup. Update
 * ticks the countdown every frame, and each tick reformats the remaining-time label. Closing or
 * disabling the panel releases the loaded texture.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_PartyViewCtrl : MonoBehaviour, ILWStarPartyShow
{
    [SerializeField] private UILWStar_PrivilegeBaseCtrl mPrivilegeBaseCtrl;
    [SerializeField] private UILabel mLblTitle;
    [SerializeField] private UILabel mLblPartInfo;
    [SerializeField] private UILabel mLblOpenTime;
    [SerializeField] private OverlappedGrid mOverlapGrid;
    [SerializeField] private CreatePrefab mOptionPlayer;
    [SerializeField] private UITexture mTexTopBg;
    [SerializeField] private string mTexTopName;

    private UILWStar_PlayerOption mPopupOption;
    private CLWStarPrivilegeInfo mPrivilegeInfo;
    private GameTime mGameTime;
    private CountDownStruct mCountDownEnd;
    #region 开启PopupOption方法
    /// <summary>
    /// Creates the popup from the prefab holder only once and reuses it for every later click.
    /// </summary>
    public void OpenPopupUI(uint roleId, string roleName, byte sex, Transform targetTransf)
    {
        if (mPopupOption == null)
        {
            mPopupOption = mOptionPlayer.CreateItemPrefab<UILWStar_PlayerOption>();
        }
        
        mPopupOption.Init(roleId, roleName, sex, targetTransf);
    }
    #endregion

    public void InitUI(byte privilegeId, GameMsg_S2C_LWStar_GetPartyInfoRes res)
    {
        // The background load is requested before the privilege ID is checked, so it runs even
        // when the ID is invalid.
        if(!string.IsNullOrEmpty(mTexTopName))
        ExtraLoader.LoadExtraTextureAsync(mTexTopName, LoadFinished);
        mPrivilegeInfo = StaticData.LWStarDataMgr.GetPrivilegeInfoByID(privilegeId);
        if (mPrivilegeInfo != null)
        {
            gameObject.SetActive(true);

            mPrivilegeBaseCtrl.InitUI(mPrivilegeInfo, true);
            UIUtils.LabelShow(mLblTitle, mPrivilegeInfo.Name);
            UIUtils.LabelShow(mLblPartInfo, "LWStar_PartyJoinInfo", res.m_listPlayerList.Count, res.m_nCanGetExp);

            if (mOverlapGrid != null)
            {
                mOverlapGrid.RefreshGrid(res.m_listPlayerList, this);
            }

            // The countdown starts from the server's remaining time. A new CountDownStruct
            // replaces any previous one, so reopening restarts the timer.
            CountDownInitParam param = new CountDownInitParam();
            param.Interval = res.m_nSurplusTime;
            param.UpdateReturn = OnCountDownUpdateReturn;
            mCountDownEnd = new CountDownStruct(param);
        }
        else
        {
            Debug.LogError("privilegeId is error");
        }
    }

    public void Release()
    {
        if(mTexTopBg != null)
        {
            mTexTopBg.mainTexture = null;
        }

        if (!string.IsNullOrEmpty(mTexTopName))
        {

            // Releases with the same callback used for loading, matching the request made in
            // InitUI.
            ExtraLoader.ReleaseExtraTexture(mTexTopName, LoadFinished);
        }
    }

    private void Update()
    {
        if (mCountDownEnd != null)
        {
            mCountDownEnd.OnUpdate(Time.deltaTime);
        }
    }

    #region 时间处理
    /// <summary>
    /// Converts the remaining seconds through a reused GameTime object and writes the formatted end
    /// time into the label.
    /// </summary>
    void OnCountDownUpdateReturn(float surplusTime)
    {
        if (mGameTime == null)
            mGameTime = new GameTime();

        mGameTime.UpdateTime(surplusTime);
        UIUtils.LabelShow(mLblOpenTime, "LWStar_PartyEndTime", mGameTime.GetTime());
    }
    #endregion
    void LoadFinished(string texIcon)
    {
        var tex = ExtraLoader.GetExtraTexture(texIcon);

        if (tex != null && mTexTopBg != null)
        {
            mTexTopBg.mainTexture = tex;
        }
    }
    #region 事件处理
    private void OnClickCloseBtn()
    {
        mPrivilegeInfo = null;
        // Clearing the countdown stops Update from ticking it after close.
        mCountDownEnd = null;

        Release();
        gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Also releases the texture when the panel is deactivated by any other path.
    /// </summary>
    private void OnDisable()
    {
        Release();
    }
}
