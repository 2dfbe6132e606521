/*
 * PlayMaker action that writes a string variable into the UILabel on the target object once on
 * entry, then finishes. Any missing piece along the way leaves the label unchanged.
 */
using UnityEngine;
using HutongGames.PlayMaker;
/// <summary>
/// 设置Lable显示的文本
/// </summary>
[ActionCategory(ActionCategory.Text)]
public class SetLabelText : FsmStateAction
{
	[CheckForComponent(typeof(UILabel))]
    [Tooltip("The GameObject with an UILable component.")]
    [RequiredField]
    public FsmOwnerDefault gameObject;

    [Tooltip("The text replace")]
    public FsmString text;

    public override void Reset()
    {
        gameObject = null;
        text = null;

    }

    public override void OnEnter()
    {
        DoSetLabelText();

        Finish();
    }

    void DoSetLabelText()
    {
        // A null field, a missing object or a missing UILabel each end the call quietly, and
        // Finish in OnEnter still runs.
        if (gameObject == null || text == null)
        {
            return;
        }
        GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
        if (go == null)
        {
            return;
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        label.text = text.Value;
    }
}
