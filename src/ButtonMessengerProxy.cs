/*
 * Forwards the click, drag and press messages this object receives to another object through
 * SendMessage, passing the drag delta or the press state along.
 */
using UnityEngine;

public class ButtonMessengerProxy : MonoBehaviour {

	[SerializeField]
	private GameObject mTarget;

	void OnClick(){
		if(mTarget != null){
			mTarget.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag(Vector2 delta){
		if(mTarget != null){
			mTarget.SendMessage("OnDrag",delta,SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnPress(bool pressed){
		if(mTarget != null){
			mTarget.SendMessage("OnPress",pressed,SendMessageOptions.DontRequireReceiver);
		}
	}

}
