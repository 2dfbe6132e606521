using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The page dots under a paged list: one dot a page, laid out by a grid, the current page's dot
/// with its own sprite. The dots are made from a template and kept for the next update.
/// </summary>
public class StarShowPage : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid = null;
    [SerializeField]
    private UISprite m_SprTemplate = null;
    [SerializeField]
    private string m_CurSpriteName = string.Empty;
    [SerializeField]
    private string m_OtherSpriteName = string.Empty;

    private List<UISprite> m_Cache = new List<UISprite>();

    /// <summary>
    /// curPage is zero-based; pageCount is the number of pages.
    /// </summary>
    public void OnUpdatePage(int curPage, int pageCount)
    {
        if (m_Grid == null || m_SprTemplate == null)
        {
            return;
        }
        while (m_Cache.Count < pageCount)
        {
            GameObject go = (GameObject)Instantiate(m_SprTemplate.gameObject);
            go.transform.parent = m_Grid.transform;
            go.transform.localScale = Vector3.one;
            m_Cache.Add(go.GetComponent<UISprite>());
        }
        for (int i = 0; i < m_Cache.Count; i++)
        {
            m_Cache[i].gameObject.SetActive(i < pageCount);
            m_Cache[i].spriteName = i == curPage ? m_CurSpriteName : m_OtherSpriteName;
        }
        m_Grid.Reposition();
    }

    public void ResetCache()
    {
        for (int i = 0; i < m_Cache.Count; i++)
        {
            Destroy(m_Cache[i].gameObject);
        }
        m_Cache.Clear();
    }
}
