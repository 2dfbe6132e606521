/*
 * Wraps a paged grid of daily rewards and keeps its page and CurDay in step. Refresh rebuilds the
 * grid and jumps to a day, RefeshPage jumps to CurDay, and OnUpdatePage reports page moves through
 * OnChangeDay.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using UnityEngine;
using PrideLor.Client.Network.Activity;

public class FresherRewardPage : MonoBehaviour, IUpdatePageHandler
{
    [SerializeField]
    OverlappedGrid pageGrid;
    
    public ERewardDay CurDay
    {
        get;
        set;
    }

    public List<FresherRewardInfo> RewardInfoList
    {
        get;
        set;
    }

    public Action<ERewardDay> OnChangeDay;

    public void RefeshPage()
    {
        // Pages are zero-based and one below the day's byte value, so the day with value 3 shows
        // page 2.
        pageGrid.ShowPage((byte)CurDay - 1);
    }

    public void Refresh(ERewardDay day)
    {
        pageGrid.RefreshGrid(RewardInfoList, this);
        pageGrid.ShowPage((byte)day - 1);
    }

    public void OnUpdatePage(int curPage, int totalPage)
    {
        // Fires only when the page differs from CurDay, so a page set from CurDay itself does not
        // echo back.
        if (curPage + 1 != (byte)CurDay)
        {
            CurDay = (ERewardDay)(byte)(curPage + 1);   
            if (OnChangeDay != null)
            {
                OnChangeDay(CurDay);
            }
        }
    }
}
