/*
 * Keeps one UI window manager per UIFlag in a static registry, so callers reach a manager by flag
 * through the static ShowUISole, HideUI and ClearStact methods. Each manager builds its windows
 * lazily from serialized UIBaseCreate entries keyed by window ID and caches each instance once it
 * is created. ShowSole hides every other showing window, shows the requested one and pushes it
 * onto a back stack. HideUI pops that stack when the hidden window is on top and brings back the
 * window beneath it, so windows behave like a navigation history.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class UIBaseMgr
{
    private const int UI_STEP_Z = 100;

    /// <summary>
    /// Flag this manager is registered under in s_MgrDic, also stamped onto every window it
    /// creates.
    /// </summary>
    private UIFlag m_BelongFlag;
    /// <summary>
    /// Creation recipes by window ID, filled once in the constructor.
    /// </summary>
    private Dictionary<int, UIBaseCreate> m_DicPrefab;
    /// <summary>
    /// Instances already created, by ID, reused on every later show.
    /// </summary>
    private Dictionary<int, UIBaseBehavior> m_DicScene = null;
    /// <summary>
    /// Back stack of shown windows, top being the most recent; the same window is never pushed
    /// twice in a row.
    /// </summary>
    private Stack<UIBaseBehavior> m_Data = null;
    /// <summary>
    /// Windows currently visible, used by HideAllShowing to hide them.
    /// </summary>
    private List<UIBaseBehavior> m_ShowingList = null;

    private Transform m_TransParent;

    public UIBaseMgr(UIFlag flag, UIBaseCreate[] prefabs)
    {
        m_BelongFlag = flag;
        m_DicPrefab = new Dictionary<int, UIBaseCreate>();

        UIBaseCreate uiCreate = null;
        int id = 0;
        int i = 0;
        // A null prefabs array gives an empty table, and null entries are skipped. On a duplicate
        // ID the warning is logged but the later entry still replaces the earlier one.
        for (int max = null != prefabs ? prefabs.Length : 0; i < max; i++)
        {
            uiCreate = prefabs[i];

            if (null == uiCreate)
            {
                continue;
            }

            id = uiCreate.ID;

            if (m_DicPrefab.ContainsKey(id))
            {
                Debug.LogWarning("UIBaseMgr.UIBaseMgr m_Dic already contains key: " + id);
            }

            m_DicPrefab[id] = uiCreate;
        }
    }

    /// <summary>
    /// Registry of live managers, one per flag. It is created by the first AddMgr call.
    /// </summary>
    private static Dictionary<UIFlag, UIBaseMgr> s_MgrDic = null;

    public static void AddMgr(UIBaseMgr mgr)
    {
        if (null != mgr)
        {
            UIFlag flag = mgr.m_BelongFlag;

            if (null == s_MgrDic)
            {
                s_MgrDic = new Dictionary<UIFlag, UIBaseMgr>();
            }

            // Registering a second manager with the same flag replaces the first.
            s_MgrDic[flag] = mgr;
        }
    }

    public static void RemoveMgr(UIBaseMgr mgr)
    {
        if (null != mgr)
        {
            UIFlag flag = mgr.m_BelongFlag;

            if (null != s_MgrDic && s_MgrDic.ContainsKey(flag))
            {
                s_MgrDic.Remove(flag);
            }
        }
    }

    /// <summary>
    /// Only empties the back stack; windows already showing stay visible.
    /// </summary>
    public static void ClearStact(UIFlag uiflag)
    {
        // Every static entry point quietly does nothing when no manager is registered for the
        // flag.
        UIBaseMgr mgr = null != s_MgrDic && s_MgrDic.ContainsKey(uiflag) ? s_MgrDic[uiflag] : null;

        if (null != mgr)
        {
            mgr.ClearStack();
        }
    }

    public static void ShowUISole(UIFlag uiflag, int id, object data)
    {
        UIBaseMgr mgr = null != s_MgrDic && s_MgrDic.ContainsKey(uiflag) ? s_MgrDic[uiflag] : null;

        if (null != mgr)
        {
            mgr.ShowSole(id, data);
        }
    }

    public static void HideUI(UIFlag uiflag, int id)
    {
        UIBaseMgr mgr = null != s_MgrDic && s_MgrDic.ContainsKey(uiflag) ? s_MgrDic[uiflag] : null;
        
        if (null != mgr)
        {
            mgr.HideUI(id);
        }
    }

    private void ClearStack()
    {
        if (null != m_Data)
        {
            m_Data.Clear();
        }
    }

    private void ShowSole(int id, object data)
    {
        // The target ID is excluded so that an already visible target is not hidden and then shown
        // again.
        HideAllShowing(id);

        UIBaseBehavior uiBase = GetCreateOrCachedUIBase(id);

        if (null != uiBase)
        {
            uiBase.InitUI(data);

            if (null == m_Data)
            {
                m_Data = new Stack<UIBaseBehavior>();
            }

            // Reshowing the window already on top does not grow the history. Showing A, then B,
            // then A again gives the stack A, B, A.
            if (m_Data.Count <= 0 || m_Data.Peek() != uiBase)
            {
                m_Data.Push(uiBase);
            }

            AddShowing(uiBase);
        }
    }

    private void HideUI(int id)
    {
        UIBaseBehavior uiBase = GetCachedUIBase(id);

        if (null != uiBase)
        {
            uiBase.HideUI();

            RemoveShowing(uiBase);

            // The stack only moves when the hidden window is on top. Hiding a window deeper in the
            // history leaves its entry in place.
            if (null != m_Data && m_Data.Count > 0)
            {
                uiBase = m_Data.Peek();

                if (null != uiBase && uiBase.ID == id)
                {
                    m_Data.Pop();

                    // Null entries under the popped one are discarded until a real window is
                    // found. That window is refreshed rather than re-initialized and marked as
                    // showing again.
                    while (m_Data.Count > 0)
                    {
                        uiBase = m_Data.Peek();

                        if (null != uiBase)
                        {
                            uiBase.RefreshUI();

                            AddShowing(uiBase);

                            break;
                        }
                        else
                        {
                            m_Data.Pop();
                        }
                    }
                }
            }
        }
    }

    private void HideAllShowing(params int[] ids)
    {
        // Called with no IDs, this hides every showing window.
        List<int> idlst = new List<int>(ids);

        if (null != m_ShowingList)
        {
            UIBaseBehavior uiBase = null;

            // Walks backwards so that RemoveAt does not shift entries not yet visited. Null
            // entries are kept in the list.
            for (int i = m_ShowingList.Count - 1; i >= 0; i--)
            {
                uiBase = m_ShowingList[i];

                if (null == uiBase || idlst.Contains(uiBase.ID))
                {
                    continue;
                }

                uiBase.HideUI();

                m_ShowingList.RemoveAt(i);
            }
        }
    }

    private void AddShowing(UIBaseBehavior uiBase)
    {
        if (null != uiBase)
        {
            if (null == m_ShowingList)
            {
                m_ShowingList = new List<UIBaseBehavior>();
            }

            m_ShowingList.Add(uiBase);
        }
    }

    private void RemoveShowing(UIBaseBehavior uiBase)
    {
        if (null != uiBase && null != m_ShowingList)
        {
            m_ShowingList.Remove(uiBase);
        }
    }

    private UIBaseBehavior GetCreateOrCachedUIBase(int id)
    {
        UIBaseBehavior uiBase = GetCachedUIBase(id);

        if (null != uiBase)
        {
            return uiBase;
        }

        uiBase = CreateUIBase(id);

        if (null != uiBase)
        {
            if (null == m_DicScene)
            {
                m_DicScene = new Dictionary<int, UIBaseBehavior>();
            }

            // Reached only when GetCachedUIBase found nothing or a null entry, so a non-null entry
            // here means the table changed in between. It is overwritten either way.
            if (m_DicScene.ContainsKey(id) && null != m_DicScene[id])
            {
                Debug.LogWarning("UIBaseMgr.GetCreateOrCachedUIBase m_DicScene already contain id:" + id);
            }

            m_DicScene[id] = uiBase;
        }

        return uiBase;
    }

    private UIBaseBehavior GetCachedUIBase(int id)
    {
        UIBaseBehavior uiBase = null != m_DicScene && m_DicScene.ContainsKey(id) ? m_DicScene[id] : null;

        return uiBase;
    }

    private UIBaseBehavior CreateUIBase(int id)
    {
        UIBaseBehavior uiBase = null;

        // A missing ID is logged and gives null, so ShowSole then does nothing.
        if (null == m_DicPrefab || !m_DicPrefab.ContainsKey(id))
        {
            Debug.LogWarning(string.Format("UIBaseMgr.CreateUIBase can not find id:{0} in m_DicPrefab", id));

            return uiBase;
        }

        UIBaseCreate uiCreate = m_DicPrefab[id];

        if (null == uiCreate)
        {
            return uiBase;
        }

        uiBase = uiCreate.Create();

        if (null != uiBase)
        {
            // Later lookups by flag rely on each window knowing its owning manager.
            uiBase.BelongFlag = m_BelongFlag;
        }

        return uiBase;
    }
}

[System.Serializable]
public class UIBaseCreate
{
    [SerializeField]
    private UIBaseBehavior m_Prefab;
    [SerializeField]
    private Transform m_TransParent;
    [SerializeField]
    private Vector3 m_Pos = Vector3.zero;
    [SerializeField]
    private Vector3 m_Rotation = Vector3.zero;
    [SerializeField]
    private Vector3 m_Scale = Vector3.one;

    public int ID
    {
        get
        {
            // Entries without a prefab report ID 0.
            return null != m_Prefab ? m_Prefab.ID : 0;
        }
    }

    public UIBaseBehavior Create()
    {
        UIBaseBehavior uiBase = null;

        if (null == m_Prefab)
        {
            return uiBase;
        }

        GameObject obj = Object.Instantiate(m_Prefab.gameObject) as GameObject;

        if (null == obj)
        {
            Debug.LogError("UIBaseMgr.CreateUIBase instantiate transPrefab fail");

            return uiBase;
        }

        uiBase = obj.GetComponent<UIBaseBehavior>();

        // A clone that lacks the component is destroyed so no orphan object stays in the scene.
        if (null == uiBase)
        {
            Object.Destroy(obj);

            Debug.LogError("UIBaseMgr.CreateUIBase can not find component UIBaseBehavior");

            return uiBase;
        }

        GlobalFunc.SetFont(obj);

        Transform tran = uiBase.cachedTransform;

        // The instance is still returned, just not parented or placed.
        if (null == tran)
        {
            Debug.LogError("UIBaseMgr.CreateUIBase trans can not be null");

            return uiBase;
        }

        // The parent is set first, so the local scale, rotation and position that follow are
        // relative to the configured parent.
        tran.parent = m_TransParent;
        tran.localScale = m_Scale;
        tran.localRotation = Quaternion.Euler(m_Rotation);
        tran.localPosition = m_Pos;

        return uiBase;
    }
}
