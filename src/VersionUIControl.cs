/*
 * Fills a panel with texts looked up by key from SystemTips and fades it with an alpha tween. The
 * game name may span several lines: its first line uses the scene label, and each further line
 * gets a copy of it, stacked upward so that the last line sits at the label's original place.
 * PlayTween shows the panel and sets IsPlaying until OnTweenEnd hides it again.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class VersionUIControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_content;
    [SerializeField]
    private TweenAlpha m_tweenAlpha;
    [SerializeField]
    private UILabel m_WordTitle;
    [SerializeField]
    private UILabel m_WordData1;
    [SerializeField]
    private UILabel m_WordData2;
    [SerializeField]
    private UILabel m_WordData3;
    [SerializeField]
    private UILabel m_WordData4;
    [SerializeField]
    private UILabel m_GameName;
    [SerializeField]
    private UILabel m_GameMaker;
    [SerializeField]
    private UILabel m_PublishBy;
    [SerializeField]
    private UILabel m_VersionID;
    [SerializeField]
    private UILabel m_PublishID;
    /// <summary>
    /// Vertical distance between stacked game-name lines.
    /// </summary>
    [SerializeField]
    private float m_LineSpace;

    private bool m_isPlaying;

    /// <summary>
    /// Recorded in Start; it stays zero if InitVersionUIControl runs first.
    /// </summary>
    private Vector3 m_GameNameOriginPos = Vector3.zero;    

    public bool IsPlaying
    {
        get 
        {
            return m_isPlaying;
        }
    }

    void Start()
    {
        if (null != this.m_GameName)
        {
            this.m_GameNameOriginPos = this.m_GameName.transform.localPosition;
        }
        GlobalFunc.SetFont(this.gameObject);
    }

    public void InitVersionUIControl()
    {
        this.m_WordTitle.text = SystemTips.GetTipsContent("WordTitle");
        this.m_WordData1.text = SystemTips.GetTipsContent("WordData1");
        this.m_WordData2.text = SystemTips.GetTipsContent("WordData2");
        this.m_WordData3.text = SystemTips.GetTipsContent("WordData3");
        this.m_WordData4.text = SystemTips.GetTipsContent("WordData4");
        this.m_GameMaker.text = SystemTips.GetTipsContent("GameMaker");
        this.m_PublishBy.text = SystemTips.GetTipsContent("PublishBy");
        this.m_VersionID.text = SystemTips.GetTipsContent("VersionID");
        this.m_PublishID.text = SystemTips.GetTipsContent("PublishID");

        if (null != this.m_GameName)
        {
            string content = SystemTips.GetTipsContent("GameName");
            string[] contents = content.Split('\n');
            // The source label is hidden while it is cloned, so the copies start hidden and are
            // each shown after being placed; the source is shown again at the end.
            UIUtils.SetActive(this.m_GameName, false);
            this.m_GameName.text = contents[0];
            this.m_GameName.cachedTransform.localPosition = this.m_GameNameOriginPos + (contents.Length - 1) * this.m_LineSpace * Vector3.up;
            for (int i = 1; i < contents.Length; ++i )
            {
                // Each call makes new copies under the same parent; rotation is reset and scale is
                // copied from the source label.
                UILabel tempLabel = Instantiate(this.m_GameName) as UILabel;
                tempLabel.cachedTransform.parent = this.m_GameName.cachedTransform.parent;
                tempLabel.cachedTransform.localScale = this.m_GameName.transform.localScale;
                tempLabel.cachedTransform.localRotation = Quaternion.identity;
                tempLabel.cachedTransform.localPosition = this.m_GameNameOriginPos + (contents.Length - i - 1) * this.m_LineSpace * Vector3.up;
                UIUtils.LabelShow(tempLabel, contents[i]);
                UIUtils.SetActive(tempLabel, true);
            }
            UIUtils.SetActive(this.m_GameName, true);
        }
    }

    public void PlayTween()
    {
        // Calling Reset before Play restarts the fade from its beginning every time.
        this.m_isPlaying = true;
        this.m_content.SetActive(true);
        this.m_tweenAlpha.Reset();
        this.m_tweenAlpha.Play(true);
    }

    void OnTweenEnd()
    {
        this.m_isPlaying = false;
        this.m_content.SetActive(false);
    }
}
