/*
 * Fills the pre-battle waiting panel with the two opposing dance groups.
 * CatWalkSwitching_InWatting hands the left and right group data from CatWalkBattleData to one
 * CatWalkDanceGroupInfoUI each. Each of those writes the group's name and round score, then loads
 * its logo asynchronously, showing a loading image until the callback arrives. InitWaittingUI and
 * ReleaseWaittingUI are meant to be paired, so the logo textures requested by the first are
 * released by the second.
 */
using UnityEngine;


using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatWalk;
using CatWalk = PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Data;


/// <summary>
/// A plain serialisable holder edited inline on the owning MonoBehaviour, so it has no Unity
/// lifecycle of its own.
/// </summary>
[System.SerializableAttribute]
public class CatWalkDanceGroupInfoUI
{
    #region UIParams
    [SerializeField]
    private UILabel m_txtDanceGroupName = null;
    [SerializeField]
    private UINumLabel m_txtDanceGroupScore = null;

    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UITexture m_LogoIcon = null;
    #endregion UIParams

    /// <summary>
    /// Name of the texture requested in InitGroupInfoUI. A non-empty value marks a request that
    /// ReleaseGroupInfoUI still has to release.
    /// </summary>
    private string m_strIcon = null;

    #region UIMethod
    public void InitGroupInfoUI(CatWalk.CatWalkBattleGroupInfo groupInfo)
    {
        // Any missing reference logs an error and aborts before anything is changed or loaded.
        if (m_txtDanceGroupName == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_txtDanceGroupName can not be null;");
            return;
        }
        if (m_txtDanceGroupScore == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_txtDanceGroupScore can not be null;");
            return;
        }
        if (m_LoadingTexture == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_LoadingTexture can not be null;");
            return;
        }
        if (m_LogoIcon == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_LogoIcon can not be null;");
            return;
        }

        if(groupInfo != null)
        {
            m_txtDanceGroupName.text = groupInfo.m_strName;
            m_txtDanceGroupScore.SetNumValue(groupInfo.m_nCurRoundScore);
            EnableLoadingTexture(true);
            //load Logo
            m_strIcon = "t_tuan_" + groupInfo.m_nBadge;
            IconLoader.LoadTextureAsync(m_strIcon, LoadIconFinish);
        }
        else
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,groupInfo can not be null;");
        }
    }

    public void ReleaseGroupInfoUI()
    {
        // Release is passed the same callback used for the load. Clearing the name makes a second
        // release call do nothing.
        if(!string.IsNullOrEmpty(m_strIcon))
        {
            IconLoader.ReleaseTexture(m_strIcon, LoadIconFinish);
            m_strIcon = null;
        }
    }
    /// <summary>
    /// The loading image is hidden whether or not a texture was found.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture tex = IconLoader.GetTexture(m_strIcon);
        if (tex != null)
        {
            m_LogoIcon.mainTexture = tex;
        }
        else
        {
            Debug.Log("MyDanceGroupUI_Infomation LoadIconFinish,no texture :" + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        if(m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }
    #endregion UIMethod
}
public class CatWalkSwitching_InWatting : MonoBehaviour 
{
    #region UIParams
    [SerializeField]
    private CatWalkDanceGroupInfoUI m_leftGroupInfo = null;
    [SerializeField]
    private CatWalkDanceGroupInfoUI m_rightGroupInfo = null;
    #endregion UIParams

    /// <summary>
    /// Called by the switching control when the waiting screen is shown. A group missing from
    /// CatWalkBattleData only logs an error on its side.
    /// </summary>
    public void InitWaittingUI()
    {
        m_leftGroupInfo.InitGroupInfoUI(CatWalkBattleData.LeftDanceGroupInfo);
        m_rightGroupInfo.InitGroupInfoUI(CatWalkBattleData.RightDanceGroupInfo);
    }

    public void ReleaseWaittingUI()
    {
        m_leftGroupInfo.ReleaseGroupInfoUI();
        m_rightGroupInfo.ReleaseGroupInfoUI();
    }
}
