using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// Shows, hides, closes and switches the windows. A window is made from its prefab, loaded by its
/// flag; once made it stays (hidden when not shown) until it is closed or all windows are
/// destroyed. Closing a window returns to the window it was opened from, or else to the main
/// window when nothing else is showing.
/// </summary>
public class UIMgr
{
    private const string UI_PREFAB_PATH = "UI/";

    // Every window made and not yet destroyed, showing or hidden.
    private static Dictionary<UIFlag, UIWnd> s_AllWnd = new Dictionary<UIFlag, UIWnd>();
    // The showing windows, the last shown at the end.
    private static List<UIFlag> s_ShowList = new List<UIFlag>();
    // Windows asked for asynchronously whose prefab is still loading.
    private static List<UIFlag> s_CachingList = new List<UIFlag>();
    private static UIFlag s_MainUI = UIFlag.none;

    #region Windows coming and going

    internal static void AddUIWnd(UIWnd wnd)
    {
        UIFlag flag = wnd.UIID;
        if (s_AllWnd.ContainsKey(flag) && s_AllWnd[flag] != null && s_AllWnd[flag] != wnd)
        {
            Debug.LogWarning("UIMgr.AddUIWnd a window is already made for " + flag);
        }
        s_AllWnd[flag] = wnd;
    }

    internal static void RemoveUIWnd(UIWnd wnd)
    {
        UIFlag flag = wnd.UIID;
        if (s_AllWnd.ContainsKey(flag) && s_AllWnd[flag] == wnd)
        {
            s_AllWnd.Remove(flag);
            s_ShowList.Remove(flag);
        }
    }

    private static UIWnd CreateUIWnd(UIFlag flag)
    {
        GameObject prefab = Resources.Load(UI_PREFAB_PATH + flag.ToString()) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UIMgr: no prefab for window " + flag);
            return null;
        }

        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        UIWnd wnd = GetUIWnd(flag);
        if (wnd == null)
        {
            Debug.LogError("UIMgr: prefab of window " + flag + " has no window of that flag");
            Object.Destroy(go);
            return null;
        }
        go.SetActive(false);
        return wnd;
    }

    private static UIWnd GetOrCreateUIWnd(UIFlag flag)
    {
        UIWnd wnd = GetUIWnd(flag);
        return wnd != null ? wnd : CreateUIWnd(flag);
    }

    private static void ShowWnd(UIWnd wnd, UIFlag preID, object exData)
    {
        UIFlag flag = wnd.UIID;
        wnd.PreWndID = preID;
        wnd.ShowData = exData;
        wnd.ReadyShow = false;
        if (!wnd.gameObject.activeSelf)
        {
            wnd.gameObject.SetActive(true);
        }
        s_ShowList.Remove(flag);
        s_ShowList.Add(flag);
        wnd.OnShowWnd(new WndData(exData));
    }

    private static void RefreshWnd(UIWnd wnd)
    {
        UIFlag flag = wnd.UIID;
        wnd.ReadyShow = false;
        if (!wnd.gameObject.activeSelf)
        {
            wnd.gameObject.SetActive(true);
        }
        s_ShowList.Remove(flag);
        s_ShowList.Add(flag);
        wnd.OnRefreshWnd();
    }

    private static void HideWnd(UIWnd wnd)
    {
        if (s_ShowList.Remove(wnd.UIID))
        {
            wnd.OnHideWnd();
            wnd.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After a window is closed: back to the window it came from, else to the main window when no
    /// window is left showing. A window that is still made comes back refreshed; one that is gone
    /// is shown anew.
    /// </summary>
    private static void ReturnFrom(UIFlag closedID, UIFlag preID)
    {
        UIFlag backID = preID;
        if (backID == UIFlag.none && s_ShowList.Count == 0 && s_MainUI != closedID)
        {
            backID = s_MainUI;
        }
        if (backID == UIFlag.none || IsUIShowing(backID))
        {
            return;
        }

        UIWnd backWnd = GetUIWnd(backID);
        if (backWnd != null)
        {
            RefreshWnd(backWnd);
        }
        else
        {
            ShowUISync(backID, null);
        }
    }
    #endregion

    #region Show

    public static void ShowUISync(UIFlag showID)
    {
        ShowUISync(showID, UIFlag.none, null, UIFlag.none);
    }

    public static void ShowUISync(UIFlag showID, object exData)
    {
        ShowUISync(showID, UIFlag.none, exData, UIFlag.none);
    }

    public static void ShowUISync(UIFlag showID, object exData, UIFlag hideID)
    {
        ShowUISync(showID, UIFlag.none, exData, hideID);
    }

    public static void ShowUISync(UIFlag showID, UIFlag preID, UIFlag hideID)
    {
        ShowUISync(showID, preID, null, hideID);
    }

    public static void ShowUISync(UIFlag showID, UIFlag preID, object exData)
    {
        ShowUISync(showID, preID, exData, UIFlag.none);
    }

    /// <summary>
    /// Hides hideID, then shows showID with exData; closing showID later returns to preID. When
    /// showID has no window, nothing is hidden.
    /// </summary>
    public static void ShowUISync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID)
    {
        UIWnd wnd = GetOrCreateUIWnd(showID);
        if (wnd == null)
        {
            return;
        }
        if (hideID != UIFlag.none && hideID != showID)
        {
            HideUI(hideID);
        }
        ShowWnd(wnd, preID, exData);
    }

    public static IEnumerator ShowUIAsync(UIFlag showID)
    {
        return ShowUIAsync(showID, UIFlag.none, null, UIFlag.none);
    }

    public static IEnumerator ShowUIAsync(UIFlag showID, object exData)
    {
        return ShowUIAsync(showID, UIFlag.none, exData, UIFlag.none);
    }

    public static IEnumerator ShowUIAsync(UIFlag showID, object exData, UIFlag hideID)
    {
        return ShowUIAsync(showID, UIFlag.none, exData, hideID);
    }

    /// <summary>
    /// As ShowUISync, with the prefab loaded over frames; it ends when the window is ready.
    /// </summary>
    public static IEnumerator ShowUIAsync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID)
    {
        IEnumerator itor = PrepareUIAsync(showID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIWnd wnd = GetUIWnd(showID);
        if (wnd == null)
        {
            yield break;
        }

        ShowUISync(showID, preID, exData, hideID);

        while (wnd != null && IsUIShowing(showID) && !wnd.ReadyShow)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Makes the window, hidden, without showing it.
    /// </summary>
    public static IEnumerator PrepareUIAsync(UIFlag showID)
    {
        if (GetUIWnd(showID) != null || s_CachingList.Contains(showID))
        {
            yield break;
        }
        s_CachingList.Add(showID);
        yield return null;
        s_CachingList.Remove(showID);
        CreateUIWnd(showID);
    }

    /// <summary>
    /// Hides every other window and shows showID as the main window.
    /// </summary>
    public static IEnumerator SwitchUIAsync(UIFlag showID)
    {
        return SwitchUIAsync(showID, null);
    }

    public static IEnumerator SwitchUIAsync(UIFlag showID, object exData)
    {
        IEnumerator itor = PrepareUIAsync(showID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (GetUIWnd(showID) == null)
        {
            yield break;
        }

        List<UIFlag> showing = new List<UIFlag>(s_ShowList);
        for (int i = 0; i < showing.Count; ++i)
        {
            if (showing[i] != showID)
            {
                HideUI(showing[i]);
            }
        }
        SetMainUI(showID);

        itor = ShowUIAsync(showID, exData);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static void SetMainUI(UIFlag flag)
    {
        s_MainUI = flag;
    }

    /// <summary>
    /// The match stage window of the room's song mode, shown with the stage data as the main window.
    /// </summary>
    public static IEnumerator LoadMatch(byte[] stageInfo)
    {
        return SwitchUIAsync(MatchUI(), stageInfo);
    }

    public static IEnumerator DownLoadMatch()
    {
        return PrepareUIAsync(MatchUI());
    }

    private static UIFlag MatchUI()
    {
        switch (PrideLor.Client.Logic.Room.RoomData.PlaySongMode)
        {
            case SongMode.HeartBeat:
                return UIFlag.ui_heartbeat;
            case SongMode.Audition:
                return UIFlag.ui_audition;
            default:
                return UIFlag.ui_rainbow;
        }
    }

    public static IEnumerator LoadGuide(ModeGuideBase modeGuide, object exData)
    {
        return SwitchUIAsync(modeGuide.GuideUIFlag(), exData);
    }
    #endregion

    #region Hide and close

    public static void HideUI(UIFlag hideID)
    {
        UIWnd wnd = GetUIWnd(hideID);
        if (wnd != null)
        {
            HideWnd(wnd);
        }
    }

    /// <summary>
    /// Hides and destroys the window, then returns to the window it came from.
    /// </summary>
    public static void CloseUI(UIWnd wnd)
    {
        if (wnd == null)
        {
            return;
        }
        UIFlag flag = wnd.UIID;
        UIFlag preID = wnd.PreWndID;
        HideWnd(wnd);
        RemoveUIWnd(wnd);
        Object.Destroy(wnd.gameObject);

        ReturnFrom(flag, preID);
    }

    public static IEnumerator CloseUIAsync(UIWnd wnd)
    {
        CloseUI(wnd);
        yield return null;
    }

    /// <summary>
    /// Hides the showing windows, then destroys every window made.
    /// </summary>
    public static void DestoryAllUI()
    {
        List<UIFlag> showing = new List<UIFlag>(s_ShowList);
        for (int i = showing.Count - 1; i >= 0; --i)
        {
            HideUI(showing[i]);
        }
        List<UIWnd> all = new List<UIWnd>(s_AllWnd.Values);
        s_AllWnd.Clear();
        s_ShowList.Clear();
        s_CachingList.Clear();
        for (int i = 0; i < all.Count; ++i)
        {
            if (all[i] != null)
            {
                Object.Destroy(all[i].gameObject);
            }
        }
    }

    public static IEnumerator DestoryAllUIAsync()
    {
        DestoryAllUI();
        yield return null;
    }
    #endregion

    #region State

    public static UIWnd GetUIWnd(UIFlag flag)
    {
        UIWnd wnd = null;
        s_AllWnd.TryGetValue(flag, out wnd);
        return wnd;
    }

    public static bool IsUIShowing(UIFlag flag)
    {
        return s_ShowList.Contains(flag);
    }

    public static bool IsUICaching(UIFlag flag)
    {
        return s_CachingList.Contains(flag);
    }

    public static List<UIFlag> GetShowUIIDList()
    {
        return new List<UIFlag>(s_ShowList);
    }
    #endregion
}
