/*
 * Displays one ranking row: a rank badge, a boy or girl marker and head photo for each person,
 * text labels from DisplayedDatas, and a selection highlight. InitDatas binds a CRankingDataInfo
 * and starts one head-photo load per person through a lazily created CoroutineHelper.
 * ClearItemDatas and OnDisable release the photos. A click hands the row to
 * UIRankingDetailControl.ShowPlayers.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingDetailItem : MonoBehaviour
{
    [SerializeField]
    private Transform m_DataLabels;
    [SerializeField]
    private UISprite m_RankSprite;
    [SerializeField]
    private UILabel m_RankLabel;
    [SerializeField]
    private UISprite m_SelectedSprite;
    [SerializeField]
    private GameObject[] m_Boys;
    [SerializeField]
    private GameObject[] m_Girls;
    [SerializeField]
    private Glob_UIPhoto[] m_HeadPhotos;

    /// <summary>
    /// Ranks at or below this value use a sprite named m_NOCutOffPrefix plus the rank; higher ranks
    /// use the text label.
    /// </summary>
    [SerializeField]
    private int m_NOCutOffPoint;
    [SerializeField]
    private string m_NOCutOffPrefix;

    private ushort m_nMyRank;
    private UIRankingDetailControl m_DetailControl;
    private CRankingDataInfo m_CurDataInfo;

    private CoroutineHelper<KeyValuePair<int, CRankingPlayerInfo>> m_PhotoCoroutine;
    /// <summary>
    /// Created on first use and bound to this component, with LoadPhoto as the coroutine body.
    /// </summary>
    private CoroutineHelper<KeyValuePair<int, CRankingPlayerInfo>> PhotoCoroutine
    {
        get
        {
            if (m_PhotoCoroutine == null)
            {
                m_PhotoCoroutine = new CoroutineHelper<KeyValuePair<int, CRankingPlayerInfo>>(this, LoadPhoto);
            }
            return m_PhotoCoroutine;
        }
    }

    private bool m_IsSelected;

    public CRankingDataInfo CurDataInfo
    {
        get { return m_CurDataInfo; }
    }

    public bool IsSelected
    {
        get { return m_IsSelected; }
        // The highlight sprite follows the flag when it exists.
        set
        {
            m_IsSelected = value;

            if (m_SelectedSprite != null)
            {
                m_SelectedSprite.gameObject.SetActive(m_IsSelected);
            }
        }
    }

    public void InitDatas(CRankingDataInfo data, UIRankingDetailControl control)
    {
        // A photo load still running from the previously bound data is stopped before the row is
        // rebound.
        PhotoCoroutine.StopCoroutine();
        m_DetailControl = control;
        m_CurDataInfo = data;
        if (data != null)
        {
            if (m_DataLabels != null)
            {
                m_nMyRank = data.Rank;
                // control must be non-null here; it decides whether this rank is the selected one.
                IsSelected = control.IsSelectRank(m_nMyRank);
                ShowRank();
                // m_Boys, m_Girls and m_HeadPhotos are indexed by person, so each needs at least
                // PersonInfos.Count entries.
                for (int i = 0; i < data.PersonInfos.Count; i++)
                {
				    CRankingPlayerInfo playerInfo = data.PersonInfos[i];
                    // Uses the stored sex, not the SmallRoleId rule that RankModel applies.
                    bool isBoy = playerInfo.Sex == (byte)Sex_Type.Male;
                    m_Boys[i].SetActive(isBoy);
                    m_Girls[i].SetActive(!isBoy);

                    PhotoCoroutine.StartCoroutine(new KeyValuePair<int, CRankingPlayerInfo>(i, playerInfo),false);
                }
                List<string> datas = data.DisplayedDatas;
                if (datas != null)
                {
                    // Labels are filled up to the smaller of the label count and the data count.
                    // Example: 4 labels and 3 strings leave the fourth label with its old text.
                    int minCount = m_DataLabels.childCount < datas.Count ? m_DataLabels.childCount : datas.Count;
                    Transform tempChild = null;
                    UILabel tempLabel = null;
                    for (int i = 0; i < minCount; ++i)
                    {
                        tempChild = m_DataLabels.GetChild(i);
                        tempLabel = tempChild.GetComponent<UILabel>();
                        if (tempLabel != null)
                        {
                            tempLabel.text = datas[i];
                        }
                    }
                }
                else
                {
                    Debug.LogError("There is no datas for RankingDetailItem.");
                }
            }
            else
            {
                Debug.LogWarning("m_DataLabels is null, you may lost the reference in RankingDetailItem.");
            }
        }
        else
        {
            Debug.LogError("Function InitDatas's parameter is null.");
        }
    }

    public void ClearItemDatas()
    {
        m_nMyRank = 0;
        m_CurDataInfo = null;
        m_DetailControl = null;
        ReleasePhoto();
    }

    public void OnClickRankingDetail()
    {
        if (m_DetailControl != null)
        {
            m_DetailControl.ShowPlayers(this);
        }
        else
        {
            Debug.LogError("There is no active UIRankingDetailControl object.");
        }
    }


    private void ShowRank()
    {
        // Example with a cutoff of 3: rank 2 shows the sprite named prefix plus 2, and rank 5
        // shows the label NO.5.
        if (m_nMyRank > m_NOCutOffPoint)
        {
            m_RankLabel.text = "NO." + m_nMyRank.ToString();
            m_RankSprite.gameObject.SetActive(false);
            m_RankLabel.gameObject.SetActive(true);
        }
        else
        {
            m_RankSprite.spriteName = m_NOCutOffPrefix + m_nMyRank;
            // Resizes the sprite to match its new image.
            m_RankSprite.MakePixelPerfect();
            m_RankLabel.gameObject.SetActive(false);
            m_RankSprite.gameObject.SetActive(true);
        }
    }

    private IEnumerator LoadPhoto(KeyValuePair<int, CRankingPlayerInfo> pair)
    {
        CRankingPlayerInfo info = pair.Value;
        // pair.Key picks the photo slot; the photo component's own enumerator is returned for
        // CoroutineHelper to run.
        return m_HeadPhotos[pair.Key].LoadPhoto(info.RoleId, (Sex_Type)info.Sex, PhotoType.HeadImage);
    }

    public void ReleasePhoto()
    {
        // Loads are stopped before the photos are released, so a running load does not continue
        // after the release.
        PhotoCoroutine.StopCoroutine();
        for (int i = 0; i < m_HeadPhotos.Length; ++i)
        {
            m_HeadPhotos[i].ReleasePhoto();
        }
    }

    // Use this for initialization
    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnDisable()
    {
        // Disabling the row releases its photos as well, which includes HideAll deactivating it.
        ReleasePhoto();
    }
}
