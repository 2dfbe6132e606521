/*
 * Wraps the overlapped grid of wish pages. The first ReinitList builds the grid at the given page
 * and later calls rebuild it, while Loading shows a spinner and a blocking collider that stops
 * input during a request.
 */
using UnityEngine;
using PrideLor.Client.Logic.Tips;

public class PersonalBoard_WishList : MonoBehaviour
{
    // 预制体精灵动画的加载动画图片Sprite超出了裁剪区域，故使用Scrollview裁剪，而不是使用Window的Panel
    [SerializeField]
    private UIOverlappedGrid m_GridWish;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    private bool m_bHasInit = false;

    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    private bool m_bIsLoading = false;

    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// The page argument is used only on the first call; after that ReInitGrid is called without
    /// it.
    /// </summary>
    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridWish.InitGrid(page);
        }
        else
        {
            m_GridWish.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GridWish.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GridWish.RefreshCell();
    }
}
