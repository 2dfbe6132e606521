using PrideLor.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The lantern ranking board, showing the main player's rank and the names of the best zone and
/// stage reached, as the ranking reply left them in LanternData.
/// </summary>
public class LanternBoard : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelMyRank;

    [SerializeField]
    private UILabel m_LabelBestZone;

    [SerializeField]
    private UILabel m_LabelBestStage;

    public void InitLanternBoard()
    {
        UIUtils.LabelShow(m_LabelMyRank, LanternData.m_MyRank);
        m_LabelBestZone.text = LanternData.m_MyBestZoneName;
        m_LabelBestStage.text = LanternData.m_MyBestStageName;
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
