/*
 * Shows the old and new titles after a promotion and fires the FSM event once every requested
 * title has loaded. InitData takes the new title from the current charm level and the old one from
 * the preceding ID, counting each ShowTitle call in mLoadTimes. Each LoadFinished callback counts
 * toward mFinishedLoadTimes.
 */
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Logic.LWStar;
using UnityEngine;

public class UILWStar_PromoteTitleShow : MonoBehaviour
{
    [SerializeField]
    private HornUIParam mOldTitleShow = null;

    [SerializeField]
    private HornUIParam mNewTitleShow = null;

    [SerializeField]
    private PlayMakerFSM mPlayMakerFsm = null;

    private int mLoadTimes = 0;

    private int mFinishedLoadTimes = 0;

    public void InitData()
    {
        uint id = LWStarDataMgr.GetTitleIDByCharmLv(LWStarData.CharmLevel);

        CTitleInfo info = TitleDataMgr.GetTitleInfoByID(id);

        if (info != null)
        {
            if (mNewTitleShow != null)
            {
                mLoadTimes++;
                mNewTitleShow.ShowTitle(info.m_UIIconName, info.m_TitleEffectWidth, 1.0f, LoadFinished);
            }
        }

        info = TitleDataMgr.GetTitleInfoByID(id - 1);

        if (info != null)
        {
            if (mOldTitleShow != null)
            {
                mLoadTimes++;
                mOldTitleShow.ShowTitle(info.m_UIIconName, info.m_TitleEffectWidth, 1.0f, LoadFinished);
            }
        }
    }

    public void Release()
    {
        if (mOldTitleShow != null)
        {
            mOldTitleShow.Release();
        }

        if (mNewTitleShow != null)
        {
            mNewTitleShow.Release();
        }

        // Counters are reset so a later InitData counts from zero again.
        mLoadTimes = 0;
        mFinishedLoadTimes = 0;
    }

    void LoadFinished()
    {
        mFinishedLoadTimes++;

        // With both titles requested, the event fires on the second callback; with only one, it
        // fires on the first.
        if(mFinishedLoadTimes == mLoadTimes)
        {
            if (mPlayMakerFsm != null)
            {
                mPlayMakerFsm.SendEvent("OnClick");
            }
        }
    }
}
