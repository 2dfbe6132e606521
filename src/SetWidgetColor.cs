/*
 * PlayMaker action that assigns a color to the target object's UIWidget. It always applies the
 * color once on entry. With everyFrame off it then finishes. With everyFrame on, it keeps
 * reapplying the color from OnUpdate every frame, so the widget follows a changing color variable.
 */
using UnityEngine;
using HutongGames.PlayMaker;
/// <summary>
/// 设置颜色
/// </summary>
[ActionCategory(ActionCategory.Text)]
public class SetWidgetColor : FsmStateAction
{
	[CheckForComponent(typeof(UIWidget))]
    [Tooltip("The GameObject with an UILable Color.")]
    [RequiredField]
    public FsmOwnerDefault gameObject;

    [Tooltip("The text replace")]
    public FsmColor color;
    public bool everyFrame;

    public override void Reset()
    {
        gameObject = null;
		// The color defaults to white, applied once.
		color=Color.white;
        everyFrame = false;

    }

    public override void OnEnter()
    {
        DoSetLabelText();
        if (!everyFrame)
        {
            Finish();
        }

    }

    void DoSetLabelText()
    {
        if (gameObject == null)
        {
            return;
        }
        GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
        if (go == null)
        {
            return;
        }

        var image = go.GetComponent<UIWidget>();
        if (image == null)
        {
            return;
        }
        image.color = color.Value;
    }

    /// <summary>
    /// This runs only while everyFrame has left the state unfinished.
    /// </summary>
    public override void OnUpdate()
    {
        DoSetLabelText();
    }
}
