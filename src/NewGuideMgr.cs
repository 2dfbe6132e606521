/*
 * Drives the new-player guide, whose current stage and step live in NewGuideData. ShowGuide gives
 * a step one of three forms: a line of NPC dialog when the step's enum name starts with Dialog, a
 * full-screen guide, or a finger-arrow guide. The last two run on a NewGuideDock looked up from
 * per-stage inspector tables keyed by each stage's step enum. ContineNewGuide and FinishiGuide
 * both first report selected milestone steps to the server and then advance NewGuideData, and
 * ContineNewGuide also shows the new step. Dialog steps move on in OnHideGuideDialog, which
 * listens to the NewGuide_ShowGuideArrow message while the listener is added and may skip steps
 * when the target UI is already open.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class NewGuideMgr : MonoBehaviour
{
    [SerializeField]
    private HaveDanceDic m_HaveDanceDic;//舞会新手引导

    [SerializeField]
    private MallGuideDic m_MallGuideDic;//商城新手引导

    [SerializeField]
    private ItemBagGuideDic m_ItemBagGuide; //道具背包新手引导

    [SerializeField]
    private MiShuGuideDic m_MiShuGuideDic; //米狮小秘新手引导

    [SerializeField]
    private EndGuideDic m_EndgudieDic;//结束新手引导管理器

    public void AddHideGuideDialogListener()
    {
        // OnHideGuideDialog runs whenever NewGuide_ShowGuideArrow is broadcast while this listener
        // is added.
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    public void RemoveHideGuideDialogListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    public void ShowCurNewGuide()
    {
        // Shows the step NewGuideData already holds without reporting or advancing it.
        ShowGuide(NewGuideData.m_CurrentStep);
    }

    public void FinishiGuide(NewGuideStep guideType, byte step)
    {
        // Calls for a stage or step other than the current one are ignored, so a late or repeated
        // finish from some UI cannot skip ahead.
        if (NewGuideData.m_NewGuideStep == guideType && NewGuideData.m_CurrentStep == step)
        {
            NeedSendRecondMsg();
            NewGuideData.NextGuideStep();
        }
    }

    /// <summary>
    /// 释放了引导npc对话框后调用
    /// </summary>
    private void OnHideGuideDialog()
    {
        //第一个对话引导步骤需要做特殊处理
        if (NewGuideData.m_CurrentStep == 0)
        {
            // At the end stage, if the mishu UI is already open, the step is set to 1 before the
            // advance.
            if (NewGuideData.m_NewGuideStep == NewGuideStep.TheGuideEnds && NewGuideData.m_CurrentStep == 0 &&
                UIMgr.IsUIShowing(UIFlag.ui_mishu))
            {
                NewGuideData.m_CurrentStep = 1;
            }
            ContineNewGuide();
        }
        else if (IsGuideDialog(NewGuideData.m_NewGuideStep, NewGuideData.m_CurrentStep))
        {
            // With the world UI already open, Mall step 4 jumps to 6 and Item_Bag step 1 jumps to
            // 2 before the advance. NeedSendRecondMsg runs after the jump and checks the new step,
            // so Mall's step-4 report is not sent on this path.
            if (NewGuideData.m_NewGuideStep == NewGuideStep.Mall && NewGuideData.m_CurrentStep == 4
                && UIMgr.IsUIShowing(UIFlag.ui_world))
            {
                NewGuideData.m_CurrentStep = 6;
            }

            if (NewGuideData.m_NewGuideStep == NewGuideStep.Item_Bag && NewGuideData.m_CurrentStep == 1
                && UIMgr.IsUIShowing(UIFlag.ui_world))
            {
                NewGuideData.m_CurrentStep = 2;
            }

            ContineNewGuide();
        }
    }

    /// <summary>
    /// 继续下一个指引步骤
    /// </summary>
    public void ContineNewGuide()
    {
        NeedSendRecondMsg();    //需要上报服务端，已经完成的步骤业务逻辑
        NewGuideData.NextGuideStep();//服务端已经设置了下一步骤，客户端跟着设置
        ShowGuide(NewGuideData.m_CurrentStep);  //开始下一个步骤的指引
    }

    /// <summary>
    /// 需要发送消息给服务器记录该页面步骤的完成
    /// </summary>
    private void NeedSendRecondMsg()
    {
        // Sends a milestone number for a stage only at listed steps and nothing at others;
        // HaveADance, for example, reports 1 at step 2, 2 at step 8 and 3 at step 9. The step
        // checked is the one being left, since callers run this before NextGuideStep.
        switch (NewGuideData.m_NewGuideStep)
        {
            case NewGuideStep.HaveADance:
                if (NewGuideData.m_CurrentStep == 2)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 1);
                }
                else if (NewGuideData.m_CurrentStep == 8)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 2);
                }
                else if (NewGuideData.m_CurrentStep == 9)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 3);
                }
                break;
            case NewGuideStep.Mall:
                if (NewGuideData.m_CurrentStep == 4)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 1);
                }
                else if (NewGuideData.m_CurrentStep == 11)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 2);
                }
                else if (NewGuideData.m_CurrentStep == 13)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 3);
                }
                break;
            case NewGuideStep.Item_Bag:
                if (NewGuideData.m_CurrentStep == 5)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 1);
                }
                else if (NewGuideData.m_CurrentStep == 6)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 2);
                }
                break;
            case NewGuideStep.Mishu: //米狮小秘
                if (NewGuideData.m_CurrentStep == 3)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 1);
                }
                else if(NewGuideData.m_CurrentStep == 10)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 2);
                }
                break;
            case NewGuideStep.TheGuideEnds: //结束新手引导
                if (NewGuideData.m_CurrentStep == 3)
                {
                    NewGudieLogic.SendGuideState((byte)NewGuideData.m_NewGuideStep, 1);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 开始新手引导
    /// </summary>
    private void ShowGuide(byte step)
    {
        //先取消箭头显示
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        //引导npc说话
        if (IsGuideDialog(NewGuideData.m_NewGuideStep, step))
        {
            // Relies on IsGuideDialog having just stored this step's enum name in
            // m_TipsStrContent, so the tip is looked up by that name.
            string tips = NewGuideData.GetStepTips(m_TipsStrContent);

            // Every dialog step uses the same NPC resource name; only the text changes.
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_4", tips);
        }
        else if (IsFullScreenGuide(NewGuideData.m_NewGuideStep, step))
        {
            // Full-screen and arrow steps share the same dock tables and differ only in the flag
            // passed to NewGuideDock.ShowGuide. If no dock is found, nothing is shown and the
            // arrow stays detached.
            NewGuideDock guidDock = GetGuideDock(NewGuideData.m_NewGuideStep, step);

            if (guidDock != null)
            {
                guidDock.ShowGuide(true);
            }
        }
        else //手指箭头指引
        {
            NewGuideDock guidDock = GetGuideDock(NewGuideData.m_NewGuideStep, step);

            if (guidDock != null)
            {
                guidDock.ShowGuide();
            }
        }
    }

    /// <summary>
    /// Set as a side effect of IsGuideDialog and read by ShowGuide right after.
    /// </summary>
    private string m_TipsStrContent; //当前对话框文字content
    private bool IsGuideDialog(NewGuideStep guideType,byte step)
    {
        // The step is cast to the stage's own enum and its member name is tested. A step with no
        // matching member turns into its number as text, which never starts with Dialog.
        string name = null;
        switch (guideType)
        {
            case NewGuideStep.HaveADance:
                EHaveADanceStep index = (EHaveADanceStep)step;
                name = index.ToString();
                break;
            case NewGuideStep.Mall:
                EMallGuideStep index2 = (EMallGuideStep)step;
                name = index2.ToString();
                break;
            case NewGuideStep.Item_Bag:
                EItemBagGuideStep index3 = (EItemBagGuideStep)step;
                name = index3.ToString();
                break;
            case NewGuideStep.Mishu:
                EMiShuGuideStep index4 = (EMiShuGuideStep)step;
                name = index4.ToString();
                break;
            case NewGuideStep.TheGuideEnds:
                ETheEndGuideStep index5 = (ETheEndGuideStep)step;
                name = index5.ToString();
                break;
            default:
                break;
        }

        m_TipsStrContent = name;
        // An unknown stage leaves name null, which also clears m_TipsStrContent, and the step
        // counts as not a dialog.
        if (name == null)
            return false;
        return name.StartsWith("Dialog");
    }

    //是否需要全屏显示的引导
    private bool IsFullScreenGuide(NewGuideStep guideType, byte step)
    {
        switch (guideType)
        {
            case NewGuideStep.TheGuideEnds:
                ETheEndGuideStep index5 = (ETheEndGuideStep)step;
                // Only the jump-button step of the end stage is shown full screen.
                if (index5 == ETheEndGuideStep.TheEndGuide_JumpBtn)
                {
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// 获取新手引导游戏机关节点
    /// </summary>
    public NewGuideDock GetGuideDock(NewGuideStep guideStep, byte step)
    {
        // Each stage casts the step to its own enum and indexes its own serialized table; unknown
        // stages return null.
        NewGuideDock dock = null;
        switch (guideStep)
        {
            case NewGuideStep.HaveADance:
                {
                    EHaveADanceStep index = (EHaveADanceStep)step;
                    if (m_HaveDanceDic != null)
                    {
                        dock = m_HaveDanceDic[index];
                    }
                }
                break;
            case NewGuideStep.Mall:
                {
                    EMallGuideStep index = (EMallGuideStep)step;
                    if (m_HaveDanceDic != null)
                    {
                        dock = m_MallGuideDic[index];
                    }
                }
                break;
            case NewGuideStep.Item_Bag:
                {
                    EItemBagGuideStep index = (EItemBagGuideStep)step;
                    if (m_HaveDanceDic != null)
                    {
                        dock = m_ItemBagGuide[index];
                    }
                }
                break;
            case NewGuideStep.Mishu:
                {
                    EMiShuGuideStep index = (EMiShuGuideStep)step;
                    if (m_HaveDanceDic != null)
                    {
                        dock = m_MiShuGuideDic[index];
                    }
                }
                break;
            case NewGuideStep.TheGuideEnds:
                {
                    ETheEndGuideStep index = (ETheEndGuideStep)step;
                    if (m_HaveDanceDic != null)
                    {
                        dock = m_EndgudieDic[index];
                    }
                }
                break;
            default:
                break;
        }

        return dock;
    }

    #region classes

    #region 舞会新手引导表

    /// <summary>
    /// Each stage has an empty KVP subclass and a Dic subclass that close the generic serializable
    /// types over that stage's step enum. This gives concrete types that Unity can serialize into
    /// the fields above.
    /// </summary>
    [System.Serializable]
    private class HaveDanceKVP : SerializableKVP<EHaveADanceStep, NewGuideDock>
    {

    }

    [System.Serializable]
    private class HaveDanceDic : SerializableDictionary<EHaveADanceStep, NewGuideDock, NewGuideMgr.HaveDanceKVP>
    {
    }
    #endregion

    #region 商城新手引导表

    [System.Serializable]
    private class MallGuideKVP : SerializableKVP<EMallGuideStep, NewGuideDock>
    {

    }

    [System.Serializable]
    private class MallGuideDic : SerializableDictionary<EMallGuideStep, NewGuideDock, NewGuideMgr.MallGuideKVP>
    {
    }
    #endregion

    #region 道具背包新手引导表

    [System.Serializable]
    private class ItemBagGuideKVP : SerializableKVP<EItemBagGuideStep, NewGuideDock>
    { }

    [System.Serializable]
    private class ItemBagGuideDic : SerializableDictionary<EItemBagGuideStep, NewGuideDock, NewGuideMgr.ItemBagGuideKVP>
    { }
    #endregion

    #region 米狮小秘新手引导表

    [System.Serializable]
    private class MiShuGuideKVP : SerializableKVP<EMiShuGuideStep,NewGuideDock>
    {}

    [System.Serializable]
    private class MiShuGuideDic : SerializableDictionary<EMiShuGuideStep,NewGuideDock,NewGuideMgr.MiShuGuideKVP> 
    { }
    #endregion

    #region 更多玩法引导

    [System.Serializable]
    private class EndGuideKVP :SerializableKVP<ETheEndGuideStep, NewGuideDock>
    { }

    [System.Serializable]
    private class EndGuideDic : SerializableDictionary<ETheEndGuideStep, NewGuideDock, NewGuideMgr.EndGuideKVP>
    { }
    #endregion

    #endregion


}
