/*
 * Drives the star show agent panel. On show it registers itself as the scene's greet handler and
 * fills the name, passport count, level, honour, per-work finish counts and favor bar from the
 * agent info message. Gift and upgrade replies from the server arrive through handlers registered
 * in Start. A successful gift adds to a local favor counter that wraps at c_FavorMax, and each
 * full bar is reported as passports. The greeting bubble is shown and hidden by iTween scaling
 * between a near-zero scale and one. m_Favor is seeded by OnShow and then changed only by
 * OnSendGiftRes, so OnShow has to run before gift replies for the counter to match the bar.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using UnityEngine;

/// <summary> 明星秀-经纪人 </summary>
public class StarShowAgentCtrl : StarShowTableBase, IStarShowGreetHandle
{
    /// <summary>
    /// One full favor bar: it is both the progress maximum and the divisor that turns accumulated
    /// favor into passports.
    /// </summary>
    private const byte c_FavorMax = 50; //好感度上限
    [SerializeField]
    private UIProgressWithText m_ProgressFavorable; //好感度
    [SerializeField]
    private UILabel m_LblName; //名字
    [SerializeField]
    private UILabel m_LblHonour; //称号
    [SerializeField]
    private UILabel m_LblLevel; //等级
    [SerializeField]
    private UILabel m_LblPassport; //票根
    [SerializeField]
    private UILabel[] m_LblFinishArr; //已完成作品展示
    [SerializeField]
    private StarShowLevelUpCtrl m_LevelUpCtrl;
    [SerializeField]
    private StarShowPresentCtrl m_PresentCtrl;
    [SerializeField]
    private GlobAniEffectCtrl m_AniPresentEffect;

    [SerializeField]
    private GameObject m_GoGreet; //问候语
    [SerializeField]
    private UIMultiLable m_LblGreet; //问候语
    [SerializeField]
    private Camera m_UICamera; //UICamera
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    /// <summary>
    /// Local favor counter. After each successful gift reply only the remainder below c_FavorMax is
    /// kept.
    /// </summary>
    private uint m_Favor; //好感度
    
    private void Start()
    {
        // Both replies are routed to this panel's handlers from Start onward, independent of
        // OnShow.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SendGiftRes, OnSendGiftRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, OnModelUpgradeRes);

        if (m_GoGreet != null)
        {
            // The bubble starts at the same tiny scale that OnHideGreet shrinks it to, so it stays
            // invisible until OnGreet scales it up.
            m_GoGreet.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
        }
    }

    /* IStarShowGreetHandle Impl Begin*/
    public void OnGreet(string str, Vector3 screenPos)
    {
        if (m_GoGreet != null)
        {
            if (m_LblGreet != null)
            {
                m_LblGreet.Text = str;
            }

            // Any running scale tween is stopped first so that an unfinished hide animation does
            // not compete with the show animation.
            iTween.Stop(m_GoGreet, "scale");
            Vector3 pos = m_GoGreet.transform.position;
            if (m_UICamera != null)
            {
                // The screen position is converted to world space through the UI camera, and the
                // bubble's own z is kept. Without a camera, the bubble reappears where it last
                // was.
                pos = m_UICamera.ScreenToWorldPoint(screenPos);
                pos.z = m_GoGreet.transform.position.z;
            }
            m_GoGreet.transform.position = pos;
            iTween.ScaleTo(m_GoGreet, iTween.Hash("scale", Vector3.one, "time", 0.5f));
        }
    }

    public void OnHideGreet()
    {
        if (m_GoGreet != null)
        {
            iTween.Stop(m_GoGreet, "scale");
            // Shrinks over 0.5 s back to the near-zero scale set in Start.
            iTween.ScaleTo(m_GoGreet, iTween.Hash("scale", new Vector3(0.0001f, 0.0001f, 1), "time", 0.5f));
        }
    }
    /* IStarShowGreetHandle Impl End*/

    /// <summary>
    /// 界面显示回调
    /// </summary>
    /// <param name="data"></param>
    public override void OnShow(object data)
    {
        SceneBehaviourBase sceneBehaviourBase = CommonLogicData.CurrentSceneBehaviour;
        if (sceneBehaviourBase != null)
        {
            StarShowScene starShowScene = sceneBehaviourBase.GetComponent<StarShowScene>();
            if (starShowScene != null)
            {
                // With this registered, the scene can deliver greetings to OnGreet and
                // OnHideGreet.
                starShowScene.GreetHandle = this;
            }
        }

        // Any other data type, or null, only logs an error and leaves the panel as it was.
        GameMsg_S2C_StarShow_GetAgentInfoRes msg = data as GameMsg_S2C_StarShow_GetAgentInfoRes;
        if(msg != null)
        {
            if(m_AniPresentEffect != null)
            {
                m_AniPresentEffect.HideEffect();
            }

            RefreshBaseInfo(msg.m_FinAnnounceArr);
            RefreshFavour(msg.m_nFavor);

            m_Favor = msg.m_nFavor;
        }
        else
        {
            Debug.LogError("StarShowAgentCtrl.OnShow msg can not be null");
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        if (m_AniPresentEffect != null)
        {
            m_AniPresentEffect.HideEffect();
        }
    }

    #region 收到消息
    /// <summary>
    /// 收到赠送礼物的回调
    /// </summary>
    /// <param name="Msg"></param>
    private void OnSendGiftRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SendGiftRes msg = Msg as GameMsg_S2C_StarShow_SendGiftRes;
        if (msg != null)
        {
            StarShowGiftRes res = msg.m_Res;
            if (res == StarShowGiftRes.Success)
            {
                // Worked example: with m_Favor at 45, adding 12 gives 57. 57 / 50 = 1 passport is
                // toasted, and 57 - 50 = 7 remains. Adding 110 to 0 gives 2 passports and leaves
                // 10.
                m_Favor += msg.m_nAddFavor;
                uint uPassport = m_Favor / c_FavorMax;
                if(uPassport > 0)
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_Present_Passport", null, uPassport.ToString()));
                }
                m_Favor = m_Favor - uPassport * c_FavorMax;

                if (m_ProgressFavorable != null)
                {
                    // The bar receives the raw added amount rather than the wrapped remainder. How
                    // it behaves past its maximum is up to UIProgressWithText.
                    m_ProgressFavorable.AddProgress(msg.m_nAddFavor);
                }
                if (m_AniPresentEffect != null)
                {
                    m_AniPresentEffect.ShowEffect();
                }
                if (msg.m_NeedShowTips)
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_Present"));
                }

                if (m_LblPassport != null)
                {
                    // The label re-reads the passport count from StarShowData rather than using
                    // the uPassport computed here.
                    m_LblPassport.text = StarShowData.GetPassportCount().ToString();
                }
            }
            else
            {
                // The failure tip key is built from the result enum's name appended to the prefix.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_PresentFail_" + res));
            }
        }
    }

    private void RefreshBaseInfo(int[] finishArr)
    {
        byte curModeLevel = StarShowData.CurModelLevel;

        UILabel label = null;
        if (m_LblName != null)
        {
            m_LblName.text = CommonLogic.GetMainPlayerName();
        }
        if (m_LblPassport != null)
        {
            m_LblPassport.text = StarShowData.GetPassportCount().ToString();
        }
        RefreshLevel(curModeLevel);

        int times = 0;
        // Each label shows the count at the same index in finishArr. Labels past the end of
        // finishArr show 0, and extra entries in finishArr are ignored.
        for (int i = 0; i < m_LblFinishArr.Length; i++)
        {
            label = m_LblFinishArr[i];
            if(i < finishArr.Length)
            {
                times = finishArr[i];
            }
            else
            {
                times = 0;
            }
            if(label != null)
            {
                label.text = times.ToString();
            }
        }
    }

    private void RefreshLevel(byte level)
    {
        if(m_LblLevel != null)
        {
            m_LblLevel.text = level.ToString();
        }
        if (m_LblHonour != null)
        {
            m_LblHonour.text = StarShowData.GetHonourByLevel(level);
        }
    }

    private void RefreshFavour(byte favor)
    {
        if (m_ProgressFavorable != null)
        {
            // Sets the bar to the given favor out of c_FavorMax.
            m_ProgressFavorable.InitProgress(favor, c_FavorMax);
        }
    }

    private void OnClickPresent()
    {
        if(m_PresentCtrl != null)
        {
            m_PresentCtrl.Show();
        }
        if(m_StarShowGuideMgr != null)
        {
            // Opening the gift panel marks the GiftOpen guide step as finished.
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GiftOpen);
        }
    }

    private void OnClickLevelUp()
    {
        if (m_LevelUpCtrl != null)
        {
            // The target level for the dialog comes from StarShowData, not from this panel.
            byte upLevel = StarShowData.ModelUpLevel;
            m_LevelUpCtrl.Show(upLevel);
        }
    }

    private void OnModelUpgradeRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_LevelUpRes msg = Msg as GameMsg_S2C_StarShow_LevelUpRes;
        if(msg != null)
        {
            // On success, level and honour are re-read from StarShowData.CurModelLevel rather than
            // from the message. Failures change nothing here.
            if(msg.m_nResult == StarShowLevelUpRes.Success)
            {
                RefreshLevel(StarShowData.CurModelLevel);
            }
        }
    }
    #endregion
}
