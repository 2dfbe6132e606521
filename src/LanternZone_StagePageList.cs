/*
 * Drives the horizontal, paged map of stages in the current lantern zone. InitStagePageList builds
 * one page item per group of m_MaxPerPage stages, jumps the panel to the page holding the current
 * stage, and places the current-stage marker. After a stage result, ShowStageEffect starts a
 * chain: star animation, then FinishShowStar, an optional page slide, the marker springing to the
 * next stage, then ActivateStage. Clicks on a stage run the same marker movement and end in
 * RequestStageInfo, which plays a particle effect. Update then calls the UI control once the
 * effect has stopped. m_CurPage must match the page in view, because every lookup indexes the
 * cache by it.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;

public class LanternZone_StagePageList : MonoBehaviour 
{
    [SerializeField]
    private LanternZoneUI_Control m_Control;
    [SerializeField] 
    private UIDraggablePanel m_Panel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private Transform m_CurStagePoint;
    [SerializeField]
    private Transform m_TransformBestStage;
    [SerializeField]
    private ParticleSystem m_ParticleClickEffect;
    [SerializeField]
    private UIImageButton m_BtnLeft;
    [SerializeField]
    private UIImageButton m_BtnRight;
    [SerializeField]
    private BoxCollider m_Block;

    [SerializeField]
    private int m_MaxPerPage = 6;
    /// <summary>
    /// m_CurPage is the index of the page in view. m_MaxPage is the number of pages built by the
    /// last InitStagePageList.
    /// </summary>
    private int m_CurPage;
    private int m_MaxPage;
    private SpringPanel m_SpringPanel;
    private DragpanelItemCache<LanternZone_StagePageItem> m_ItemCache;

    /// <summary>
    /// m_NextStage and m_AutoStart carry the values from ShowStageEffect through the asynchronous
    /// star, page and marker animations until ActivateStage uses and clears them.
    /// </summary>
    private byte m_NextStage;
    private bool m_AutoStart;

    /// <summary>
    /// m_HasEffect tells FinishMove that the page slide was part of the stage-effect chain and must
    /// continue to the next stage.
    /// </summary>
    private bool m_HasEffect;
    private bool m_IsPlayingClickEffect;

    public void InitStagePageList(byte curStage, LanternZoneWndParam param)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternZone_StagePageItem>(m_Prefab, m_Grid);
        }
        m_ItemCache.ResetCache();

        // Stages are grouped into pages of m_MaxPerPage, 6 by default, in the order LanternData
        // returns them.
        List<LanternZoneStagePageInfo> stagePageList = LanternData.GetLanternStagePageList(m_MaxPerPage);
        for (int i = 0; i < stagePageList.Count; ++i )
        {
            LanternZone_StagePageItem item = m_ItemCache.OccupyItem();
            if(item != null)
            {
                item.SetPageInfo(stagePageList[i], this, param);
            }
        }

        m_CurPage = 0;
        m_MaxPage = stagePageList.Count;
        
        int curPage = LanternData.GetCurZoneStagePageByIndex(curStage);
        // Pages sit one cell apart, so page 2 with a cell width of 1000 is reached by shifting the
        // panel to x = -2000.
        Vector3 targetPosition = new Vector3(-(m_Grid.CellWidth * curPage), 0.0f, 0.0f);
        // The panel is reset before the relative move, so the offset is measured from the first
        // page and not added to a previous scroll.
        m_Panel.ResetPosition();
        m_Panel.MoveRelative(targetPosition, true);

        m_CurPage = curPage;
        // FinishMove is called directly because this jump is instant and no spring will call it.
        FinishMove();

        SetCurStagePoint(curStage, curPage);
    }

    public void ReleaseBackgrounds()
    {
        List<LanternZone_StagePageItem> itemList = m_ItemCache.ItemList;
        int length = itemList.Count;
        for (int i = 0; i < length;++i )
        {            
            itemList[i].ReleaseBackground();
        }        
    }

    /// <summary>
    /// Only the current page is searched, so if curStage is not on it no stars are shown and the
    /// chain to the next stage does not start.
    /// </summary>
    public void ShowStageEffect(byte stars, byte curStage, byte nextStage, bool autoStart)
    {
        m_NextStage = nextStage;
        m_AutoStart = autoStart;
        LanternZone_StageItem stage = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(curStage);
        if(stage != null)
        {
            stage.ShowStar(stars);
        }
    }

    public void FinishShowStar()
    {
        // If the next stage is on the page in view, the marker moves at once. Otherwise the panel
        // slides first, and FinishMove resumes the chain because m_HasEffect is set.
        int nextPage = LanternData.GetCurZoneStagePageByIndex(m_NextStage);
        if(nextPage == m_CurPage)
        {
            MoveToNextStage();
        }
        else
        {
            m_HasEffect = true;
            MoveByPage(nextPage);
        }
    }

    public void MoveToNextStage()
    {
        ClickStageItem(m_NextStage, "ActivateStage");                
    }

    /// <summary>
    /// function must name a public method of this component ("ActivateStage" or
    /// "RequestStageInfo"), because it is called by message, either when the spring finishes or at
    /// once when the stage is already chosen. The marker is re-parented to the page in view before
    /// it springs, so the target position is in that page's local space.
    /// </summary>
    public void ClickStageItem(byte index, string function)
    {
        if (LanternData.m_ChoosedStage != index)
        {
            LanternData.m_ChoosedStage = index;
            m_CurStagePoint.parent = m_ItemCache.ItemList[m_CurPage].transform;
            m_CurStagePoint.localScale = Vector3.one;
            Vector3 curStagePosition = m_ItemCache.ItemList[m_CurPage].GetCurStagePosByIndex(index);
            SpringPosition sp = SpringPosition.Begin(m_CurStagePoint.gameObject, curStagePosition, 10.0f);
            sp.ignoreTimeScale = true;
            sp.eventReceiver = gameObject;
            sp.callWhenFinished = function;            
        }
        else
        {
            gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ActivateStage()
    {
        LanternZone_StageItem item = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(m_NextStage);
        if (item != null)
        {
            item.ActivateStage(m_AutoStart);
        }
        // Cleared after use so a later page move does not activate a stale stage.
        m_NextStage = 0;
        m_AutoStart = false;
    }

    public void RequestStageInfo()
    {
        AfterClickStageItem();
    }

    private void AfterClickStageItem()
    {
        m_ParticleClickEffect.Play();
        m_IsPlayingClickEffect = true;
    }

    /// <summary>
    /// Polls every frame until the click particle finishes, then stops it and asks the UI control
    /// for the stage info once.
    /// </summary>
    private void Update()
    {
        if (m_IsPlayingClickEffect && !m_ParticleClickEffect.isPlaying)
        {
            m_ParticleClickEffect.Stop();
            m_IsPlayingClickEffect = false;
            m_Control.RequestStageInfo();
        }
    }

    private void SetCurStagePoint(byte curStage, int curPage)
    {
        // An index not valid in the current zone falls back to the zone's first stage, which
        // assumes the stage list is not empty.
        if (!LanternData.CheckLanternStageByIndex(curStage))
            curStage = LanternData.m_CurZoneInfo.m_StageList[0].m_StageIndex;

        //SetStagePoint
        m_CurStagePoint.parent = m_ItemCache.ItemList[curPage].transform;
        m_CurStagePoint.localScale = Vector3.one;
        m_CurStagePoint.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(curStage);
        //store chosen stage
        LanternData.m_ChoosedStage = curStage;
    }

    /// <summary>
    /// The best-stage highlight shows only when the best stage is on the given page and the main
    /// plot is chosen. Otherwise it is parked at the panel origin and hidden.
    /// </summary>
    private void SetBestStageEffect(int curPage)
    {
        byte bestStage = LanternData.m_MyBestStage;

        LanternZone_StageItem bestStageItem = m_ItemCache.ItemList[curPage].GetCurStageItemByIndex(bestStage);

        if (bestStageItem != null && LanternData.m_IsChooseMainPlot)
        {
            m_TransformBestStage.gameObject.SetActive(true);

            m_TransformBestStage.parent = m_ItemCache.ItemList[curPage].transform;

            m_TransformBestStage.localScale = Vector3.one;

            m_TransformBestStage.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(bestStage);
        }
        else
        {
            m_TransformBestStage.parent = m_Panel.transform;
            m_TransformBestStage.localScale = Vector3.one;
            m_TransformBestStage.localPosition = Vector3.zero;
            m_TransformBestStage.gameObject.SetActive(false);
        }
    }

    private void MoveByPage(int page)
    {
        // The requested page is clamped to the built pages, e.g. with 3 pages a request for page 5
        // becomes 2 and -1 becomes 0.
        if (page < 0)
            page = 0;
        if (page >= m_MaxPage)
            page = m_MaxPage - 1;
        if (page != m_CurPage)
        {
            // The blocking collider stops input while the panel springs and is turned off in
            // FinishMove. m_CurPage is updated at the start of the move, not when it ends.
            m_Block.gameObject.SetActive(true);
            Vector3 targetPosition = new Vector3(-(m_Grid.CellWidth * page), 0.0f, 0.0f);
            m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, targetPosition, 10.0f);
            m_SpringPanel.onFinished = FinishMove;
            m_CurPage = page;
        }
        else
        {
            FinishMove();
        }
    }    

    private void FinishMove()
    {
        m_Block.gameObject.SetActive(false);
        // With 3 pages on page 2 the left arrow shows and the right arrow hides; on page 0 only
        // the right arrow shows.
        m_BtnLeft.gameObject.SetActive((0 < m_CurPage));
        m_BtnRight.gameObject.SetActive((m_MaxPage - 1 > m_CurPage));

        if(m_HasEffect)
        {
            m_HasEffect = false;
            MoveToNextStage();
        }

        SetBestStageEffect(m_CurPage);
    }

    #region Button
    private void OnClickLeftBtn()
    {
        MoveByPage(m_CurPage - 1);
    }

    private void OnClickRightBtn()
    {
        MoveByPage(m_CurPage + 1);
    }
    #endregion

}
