/*
 * Implements IUnityLogic as a thin adapter that forwards calls to client managers. PlayerManager
 * creates and copies players, ChildManager handles child characters, UIMgr shows, hides and
 * prepares UI windows, SwitchingControl runs the line-switch screen, and SceneSwitchMgr returns to
 * the world. Most coroutine wrappers drain the inner iterator one frame per step, while
 * DownLoadMatch, PrepareUIAsync and SwitchUIAsync hand the manager's iterator straight back.
 * JudgeInStage, IsInShowUI, AddAnimationEvent, AddCompent and RevertMainPlayer carry their own
 * logic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network;

public class UnityLogic : IUnityLogic
{
    public UnityLogic()
    {
    }

    /// <summary>
    /// 创建逻辑上的角色
    /// </summary>
    public PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf)
    {
        // This overload always passes true for dontDestroyOnLoad.
        return PlayerManager.CreateLogic(briefAttr, bVisible, itemBuf, geneBuf, true);
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        return PlayerManager.CreateLogic(briefAttr, bVisible, itemBuf, geneBuf, dontDestroyOnLoad);
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public PlayerBase CreateRoleLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        return PlayerManager.CreateLogic(targetObject, briefAttr, bVisible, itemBuf, geneBuf, dontDestroyOnLoad);
    }

    /// <summary>
    /// 复制角色
    /// </summary>
    public PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO)
    {
        return PlayerManager.CopyLogic(srcPlayer, targetGO);
    }

    /// <summary>
    /// 获得所有已显示的UI列表
    /// </summary>
    public List<PrideLor.Client.Common.UIFlag> GetShowUIIDList()
    {
        return UIMgr.GetShowUIIDList();
    }

    /// <summary>
    /// 创建子女角色
    /// </summary>
    public void CreatNewChild(PlayerBase newPlayer)
    {
        ChildManager.CreatNewChild(newPlayer);
    }

     /// <summary>
    /// 根据消息创建子女角色
    /// </summary>
    public void CreatChildByMsg(ChildAttr getChildInfo, PlayerBase curPlayer, GameLayer layerType,
                ChildStageState state, bool creatTitle, bool isLeft)
    {
        ChildManager.CreatChildByMsg(getChildInfo, curPlayer, layerType, state, creatTitle, isLeft);
    }

    /// <summary>
    /// 删除子女角色
    /// </summary>
    public void RemoveChild(PlayerBase curPlayer)
    {
        // Removal is skipped entirely when the Child function switch is off; the other child
        // methods here do not check it.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Child) )
        {
            ChildManager.RemoveChild(curPlayer);
        } 
    }

    /// <summary>
    /// 根据ID获取子女角色
    /// </summary>
    public List<NewPlayer> GetNewPlayByID(uint roleID)
    {
        List<NewPlayer> lsAniNewPlayer = new List<NewPlayer>();
        lsAniNewPlayer = ChildManager.GetNewPlayByID(roleID);
        return lsAniNewPlayer;
    }

    /// <summary>
    /// 隐藏或显示子女
    /// </summary>
    public void DisableChild(NewPlayer curPlayer, bool isShow)
    {
        // The call is forwarded to DanceShowChild, where isShow true shows the child and false
        // hides it.
        ChildManager.DanceShowChild(curPlayer, isShow);
    }

    /// <summary>
    /// 修改子女外观
    /// </summary>
    public void ChangeOutChild(ChildAttr refreshAttr)
    {
        ChildManager.ChangeOutChild(refreshAttr);
    }

    /// <summary>
    /// 刷新子女衣服
    /// </summary>
    public void RefreshChildCloth(ChildAttr refreshAttr)
    {
        ChildManager.RefreshChildCloth(refreshAttr);
    }
    
    /// <summary>
    /// 通过子女当前状态改变子女动作表现
    /// </summary>
    public void ChangeChildStyleType(PlayerBase curPlayer, ChildStateType styleType)
    {
        ChildManager.ChangeChildStyleType(curPlayer, styleType);
    }

    /// <summary>
    /// 离婚:父母离婚则子女删除
    /// </summary>
    public void RemoveChildByDivorced(uint roleID)
    {
        ChildManager.RemoveChildByDivorced(roleID);
    }

    /// <summary>
    /// 回到世界
    /// </summary>
    public IEnumerator BackToWorld(UIFlag flag, BackToWorldData data)
    {
	    // 显示UIFlag并隐藏当前UI
        var itor = SceneSwitchMgr.SwitchToScence(new WorldSceneSwitch(flag, data));
        // Each MoveNext advances the scene switch one step, and yielding null spreads the steps
        // over frames; any value the inner routine yields is not passed on.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 当前玩家是否在派对阶段
    /// </summary>
    public bool JudgeInStage()
    {
        // Counts as being on a stage when there is no current scene, when the scene has a
        // StageScene component, or when RoomData.HasInMatch is set. A scene without StageScene and
        // no match gives false.
        bool stage = false;
        StageScene scene = null;
        if(CSceneBehaviour.Current != null)
        {
            scene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (scene != null)
            {
                stage = true;
            }
        }
        else
        {
            stage = true;
        }

        if(RoomData.HasInMatch)
        {
            stage = true;
        }
        return stage;
    }

    /// <summary>
    /// 同步显示UI
    /// 备注：黑白屏下显示UI
    /// </summary>
    public void ShowUISync(UIFlag showID, object exData)
    {
        UIMgr.ShowUISync(showID, exData);
    }

    /// <summary>
    /// 同步显示UI并同步隐藏UI
    /// 备注：黑白屏下显示UI
    /// </summary>
    public void ShowUISync(UIFlag showID, object exData, UIFlag hideID)
    {
        UIMgr.ShowUISync(showID, exData, hideID);
    }

    /// <summary>
    /// 同步显示UI并同步隐藏UI
    /// 备注：黑白屏下显示UI
    /// </summary>
    public void ShowUISync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID)
    {
        UIMgr.ShowUISync(showID, preID, exData, hideID);
    }

    /// <summary>
    /// 异步显示UI
    /// 备注：黑白屏下显示UI
    /// </summary>
    public IEnumerator ShowUIAsync(UIFlag showID, object exData)
    {
        var itor = UIMgr.ShowUIAsync(showID, exData);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 同步关闭UI
    /// 备注：黑白屏下关闭UI
    /// </summary>
    /// <param name="hideID"></param>
    public void HideUI(UIFlag hideID)
    {
        UIMgr.HideUI(hideID);
    }

    /// <summary>
    /// 异步销毁所有UI
    /// </summary>
    public IEnumerator DestoryAllUIAsync()
    {
        var itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 派对红包
    /// </summary>
    public IEnumerator LoadMatch(byte[] stageInfo)
    {
        var itor = UIMgr.LoadMatch(stageInfo);
        while(itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    ///  同步销毁所有UI
    /// </summary>
    public void DestoryAllUI()
    {
        UIMgr.DestoryAllUI();
    }

    /// <summary>
    /// 判断当前对应ID的UI是否是显示状态
    /// </summary>
    public bool IsInShowUI(UIFlag uiFlag)
    {
        var ui = UIMgr.GetUIWnd(uiFlag);
        // When the window object exists, its showing state is returned; otherwise the result is
        // whether UIMgr has it cached.
        if (ui)
        {
            return UIMgr.IsUIShowing(uiFlag);
        }
        else
        {
            return UIMgr.IsUICaching(uiFlag);
        }
    }

    /// <summary>
    /// 显示Toast
    /// </summary>
    public void ShowToast(string toast)
    {
        PCommonLogic.ShowToast(toast);
    }

    /// <summary>
    /// 更新通知
    /// </summary>
    public void OnSwitchLineCallback()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// 保存图像到相册
    /// </summary>
    public void IOSSavePhotos(string path, string filename)
    {
        PCommonLogic.CallPlatformMethod("ThirdSavePhotos", new string[] { path, filename });
    }

    /// <summary>
    /// 发送友盟反馈
    /// </summary>
    /// <param name="eventName"></param>
    public void MobclickAgentEvent(string eventName)
    {
        GlobalFunc.SendUmengEventName(eventName);
    }

    /// <summary>
    /// 添加动画的帧事件
    /// </summary>
    public void AddAnimationEvent(string clipName, Animation ani, GameObject bindGo, GameObject target, string funcName)
    {
	    CAniEventNoticer aniNotcier = bindGo.GetComponent<CAniEventNoticer>();
        // The event is added only when bindGo has no noticer yet; if one is already attached, this
        // call binds and adds nothing.
        if(aniNotcier == null)
        {
            aniNotcier = bindGo.AddComponent<CAniEventNoticer>();
            aniNotcier.Bind(ani, target);

            AnimationEvent animEvent = new AnimationEvent();
            AnimationClip clip = ani.GetClip(clipName);
            // Placing the event at the clip's full length makes it fire when the clip ends, and
            // DontRequireReceiver avoids an error if no method with that name is found.
            animEvent.time = clip.length;
            animEvent.functionName = funcName;
            animEvent.messageOptions = SendMessageOptions.DontRequireReceiver;

            aniNotcier.AddAniEvent(clipName, animEvent);
        }
    }

    public void AddUICamera(GameObject go)
    {
        if(go != null)
        {
	        UICamera rayCaster = go.GetComponent<UICamera>();
	        // UICamera is added only once; an existing component is left as it is.
	        if (rayCaster == null)
	        {
	            go.AddComponent<UICamera>();
	        }
        }
    }

    /// <summary>
    /// 显示切线
    /// </summary>
    public IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount)
    {
        var itor = SwitchingControl.ShowSwitching(isShowProgress, nPercentCount);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 隐藏切线
    /// </summary>
    public void HideSwitching()
    {
        SwitchingControl.HideSwitching();
    }

    public IScenceType AddCompent(ScenceType type)
    {
        // Stays null when there is no current scene or the type has no case below, so callers
        // receive null in both cases.
        IScenceType iType = null;
        if (CSceneBehaviour.Current != null)
        {
            switch (type)
            {
                case ScenceType.CeremonyOut_Scene:
                    iType = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyOutScene>();
                    break;
                case ScenceType.CeremonyIn_Scene:
                    iType = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyInScene>();
                    break;
                case ScenceType.Fairy_Scene:
                    iType = CSceneBehaviour.Current.gameObject.AddComponent<FairyScene>();
                    break;
                case ScenceType.StarShow_Scene:
                    iType = CSceneBehaviour.Current.gameObject.AddComponent<StarShowScene>();
                    break;
                case ScenceType.CatWalkPK:
                    {
                        Debug.Log("AddComponent<CatWalkScene>");
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<CatWalkScene>();
                    }
                    break;
                case ScenceType.Room_Scene:
                    {
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
                        // The room's scene is the stage its matches are danced on.
                        CSceneBehaviour.Current.gameObject.AddComponent<StageScene>();
                    }
                    break;
                case ScenceType.Novice:
                    {
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<NoviceTeachScene>();
                    }
                    break;
                case ScenceType.LWStarHall:
                    {
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<LWStarHallScene>();
                    }
                    break;
                case ScenceType.LWStarPKScene:
                    {
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<LWStarPKScene>();
                    }
                    break;
                case ScenceType.ChildCG:
                    {
                        iType = CSceneBehaviour.Current.gameObject.AddComponent<ChildCGScene>();
                    }
                    break;
            }
            
        }
        return iType;
    }

    /// <summary>
    /// 设置主UI
    /// </summary>
    public void SetMainUI(UIFlag flag)
    {
        UIMgr.SetMainUI(flag);
    }

    /// <summary>
    ///  指定UI是否显示
    /// </summary>
    public bool IsUIShowing(UIFlag flag)
    {
        return UIMgr.IsUIShowing(flag);
    }

    /// <summary>
    /// 返回最后一次触摸的位置
    /// </summary>
    public Vector2 GetLastTouchPosition()
    {
        return UICamera.lastTouchPosition;
    }
    
    public bool IsUICaching(UIFlag flag)
    {
        return UIMgr.IsUICaching(flag);
    }

    #region 扩展船舱红包

    /// <summary>
    /// 更新船舱红包
    /// </summary>
    public IEnumerator DownLoadMatch()
    {
        // The manager's iterator is returned directly, so the caller must run it for the download
        // to happen.
        return UIMgr.DownLoadMatch();
    }

    #endregion

    /// <summary>
    /// 异步显示UI
    /// 备注：白屏下显示UI
    /// </summary>
    public IEnumerator PrepareUIAsync(UIFlag showID)
    {
        return UIMgr.PrepareUIAsync(showID);
    }

    public IEnumerator SwitchUIAsync(UIFlag showID, object exData)
    {
        return UIMgr.SwitchUIAsync(showID, exData);
    }

    public IEnumerator RevertMainPlayer(UIFlag uiFlag)
    {
        // The closing flag stays set while the body and effects are reverted, and is reset to none
        // once the routine finishes.
        CommonLogicData.ReadyClosingUIFlag = uiFlag;
        PlayerBase player = CommonLogicData.MainPlayer;

        if (player != null)
        {
            // The body is reverted completely before the effects are reverted, one step per frame
            // each.
            var itor = player.RevertBodyAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // Without a main player the routine still waits one frame before clearing the flag.
            yield return null;
        }
        CommonLogicData.ReadyClosingUIFlag = UIFlag.none;
    }

}
