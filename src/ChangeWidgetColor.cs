/*
 * PlayMaker action that sets the color of the target object's UIWidget, or white when the color
 * variable is None. With everyFrame off, it applies the color once on entry and finishes. With
 * everyFrame on, it reapplies the color each frame from OnUpdate, or from OnLateUpdate when
 * lateUpdate is set.
 */
using UnityEngine;


[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Tween)]
public class ChangeWidgetColor : HutongGames.PlayMaker.FsmStateAction
{
	[HutongGames.PlayMaker.RequiredFieldAttribute]
	public HutongGames.PlayMaker.FsmOwnerDefault gameObject;
	
	public HutongGames.PlayMaker.FsmColor color;
	public bool everyFrame = false;
	public bool lateUpdate = false;
	
	public override void Reset()
	{
		gameObject = null;
		color = null;
	}

	public override void OnEnter()
	{
		if (!everyFrame)
		{
			DoChangeWidgetColor();
			Finish();
		}
	}

	public override void OnUpdate()
	{
		if (!lateUpdate)
		{
			DoChangeWidgetColor();
		}
	}

    public override void OnLateUpdate()
    {
        if (lateUpdate)
        {
            DoChangeWidgetColor();
        }
        if (!everyFrame)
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
		// A None variable gives white, not the widget's current color.
		if (color.IsNone)
		{
			image.color = Color.white;
		}
		else
		{
			image.color = color.Value;
		}
	}
}
