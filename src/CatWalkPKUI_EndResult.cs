/*
 * Fills the end-of-battle panel for both sides. Each node marks the winner by comparing its group
 * ID with WinRoundDanceGroupID, shows the name and current-round score, and loads the group badge
 * asynchronously. The texture name is kept per node so ReleaseCurRoundResult can release it with
 * the same callback when the player leaves.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;

[System.Serializable]
public class CatWalkPKRoundResultNode
{
    [SerializeField]
    private GameObject m_objWin = null;
    [SerializeField]
    private UITexture m_picDanceGroupIcon = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UILabel m_txtDanceGroupName = null;
    [SerializeField]
    private UINumLabel m_txtNumLabel = null;

    /// <summary>
    /// The win marker shows only on an ID match. The icon name is built from the logo ID; for
    /// example, 12 gives "t_tuan_12".
    /// </summary>
    public void InitRoundResultNode(uint nDanceGroupID, string strDanceGroupName, int nScore, ushort nGroupLogoID)
    {
        if (CatWalkBattleData.WinRoundDanceGroupID == nDanceGroupID)
        {
            m_objWin.SetActive(true);
        }
        else
        {
            m_objWin.SetActive(false);
        }
        m_strGroupIcon = "t_tuan_" + nGroupLogoID.ToString();
        // The load is started before the name and score are set; the badge appears when
        // LoadIconFinish runs.
        IconLoader.LoadTextureAsync(m_strGroupIcon, LoadIconFinish);
        m_txtDanceGroupName.text = strDanceGroupName;
        m_txtNumLabel.SetNumValue(nScore);
    }

    public void ReleaseNode()
    {
        // The name is cleared after release, so a second call does nothing.
        if (false == string.IsNullOrEmpty(m_strGroupIcon))
        {
            IconLoader.ReleaseTexture(m_strGroupIcon, LoadIconFinish);
            m_strGroupIcon = null;
        }
    }

    private void LoadIconFinish(string strIcon)
    {
        // The texture is looked up by the name the callback receives. A missing texture is logged,
        // and the loading object is still hidden.
        Texture gtTexture = IconLoader.GetTexture(strIcon);
        if (null != gtTexture)
        {
            m_picDanceGroupIcon.mainTexture = gtTexture;
        }
        else
        {
            Debug.LogError("CatWalkPKResultNode LoadIconFinish,there is no texture: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Name of the requested badge; null when nothing has been requested or after release.
    /// </summary>
    private string m_strGroupIcon = null;
}

public class CatWalkPKUI_EndResult : MonoBehaviour
{
    [SerializeField]
    private CatWalkPKRoundResultNode m_leftPart = null;
    [SerializeField]
    private CatWalkPKRoundResultNode m_rightPart = null;

    public void InitCurRoundResult()
    {
        // Each side is read from battle data independently; a missing side is logged and the other
        // is still filled.
        PrideLor.Client.Network.CatWalk.CatWalkBattleGroupInfo gtGroupInfo = CatWalkBattleData.LeftDanceGroupInfo;
        if (null != gtGroupInfo)
        {
            m_leftPart.InitRoundResultNode(gtGroupInfo.m_nID, gtGroupInfo.m_strName,
                gtGroupInfo.m_nCurRoundScore, gtGroupInfo.m_nBadge);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_CurRoundResult InitCurRoundResult, gtLeftInfo can not be null.");
        }

        gtGroupInfo = CatWalkBattleData.RightDanceGroupInfo;
        if (null != gtGroupInfo)
        {
            m_rightPart.InitRoundResultNode(gtGroupInfo.m_nID, gtGroupInfo.m_strName,
                gtGroupInfo.m_nCurRoundScore, gtGroupInfo.m_nBadge);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_CurRoundResult InitCurRoundResult, gtRightInfo can not be null.");
        }
    }

    public void ReleaseCurRoundResult()
    {
        m_leftPart.ReleaseNode();
        m_rightPart.ReleaseNode();
    }
}
