/*
 * Lists the tutorials a player can replay and starts the one chosen. RefreshGuideList rebuilds the
 * list from completion state each time the panel is shown. ViewGuide refuses while the player is
 * in any room. Otherwise it stops the other guide kinds and starts the chosen one: a song-mode
 * guide coroutine, the lobby lantern reguide, the star-show reguide, or the LWStar guide by
 * opening the world UI.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.LWStar;

public class UIViewGuide_Ctrl : MonoBehaviour
{
    [SerializeField]
    ViewItemList m_ItemList;
    [SerializeField]
    AllSettingUI_Control m_AllSettingCtrl;
    [SerializeField]
    string m_StrLanternGuideTexName;
    [SerializeField]
    string m_StrLWStarGuideTexName;
    /// <summary>
    /// Texture name for the star-show entry. Unlike the lantern and LWStar names, it has a default.
    /// </summary>
    [SerializeField]
    string m_StrStarShowGuideTexName = "t_m_mxxc";

    public void ShowViewGuide(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            RefreshGuideList();
        }
    }

    public void ViewGuide(ViewGuideInfo info)
    {
        // While in any room, only a tip box is shown and no guide starts.
        if (CommonLogic.IsInAnyRoom())
        {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ViewGuide_InAnyRoom"), null);
        }
        else
        {
            if (info.m_GuideType == ViewGuideType.Mode)
            {
                StopLanternGuide();
                StopStarShowGuide();
                StopLWStarGuide();

                // The settings panel's UIID and current type travel to SwitchToGuide inside
                // GuideSwitchInfo.
                GuideSwitchInfo modeInfo = new GuideSwitchInfo( m_AllSettingCtrl.UIID,  m_AllSettingCtrl.CurrentType);
                // Started on MainCoroutine, so the coroutine does not depend on this panel's
                // GameObject staying active.
                MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToGuide((SongMode)info.m_Data, true, modeInfo));
            }
            else if (info.m_GuideType == ViewGuideType.Lantern)
            {
                StopStarShowGuide();
                StopLWStarGuide();
                LanternData.StartReguide(ELanternGuideBigStep.Lobby);

                ShowLanternReguide();
                UIMgr.CloseUI(m_AllSettingCtrl);
            }
            else if (info.m_GuideType == ViewGuideType.StarShow)
            {
                StopLanternGuide();
                StopLWStarGuide();

                StarShowData.StartReguide();

                // When the reguide starts at DialogAgent1, the settings UI is hidden rather than
                // closed and the guide dialog is broadcast without requiring a listener. Otherwise
                // the settings UI is closed.
                if (StarShowData.CurGuideStep == StarShowGuideStep.DialogAgent1)
                {
                    UIMgr.HideUI(m_AllSettingCtrl.UIID);
                    PrideLor.Client.Common.Messengers.Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", StarShowData.GetGuideTips(StarShowGuideStep.DialogAgent1), PrideLor.Client.Common.Messengers.MessengerMode.DONT_REQUIRE_LISTENER);
                }
                else
                {
                    UIMgr.CloseUI(m_AllSettingCtrl);
                }
            }
            else if(info.m_GuideType == ViewGuideType.LWStar)
            {
                StopStarShowGuide();
                StopLanternGuide();
                // The flag is set before the world UI opens synchronously, with the settings UIID
                // passed along.
                LWStarData.IsReViewGuide = true;
                UIMgr.ShowUISync(UIFlag.ui_world, null, m_AllSettingCtrl.UIID);
            }
        }
    }

    void StopLanternGuide()
    {
        // Stops the lantern reguide and detaches the function guide only when the lobby lantern
        // guide has been finished.
        if(LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Lobby))
        {
            LanternData.StopReguide(ELanternGuideBigStep.Lobby);
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }
    }

    void StopStarShowGuide()
    {
        StarShowData.StopReGuide();
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    void StopLWStarGuide()
    {
        LWStarData.IsReViewGuide = false;
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    /// <summary>
    /// 刷新查看引导表
    /// </summary>
    void RefreshGuideList()
    {
        // Builds the list in this order: LWStar and star show when NewGuideData's step is complete
        // (LWStar also needs its own guide finished), then lantern when the lobby guide is
        // finished, then HeartBeat, then every mode from Taiko up to but excluding
        // Dancer_ShaShaPao.
        List<ViewGuideInfo> guideList = new List<ViewGuideInfo>();

        if (NewGuideData.m_GuideStepComplete)
        {
            AddLWStarToList(guideList);
            AddStarShowToList(guideList);
        }

        if(LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Lobby))
        {
            AddLanternToList(guideList);
        }
        
        SongMode firstMode = SongMode.HeartBeat;
        AddModeToList(firstMode, guideList);

        for(SongMode i = SongMode.Taiko; i < SongMode.Dancer_ShaShaPao; i++)
        {
            AddModeToList(i, guideList);
        }

        if (m_ItemList != null)
        {
            m_ItemList.InitItemList(guideList, false, SongMode.None);
        }
        guideList.Clear();
    }

    void AddModeToList(SongMode mode, List<ViewGuideInfo> modeList)
    {
        // A mode is listed only when the factory returns a guide and a model exists under the
        // mode's byte value.
        ModeGuideBase modeBase = ModeGuideFactory.Create(mode);
        CModelInfo modelInfo = ModelDataMgr.GetModelByID((byte)mode);
        if (modeBase != null && modelInfo != null)
        {
            ViewGuideInfo info = new ViewGuideInfo();
            info.m_GuideType = ViewGuideType.Mode;
            info.m_Data = mode;
            modeList.Add(info);
        }
    }

    void AddLanternToList(List<ViewGuideInfo> modeList)
    {
        ViewGuideInfo info = new ViewGuideInfo();
        info.m_GuideType = ViewGuideType.Lantern;
        info.m_Data = m_StrLanternGuideTexName;
        modeList.Add(info);
    }

    void AddStarShowToList(List<ViewGuideInfo> modeList)
    {
        if (modeList != null)
        {
            ViewGuideInfo info = new ViewGuideInfo ();
            info.m_GuideType = ViewGuideType.StarShow;
            info.m_Data = m_StrStarShowGuideTexName;
            modeList.Add(info);
        }
        else
        {
            Debug.LogError("UIViewGuide_Ctrl.AddStarShowToList modeList can not be null");
        }
    }

    void AddLWStarToList(List<ViewGuideInfo> guideList)
    {
        if(!LWStarData.IsGuideFinished)
            return;

        if (guideList != null)
        {
            ViewGuideInfo info = new ViewGuideInfo();
            info.m_GuideType = ViewGuideType.LWStar;
            info.m_Data = m_StrLWStarGuideTexName;
            guideList.Add(info);
        }
        else
        {
            Debug.LogError("UIViewGuide_Ctrl.AddLWStarToList guideList can not be null");
        }
    }

    /// <summary>
    /// Parents the guide to PlayerPosition[8] of the first stand position, which needs a length
    /// greater than 8. When any of these lookups fails, an error is logged and the arrow guide is
    /// still shown with a null parent.
    /// </summary>
    void ShowLanternReguide()
    {
        Transform modelParent = null;

        //显示模特
        if (CSceneBehaviour.Current == null)
        {
            Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide CSceneBehaviour.Current can not be null");
        }
        else
        {
            IStandPlayerPosition[] standPlayerPosition = CSceneBehaviour.Current.StandPlayerPosition;
            if (standPlayerPosition == null || standPlayerPosition.Length <= 0)
            {
                Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide standPlayerPosition must larger than 0");
            }
            else
            {
                IStandPlayerPosition pos = standPlayerPosition[0];
                if (pos == null || pos.PlayerPosition == null || pos.PlayerPosition.Length <= 8)
                {
                    Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide pos.PlayerPosition must larger than 8");
                }
                else
                {
                    modelParent = pos.PlayerPosition[8];
                }
            }
        }

        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(SystemTips.GetTipsContent("LanternGuide_FollowMe"), false, null, modelParent, GuideArrowDir.Below);
    }
}
