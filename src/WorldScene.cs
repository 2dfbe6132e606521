/*
 * Handles the world map scene. Clicks on buildings run guide, package and feature checks, then
 * open the building's window through EnterGracefully, which first closes or hides any listed
 * windows and then shows the target. Start registers ShowDanceGroupHall for dance group info,
 * which completes a dance group click when that data was not yet loaded. Awake lowers the vsync
 * setting and caches the camera used for the bloom toggle.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using NewGuideStep = PrideLor.Client.Common.NewGuideStep;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;

public class WorldScene : IScenceType
{
    ISceneCamera m_SceneCamera;

	private void Awake()
	{
	    m_SceneCamera = GetComponent<CSceneBehaviour>().CameraControl;
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;
    }

    private void Start()
    {
        SetWorldMapSpecialEffect();

        // Registered in Start, so a dance group reply requested by OnFirmClick is handled by
        // ShowDanceGroupHall.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupInfo, ShowDanceGroupHall);
    }

    public void SetWorldMapSpecialEffect()
    {
        if (m_SceneCamera != null)
        {
            // Looked up by type name, so the toggle only acts if a component named MobileBloom is
            // on the camera; if there is none, nothing changes.
            Behaviour mobileBloom = m_SceneCamera.Trans.GetComponent("MobileBloom") as Behaviour;

            if (mobileBloom != null)
            {
                mobileBloom.enabled = PlayerSetting.ShowWorldMapSpecialEffect;
            }
        }
    }

    private void SetBuildingName()
    {
        GameObject buildTitleGO = GameObject.Find("World_Build_Title");
        if (buildTitleGO != null)
        {
            GlobalFunc.SetFont(buildTitleGO);
        }
    }

	/// <summary>
	/// All three overloads start EnterGracefully as a coroutine on this component and return at
	/// once.
	/// </summary>
	public void EnterBuilding(UIFlag goID)
	{
		StartCoroutine(
						EnterGracefully(goID, new UIFlag[]{})
					);
	}

	public void EnterBuilding(UIFlag goID, params UIFlag[] hideIds)
	{
		StartCoroutine(
						EnterGracefully(goID, hideIds)
		              );
	}

    public void EnterBuilding(UIFlag goID, object exData ,params UIFlag[] hideIds)
    {
        StartCoroutine(
                        EnterGracefully(goID, exData, hideIds)
                      );
    }

    /// <summary>
    /// Back from a building's window to the world screen.
    /// </summary>
    public void LeaveBuilding(UIFlag goID)
    {
        // Shows the world UI again, passing the building's flag along.
        UIMgr.ShowUISync(UIFlag.ui_world, null, goID);
    }

    public IEnumerator InBuilding(UIFlag uiGo)
	{
		if (uiGo != UIFlag.None)
		{
			IEnumerator itor = UIMgr.ShowUIAsync(uiGo);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public IEnumerator InBuilding(UIFlag uiGo, UIFlag hideID)
	{
		// The hide happens immediately, before the asynchronous show starts.
		UIMgr.HideUI(hideID);
		IEnumerator itor = InBuilding(uiGo);
		while(itor.MoveNext())
		{
			yield return null;
		}
	}

	private void OnShopClick()
	{
        // Advances the new-player guide only on its shop step (Mall, step 7); the hall click does
        // the same for HaveADance step 3.
        if (NewGuideData.m_NewGuideStep == NewGuideStep.Mall 
            && NewGuideData.m_CurrentStep == 7)
        {
            NewGuideData.NextGuideStep();
        }
		// A bool cannot be a UIFlag, so true binds to the object exData overload: the mall opens
		// with exData true and nothing hidden.
		EnterBuilding(UIFlag.ui_mall,true);
	}

	private void OnHallClick()
	{
        if (NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance
            && NewGuideData.m_CurrentStep == 3)
        {
            NewGuideData.NextGuideStep();
        }
		EnterBuilding(UIFlag.ui_lobby);
	}

	private void OnNoticeClick()
	{
		EnterBuilding(UIFlag.ui_activity);
	}

	private void OnFirmClick()
	{
        GlobalFunc.SendUmengEventName("wutuan_build_in");
        // Members whose group data is not loaded yet request it and wait, and the reply reaches
        // ShowDanceGroupHall, which opens the hall. Players with no group open the hall directly.
        if (MyDanceGroupData.HasDanceGroup)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(UIFlag.ui_dancegrouphall);
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup() { m_ClickPlace = (byte)eDanceGroupPlace.eDGP_World });
                PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
            }
        }
        else
        {
            EnterBuilding(UIFlag.ui_dancegrouphall);
        }
	}

	private void OnWeddingClick()
	{
        // The New package type cannot enter and is offered the full download instead; the same
        // gate guards the amusement hall and rankings.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.WeddingHall))
        {
		    EnterBuilding(UIFlag.ui_weddinghall);
        }
        else
        {
            string weddingNotOpen = SystemTips.GetTipsContent("Wedding_NotOpen");


            TipsBoxMgr.ShowOKTipsBox(weddingNotOpen);
        }
	}

    private void OnXmasTreeClick()
    {
        // The festival time works as a three-way switch. A value of 0 opens the festival window, a
        // negative value shows the finished tip, and a positive value shows the not-started tip
        // with that value formatted by GetTimeStr.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            EnterBuilding(UIFlag.ui_festival);
        }
        else
        {
            string str = string.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                str = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                str = SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime));
            }
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void ShowDownWholeTips()
    {
        // Choosing yes starts DownloadPackage; the no choice is given a null handler.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize),
    PAutoUpdateLogic.DownloadPackage, null);
    }

    private void OnAmusementClick()
    {
        GlobalFunc.SendUmengEventName("shikong_zt_build_in");
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }
        EnterBuilding(UIFlag.ui_amusementhall);
    }

    private void OnXuliangClick()
    {
        // Same time check as the tree click, but this window is shown synchronously.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            UIMgr.ShowUISync(UIFlag.ui_activityxuliang);
        }
        else
        {
            string str = string.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                str = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                str = SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime));
            }
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

	private void OnRankingClick()
	{
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Ranking))
        {
		    EnterBuilding(UIFlag.ui_ranking);
        }
        else
        {
            string str = SystemTips.GetTipsContent("Ranking_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(str);
        }
	}

    public void PlayerEnterScene(bool bNewStyle)
    {
        PlayerBase main = CommonLogicData.MainPlayer;

        // Without bNewStyle, the main player keeps its style and position.
        if (bNewStyle && main != null)
        {
            main.CurrentStyle = PlayerStyleType.World;
            //位置修改为（0,0,0）
            main.cachedTransform.position = Vector3.zero;
        }
    }

    IEnumerator EnterGracefully(UIFlag uiGo, params UIFlag[] hideUI)
    {
        return EnterGracefully(uiGo, null, hideUI);
    }

	IEnumerator EnterGracefully(UIFlag uiGo, object exData, params UIFlag[] hideUI)
	{
		IEnumerator itor = null;

        // Each listed window is handled in order: a UIMenuWnd is closed asynchronously and fully
        // before the next one, and any other window is hidden at once. A null list skips this
        // step.
        if (hideUI != null)
        {
            UIMenuWnd menuWnd = null;
            for (int i = 0; i < hideUI.Length; ++i)
            {
                if (hideUI != null)
                {
                    menuWnd = UIMgr.GetUIWnd(hideUI[i]) as UIMenuWnd;
                    if (menuWnd != null)
                    {
                        itor = UIMgr.CloseUIAsync(menuWnd);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        UIMgr.HideUI(hideUI[i]);
                    }
                }
            }
        }
		// The target opens only after all hiding has finished.
		itor = UIMgr.ShowUIAsync(uiGo,exData, UIFlag.ui_world);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

    void ShowDanceGroupHall(GameMsgBase msg)
    {
        var dmsg = msg as GameMsg_S2C_DanceGroupInfo;
        // Only replies to a request made from the world map are handled here. If the data is still
        // not loaded, a tip is shown instead of the hall.
        if (dmsg != null && dmsg.m_ClickPlace == (byte)eDanceGroupPlace.eDGP_World)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(UIFlag.ui_dancegrouphall);
            }
            else
            {
                string groupInfoNotFinished = SystemTips.GetTipsContent("MyDanceGroupInFo_UnFinished");
                TipsBoxMgr.ShowOKTipsBox(groupInfoNotFinished);
            }
        }
    }

	void change_finish()
	{
		// Broadcast with DONT_REQUIRE_LISTENER, as is the pre-animation message below.
		Messenger.Broadcast("NewGuide_ShowGuideArrow",MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void change_before_animation()
	{
		Messenger.Broadcast("WORLD_ZONE_CHANGE_BEFORE_ANIMATION",MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);
        yield return null;
    }
}
