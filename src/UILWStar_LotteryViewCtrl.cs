/*
 * Shows a lottery that has been launched: the privilege header, the cost, the joined player count
 * against the maximum, a grid of joined players and a countdown to the opening time, all from the
 * server result passed to InitUI. Update ticks the countdown, and its callback turns the remaining
 * time into the open-time label. An optional top background texture is loaded asynchronously and
 * released again on close or disable. The player option popup is created on first use and reused.
 */
using UnityEngine;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Data;

public class UILWStar_LotteryViewCtrl : MonoBehaviour ,ILWStarPartyShow
{
    [SerializeField]
    private UILWStar_PrivilegeBaseCtrl mPrivilegeBaseCtrl;
    [SerializeField]
    private UILabel mLabelTitle;
    [SerializeField]
    private UILabel mLabelMBValue;
    [SerializeField]
    private UILabel mLabelOpenTime;
    [SerializeField]
    private UILabel mLabelPlayerCount;
    [SerializeField]
    private OverlappedGrid mOverlapGrid;
    [SerializeField]
    private CreatePrefab mOptionPlayer;
    [SerializeField]
    private string mTopBackgroundName;
    [SerializeField]
    private UITexture mTopBackground;

    private UILWStar_PlayerOption mPopupOption;
    private CLWStarPrivilegeInfo mPrivilegeInfo;
    private CountDownStruct mCountDownEnd;
    private GameTime mGameTime;

    //创建玩家操作界面
    public void OpenPopupUI(uint roleId,string roleName,byte sex,Transform targetTransf)
    {
        if(mPopupOption == null)
        {
            // Created once from mOptionPlayer and then reused for every player.
            mPopupOption = mOptionPlayer.CreateItemPrefab<UILWStar_PlayerOption>();
        }
         
        mPopupOption.Init(roleId, roleName, sex, targetTransf);
    }

    void Update()
    {
        // The countdown exists only after InitUI found valid privilege info.
        if (mCountDownEnd != null)
        {
            mCountDownEnd.OnUpdate(Time.deltaTime);
        } 
    }

    public void InitUI(byte privilegeId, GameMsg_S2C_LWStarLotteryViewResult res)
    {
        if (!string.IsNullOrEmpty(mTopBackgroundName))
        {
            // The same callback is passed again when the texture is released.
            ExtraLoader.LoadExtraTextureAsync(mTopBackgroundName, LoadIconFinish);
        }
        
        mPrivilegeInfo = LWStarDataMgr.GetPrivilegeInfoByID(privilegeId);
        if (mPrivilegeInfo != null)
        {
            if (mPrivilegeBaseCtrl != null)
            {
                mPrivilegeBaseCtrl.InitUI(mPrivilegeInfo, true);
            }
            
            this.gameObject.SetActive(true);
            UIUtils.LabelShow(mLabelTitle, mPrivilegeInfo.Name);

            LotteryInfo lotteryInfo = LWStarData.GetLotteryInfo(res.m_nIndex);
            if (lotteryInfo != null)
            {
                UIUtils.LabelShow(mLabelMBValue, lotteryInfo.CurrencyValue.ToString());
                // The joined count and the maximum both go to the format key, e.g. 3 of 10.
                UIUtils.LabelShow(mLabelPlayerCount, "LWStar_LotteryJoinPlayerCount", res.m_listJoinPlayer.Count, lotteryInfo.MaxJoinNum);
            }

            if (mOverlapGrid != null)
            {
                mOverlapGrid.RefreshGrid(res.m_listJoinPlayer, this);
            }

            CountDownInitParam param = new CountDownInitParam();
            param.Interval = res.m_nSurplusTime;
            param.UpdateReturn = OnCountDownUpdateReturn;
            // A new countdown replaces any previous one on each InitUI.
            mCountDownEnd = new CountDownStruct(param);
        }
        else
        {
            Debug.LogError("mPrivilegeInfo is null");
        }
    }


    private void OnCountDownUpdateReturn(float surplusTime)
    {
        if(mGameTime == null)
        {
            mGameTime = new GameTime();
        }
        // One GameTime is reused to turn each remaining-time value into label text.
        mGameTime.UpdateTime(surplusTime);
        UIUtils.LabelShow(mLabelOpenTime, "LWStar_LotteryOpenTime", mGameTime.GetTime());
    }

    private void LoadIconFinish(string strIcon)
    {
        Texture texture = ExtraLoader.GetExtraTexture(strIcon);
        if(texture != null && mTopBackground != null)
        {
            mTopBackground.mainTexture = texture;
        }
    }

    private void Release()
    {
        if(mTopBackground != null)
        {
            // The texture reference is cleared before the release so the widget does not keep
            // using it.
            mTopBackground.mainTexture = null;
        }

        if(!string.IsNullOrEmpty(mTopBackgroundName))
        {
            ExtraLoader.ReleaseExtraTexture(mTopBackgroundName, LoadIconFinish);
        }
    }

    //抽奖界面关闭按钮回调
    private void OnClickCloseBtn()
    {
        // Deactivating the object also triggers OnDisable, which calls Release again.
        mPrivilegeInfo = null;
        Release();
        gameObject.SetActive(false);

    }

    private void OnDisable()
    {
        Release();
    }


}
