/*
 * PlayMaker action that sets only the alpha of the target object's UIWidget color and keeps its
 * red, green and blue. Timing comes from two FsmBool values. With everyFrame off, it applies once
 * on entry and finishes. With everyFrame on, it repeats each frame from OnUpdate, or from
 * OnLateUpdate when lateUpdate is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;
/// <summary>
/// 设置透明度 
/// </summary>
[ActionCategory(ActionCategory.Tween)]
public class SetWidgetAlpha : FsmStateAction
{
	[CheckForComponent(typeof(UIWidget))]
    [Tooltip("The GameObject with an UIWidget Alpha.")]
    [RequiredField]
    public FsmOwnerDefault gameObject;
	public FsmFloat colorAlpha ;
	public FsmBool everyFrame;
    public FsmBool lateUpdate;

    public override void Reset()
    {
        gameObject = null;
        // The reset alpha of 0 makes the widget fully transparent.
        colorAlpha = 0.0f;
    }

    public override void OnEnter()
    {
        if (!everyFrame.Value)
        {
            DoChangeWidgetColor();
            Finish();
        }
    }

    public override void OnUpdate()
    {
        if (!lateUpdate.Value)
        {
            DoChangeWidgetColor();
        }
    }

    public override void OnLateUpdate()
    {
        if (lateUpdate.Value)
        {
            DoChangeWidgetColor();
        }
        if (!everyFrame.Value)
        {
            Finish();
        }
    }

    void DoChangeWidgetColor()
    {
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

        // Color is a struct, so the alpha is changed on a copy, and the copy is then assigned back
        // to the widget.
        var c = image.color;
        c.a = colorAlpha.Value;
        image.color = c;
    }
}
