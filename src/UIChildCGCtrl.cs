/*
 * The child CG window. On Awake it finds the ChildCGBehaviour on the current scene behaviour and
 * gives it the white overlay widget. Its close button asks that behaviour to finish the CG.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class UIChildCGCtrl : UIWnd
{
    [SerializeField]
    private UIWidget m_White;
    // -------------------- 成员变量 -------------------
    private ChildCGBehaviour m_CGBehaviour;

    // --------------------- 属性 ----------------------
    public override UIFlag  UIID 
    { 
        get 
        {
            return UIFlag.ui_child_cg;
        }
    }
    //--------------------- 界面响应 -------------------
    protected override void Awake()
    {
        base.Awake();
        SceneBehaviourBase behaviourBase = CSceneBehaviour.Current;
        // If there is no current scene behaviour, or it has no ChildCGBehaviour, the reference
        // stays null. An error is then logged and the close button does nothing.
        m_CGBehaviour = behaviourBase != null ? behaviourBase.GetComponent<ChildCGBehaviour>() : null;

        if(m_CGBehaviour != null)
        {
            m_CGBehaviour.SetWhite(m_White);
        }
        else
        {
            Debug.LogError("UIChildCGCtrl.Awake m_CGBehaviour can not be null");
        }
    }
    private void OnClickClose()
    {
        if (m_CGBehaviour != null)
        {
            m_CGBehaviour.FinishCG();
        }
    }
}
