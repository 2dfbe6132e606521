/*
 * Provides reuse pools for UI items created from a prefab. ComponentCache and ItemCache keep every
 * instance in a list and hand entries out in order through an occupy counter. OccupyItem reuses
 * the next entry or instantiates a new one. A reset sets the counter to zero and deactivates
 * unused entries, so a caller refills a view by resetting and then occupying once per row.
 * ItemCache also calls OnHideItem on hidden items and can reset the counter without hiding.
 * ComponentPool instead keeps released components on a stack and pops them before instantiating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 只需要存储显示内容的容器。
/// 如果有需要滚动的容器请使用 DragpanelItemCache
/// </summary>
public abstract class CacheItemBase : MonoBehaviour
{
    /// <summary>
    /// 是否已经初始化
    /// </summary>
    internal bool m_HasInit = false;

    /// <summary>
    /// 在隐藏的时候
    /// </summary>
    public virtual void OnHideItem()
    { }

    public bool HasInit()
    {
        return m_HasInit;
    }
}

/// <summary>
/// 只需要创建Component的缓存池，I.E.只是作为显示的之类的
/// </summary>
public class ComponentCache<T> where T : Component
{
    //创建一个数组,将创建出来的对象都存在该数组,以便对其操作
    List<T> m_ItemList = new List<T>();
    //计数
    private int mOccupyCount;
    /// <summary>
    /// Cloned for each new entry; its world position and rotation go to Instantiate and are then
    /// overwritten by AddItemToParent.
    /// </summary>
    private GameObject m_Preb;
    private Transform m_ItemParent;

    public ComponentCache(GameObject preb,Transform parent)
    {
        m_Preb = preb;
        m_ItemParent = parent;
    }

    public void ResetCache()
    {
        mOccupyCount = 0;
        // The loop starts at the freshly zeroed counter, so every cached entry is deactivated but
        // kept for reuse.
        for (int i = mOccupyCount; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].gameObject.SetActive(false);            
        }
    }

    

    public T OccupyItem()
    {
        T item = null;

        // Entries below mOccupyCount are in use, e.g. with 5 cached and 3 occupied, index 3 is
        // returned and the count becomes 4.
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject obj = GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (obj != null)
            {
                // A clone without a T component is destroyed and null returned, so the list never
                // holds a missing component and the counter does not advance.
                item = obj.GetComponent<T>();
                if (item != null)
                {
                    m_ItemList.Add(item);
                    AddItemToParent(obj );
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        return item;     
    }

    private void AddItemToParent(GameObject go)
    {
        go.transform.parent = m_ItemParent;
        go.SetActive(true);
        Vector3 scale = go.transform.localScale;
        // Multiplies the prefab's local scale by the parent's world scale, e.g. a local scale of 1
        // under a parent with lossy scale 0.5 becomes 0.5.
        go.transform.localScale = Vector3.Scale(scale, m_ItemParent.lossyScale);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
    }
}
/// <summary>
///只需要创建一个继承于CacheItemBase的组件的缓存池，I.E.只是作为显示的之类的
/// </summary>
public class ItemCache<T> where T : CacheItemBase
{
    //创建一个数组,将创建出来的对象都存在该数组,以便对其操作
    List<T> m_ItemList = new List<T>();
    //计数
    private int mOccupyCount = 0;
    private GameObject m_Preb;
    private Transform m_ItemParent;

    public ItemCache(GameObject preb, Transform parent)
    {
        m_Preb = preb;
        m_ItemParent = parent;
    }

    public List<T> ItemList
    {
        get { return m_ItemList; }
    }
    /// <summary>
    /// Entries 0 to OccupyCount-1 of ItemList are the ones handed out since the last reset.
    /// </summary>
    public int OccupyCount
    {
        get { return mOccupyCount; }
    }
    /// <summary>
    /// 仅做回收处理，不隐藏
    /// </summary>
    public void ResetOccupyCountOnly()
    {
        // Entries keep their active state; a later RecycleUnOccupy hides whatever was not occupied
        // again.
        mOccupyCount = 0;
    }
    /// <summary>
    /// 回收并关闭没被使用的对象
    /// </summary>
    public void RecycleUnOccupy()
    {
        // Only indices at or above the counter are touched, e.g. with 10 cached and 4 occupied,
        // entries 4 to 9 are hidden and get OnHideItem.
        for (int i = mOccupyCount; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].gameObject.SetActive(false);
            m_ItemList[i].OnHideItem();
        }
    }

    public void ResetCache()
    {
        mOccupyCount = 0;
        for (int i = mOccupyCount; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].gameObject.SetActive(false);
            m_ItemList[i].OnHideItem();
        }
    }

    public T OccupyItem()
    {
        T item = null;

        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject obj = GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (obj != null)
            {
                item = obj.GetComponent<T>();
                if (item != null)
                {
                    m_ItemList.Add(item);
                    AddItemToParent(obj);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        return item;
    }

    private void AddItemToParent(GameObject go)
    {
        go.transform.parent = m_ItemParent;
        Vector3 scale = go.transform.localScale;
        go.transform.localScale = Vector3.Scale(scale, m_ItemParent.lossyScale);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        // Activation comes after positioning here, whereas ComponentCache activates before setting
        // the transform.
        go.SetActive(true);
    }
}
/// <summary>
/// 只需要创建Component的对象池，I.E.只是作为显示的之类的
/// </summary>
public class ComponentPool<T> where T : Component
{
    /// <summary>
    /// Null until the first ReleaseComponent, so GetComponent instantiates until something is
    /// released.
    /// </summary>
    private Stack<T> m_ComponentStack;
    private GameObject m_GoPrefab;
    private Transform m_TransPrefab;
    private Transform m_ItemParent;

    public ComponentPool(GameObject prefab, Transform itemParent)
    {
        m_GoPrefab = prefab;
        if (m_GoPrefab != null)
        {
            m_TransPrefab = m_GoPrefab.transform;
        }
        m_ItemParent = itemParent;
    }

    /// <summary>
    /// Released components come back last-in first-out and are reactivated; with an empty stack a
    /// new instance is made, which can be null.
    /// </summary>
    public T GetComponent()
    {
        T item = null;
        if (m_ComponentStack != null && m_ComponentStack.Count > 0)
        {
            item = m_ComponentStack.Pop();
        }
        else
        {
            item = GetInstance();
        }

        if (item != null)
        {
            item.gameObject.SetActive(true);
        }

        return item;
    }

    public void ReleaseComponent(T t)
    {
        if (m_ComponentStack == null)
        {
            m_ComponentStack = new System.Collections.Generic.Stack<T>();
        }

        // A null release still creates the stack but pushes nothing.
        if (t != null)
        {
            t.gameObject.SetActive(false);
            m_ComponentStack.Push(t);
        }
    }

    private T GetInstance()
    {
        T t = null;
        // Without a prefab no instance is created and null is returned.
        if (m_GoPrefab != null && m_TransPrefab != null)
        {
            GameObject obj = GameObject.Instantiate(m_GoPrefab) as GameObject;
            if (obj != null)
            {
                t = obj.GetComponent<T>();
                if (t != null)
                {
                    obj.SetActive(true);
                    obj.transform.parent = m_ItemParent;
                    // The clone copies the prefab's local scale, position and rotation instead of
                    // resetting them as the caches do.
                    obj.transform.localScale = m_TransPrefab.localScale;
                    obj.transform.localPosition = m_TransPrefab.localPosition;
                    obj.transform.localRotation = m_TransPrefab.localRotation;
                    GlobalFunc.SetFont(obj);
                }
                else
                {
                    Debug.LogError("ComponentPool.GetInstance GetComponent fail T:" + typeof(T));
                    GameObject.Destroy(obj);
                }
            }
        }

        return t;
    }
}
