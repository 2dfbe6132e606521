using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The catwalk's backstage main window: the show's season, period and title, what signing the
/// dance group up costs, whether it is signed up and the time left in the current stage; from it
/// the group is signed up, the back room entered, or the show left for the world.
/// </summary>
public class CatWalkMainUI_Control : UIWnd
{
    private const int SignUpResCount = 3;

    [SerializeField]
    private UILabel m_LabelSeason;
    [SerializeField]
    private UILabel m_LabelPeriod;
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelTime;

    /// <summary>
    /// The sign-up's three costs, A, B and C.
    /// </summary>
    [SerializeField]
    private UILabel[] m_LabelSignUpRes;

    [SerializeField]
    private GameObject m_SignedUp;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_catwalkmain; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_LabelSeason.text = CatWalkData.Season.ToString();
        m_LabelPeriod.text = CatWalkData.Period.ToString();
        m_LabelTitle.text = CatWalkData.StrTitle;
        uint[] signUpRes = { CatWalkData.SignUpResA, CatWalkData.SignUpResB, CatWalkData.SignUpResC };
        for (int i = 0; i < SignUpResCount; ++i)
        {
            m_LabelSignUpRes[i].text = signUpRes[i].ToString();
        }
        Refresh();
        base.OnShowWnd(wndData);
    }

    void Update()
    {
        Refresh();
    }

    /// <summary>
    /// The sign-up mark and the stage's time left follow CatWalkData as its replies change it; the
    /// time left is counted on the local clock from the moment the stage was synchronised.
    /// </summary>
    private void Refresh()
    {
        m_SignedUp.SetActive(CatWalkData.HasSignUp);
        if (CatWalkData.TimeStage == CatWalkTimeStage.None)
        {
            m_LabelTime.text = string.Empty;
            return;
        }
        long leftTicks = CatWalkData.NextStageTimeTicks - CatWalkData.ServerTimeTicks - (DateTime.Now.Ticks - CatWalkData.ClientTimeTicks);
        int seconds = Mathf.Max(0, (int)new TimeSpan(leftTicks).TotalSeconds);
        m_LabelTime.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    private void OnClickSignUp()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_SignUp());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_SignUpRes);
    }

    private void OnClickEnterBackroom()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_EnterBackroom());
    }

    /// <summary>
    /// Leaving the show stops its stage countdown and goes back to the world.
    /// </summary>
    private void OnClickClose()
    {
        CatWalkData.ReleaseCatWalkData();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
    }
}
