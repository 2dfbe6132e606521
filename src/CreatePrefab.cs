using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A part of a window made from its prefab when it is first needed: the copy goes under the
/// parent at the offset, once, and stays until it is released.
/// </summary>
[Serializable]
public class CreatePrefab
{
    [SerializeField]
    protected GameObject m_Prefab;
    [SerializeField]
    protected Transform m_Parent;
    [SerializeField]
    protected Vector3 m_Offset = Vector3.zero;

    protected GameObject m_Go;

    public virtual void CreateItemPrefab()
    {
        if (m_Go != null)
        {
            return;
        }
        if (m_Prefab == null)
        {
            Debug.LogError("CreatePrefab: no prefab to make");
            return;
        }
        m_Go = Object.Instantiate(m_Prefab) as GameObject;
        if (m_Parent != null)
        {
            m_Go.transform.parent = m_Parent;
        }
        m_Go.transform.localPosition = m_Offset;
        m_Go.transform.localScale = Vector3.one;
    }

    public T CreateItemPrefab<T>() where T : Component
    {
        CreateItemPrefab();
        return m_Go != null ? m_Go.GetComponent<T>() : null;
    }

    public void ReleaseItem()
    {
        if (m_Go != null)
        {
            Object.Destroy(m_Go);
            m_Go = null;
        }
    }

    public void UpdatePrefabOffset(Vector3 offset)
    {
        m_Offset = offset;
        if (m_Go != null)
        {
            m_Go.transform.localPosition = offset;
        }
    }
}
