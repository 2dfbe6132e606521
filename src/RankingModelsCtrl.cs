/*
 * Loads one player model for each ranking entry and pages them three at a time onto slot
 * controllers. Setting RankList computes the page count; CreateModels must run after that, loading
 * models one by one and raising OnCreateModelsFinished when done; RefreshPage reads m_models and
 * so needs those models. A page with fewer than three entries uses the two-slot layout. Two
 * messenger events remove or restore the player UI layer in the role camera's culling mask.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Rank;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingModelsCtrl : MonoBehaviour
{

    [SerializeField]
    Transform m_originalPos; //一个长宽为零的空物体，主要用于显示原始位置

    [SerializeField]
    RankingModelPosCtrl[] m_posArr3; //展示3个人时的位置，包括指针

    [SerializeField]
    RankingModelPosCtrl[] m_posArr2;//展示2个人时的位置，包括指针

    [SerializeField]
    Camera m_roleCamera; //角色模型切换时所用的camera

    /// <summary>
    /// Holds one model per RankList entry in the same order; RefreshPage indexes it with RankList
    /// indices.
    /// </summary>
    List<RankModel> m_models; //排行榜玩家模型

    List<RankModelTypeInfo> m_modelsInfo; //排行榜全部数据

    int m_curPage; //当前显示是第几页

    int m_totalPage; //总页数

    public Action OnCreateModelsFinished
    {
        get;
        set;
    }

    public Action<RankModelTypeInfo> OnClickRankPlayer { get; set; }


    /// <summary>
    /// Listeners are added here and removed in OnDisable, so the mask handlers run only while this
    /// component is enabled.
    /// </summary>
    void OnEnable()
    {
        Messenger<bool>.AddListener("ShowInfoCardInRanking", OnShowInfoCard);
        Messenger<bool>.AddListener("SHOW_BLESSINGCARD", OnShowBlessingCard);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("ShowInfoCardInRanking", OnShowInfoCard);
        Messenger<bool>.RemoveListener("SHOW_BLESSINGCARD", OnShowBlessingCard);
    }

    public List<RankModelTypeInfo> RankList
    {
        get { return m_modelsInfo; }
        // Pages round up: 7 entries give (7+2)/3 = 3 and 6 give 2, while an empty or null list
        // gives 0. CurPage is not reset here.
        set
        {
            m_modelsInfo = value;
            //计算总页数
            this.TotalPages = (m_modelsInfo != null) ? (m_modelsInfo.Count + 2) / 3 : 0;
        }
    }

    public int CurPage
    {
        get { return m_curPage; }
        set { m_curPage = value; }
    }

    public int TotalPages
    {
        get { return m_totalPage; }
        private set { m_totalPage = value; }
    }

    public void AddPage()
    {
        // Going past the last page wraps around: with 3 pages, page 2 goes to 0.
        if (++CurPage >= TotalPages)
        {
            CurPage = 0;
        }
        RefreshPage();
    }

    public void SubPage()
    {
        // Going before the first page wraps to the last: from page 0 with 3 pages, it goes to 2.
        if (--CurPage < 0)
        {
            CurPage = TotalPages - 1;
        }
        RefreshPage();
    }

    public void InitUI()
    {
        ClearPos(m_posArr2);
        ClearPos(m_posArr3);
    }

    /// <summary>
    /// Fills the current page's slots and parks every other model at m_originalPos. With 7 models
    /// on page 2, s=6 and e=7, so curCount is 1: the two-slot layout is used and only its first
    /// slot is filled.
    /// </summary>
    public void RefreshPage()
    {
        List<RankModelTypeInfo> info = RankList;
        int s = (CurPage) * 3;
        int e = Math.Min(s + 3, m_models.Count);
        RankingModelPosCtrl[] posArr = null;

        int curCount = e - s;

        if (curCount < 3)
        {
            posArr = m_posArr2;
        }
        else
        {
            posArr = m_posArr3;
        }

        // Both layouts are cleared, so slots of the layout this page does not use stay hidden.
        ClearPos(m_posArr2);
        ClearPos(m_posArr3);

        if (info != null)
        {
            for (int i = 0; i < info.Count; i++)
            {
                if (i >= s && i < e)
                {
                    // The model receives the slot's anchor, indexed by its position within the
                    // page.
                    m_models[i].Trans = posArr[i - s].Trans;
                    var posDataIndex = i - s;
                    posArr[posDataIndex].Info = info[i];
                    posArr[posDataIndex].Show = true;
                    // Routed through OnClickRankRole, so the handler is read from
                    // OnClickRankPlayer at click time.
                    posArr[posDataIndex].OnClickRankPlayer = OnClickRankRole;
                    posArr[posDataIndex].RefreshUI();
                }
                else
                {
                    m_models[i].Trans = m_originalPos;
                }
            }
        }
    }

    /// <summary>
    /// Resets each slot to hidden, empty and without a handler, then calls RefreshUI so its widgets
    /// hide.
    /// </summary>
    void ClearPos(RankingModelPosCtrl[] posArr)
    {
        for (int i = 0; i < posArr.Length; i++)
        {
            posArr[i].Show = false;
            posArr[i].Info = null;
            posArr[i].OnClickRankPlayer = null;
            posArr[i].RefreshUI();
        }
    }

    void OnClickRankRole(RankModelTypeInfo info)
    {
        if (OnClickRankPlayer != null)
        {
            OnClickRankPlayer(info);
        }
    }

    /// <summary>
    /// Replaces m_models with a new list and loads the RankList entries in order. It waits for each
    /// model's LoadModel coroutine and then one more frame before the next entry. RankList must
    /// already be set.
    /// </summary>
    public IEnumerator CreateModels()
    {
        m_models = new List<RankModel>();
        List<RankModelTypeInfo> info = RankList;
        for (int i = 0; i < info.Count; i++)
        {
            var modelInfo = info[i];
            RankModel model = new RankModel();
            model.Trans = m_originalPos;
            model.ModelInfo = modelInfo;
            model.MonoB = this;
            model.RoleCamera = m_roleCamera;
            // Progress target before each load is i*10 (0, 10, 20 …), and it is set to 100 once
            // every model is loaded.
            SwitchingControl.SetSwitchingTargetPercent(i * 10);
            yield return StartCoroutine(model.LoadModel());
            m_models.Add(model);
            yield return null; //防止卡
        }
        SwitchingControl.SetSwitchingTargetPercent(100);
        if (OnCreateModelsFinished != null)
        {
            OnCreateModelsFinished();
        }
    }

    /// <summary>
    /// Clears each non-null model's data; the list itself is kept.
    /// </summary>
    public void ReleaseModels()
    {
        if (m_models != null)
        {
            for (int i = 0; i < m_models.Count; i++)
            {
                var model = m_models[i];
                if (model != null)
                {
                    model.ClearModelDatas();
                }
            }
        }
    }


    //信息分享等处通知隐藏模型以显示遮罩
    void OnShowInfoCard(bool b)
    {
        AddMask(b, GameLayer.Player_UI);
    }

    void OnShowBlessingCard(bool b)
    {
        AddMask(b, GameLayer.Player_UI);
    }

    /// <summary>
    /// True clears the layer's bit from the camera's culling mask and false sets it again; for a
    /// layer value n the bit is 1&lt;&lt;n. Nothing happens without a camera.
    /// </summary>
    void AddMask(bool b, GameLayer layer)
    {
        if (null != m_roleCamera)
        {
            int mask = m_roleCamera.cullingMask;
            if (b)
            {
                mask &= ~(1 << (int)layer);
            }
            else
            {
                mask |= (1 << (int)layer);
            }
            m_roleCamera.cullingMask = mask;
        }

    }
}
