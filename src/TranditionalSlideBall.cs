/*
 * Forwards NGUI press, release and drag callbacks on this ball as events to targetFSM.
 */
using UnityEngine;

public class TranditionalSlideBall : MonoBehaviour {
	public PlayMakerFSM targetFSM;
	
	void OnPress(bool bPressed) {
		if (bPressed)
			targetFSM.SendEvent("OnHeadPress");
		else
			targetFSM.SendEvent("OnDrop");
	}
	
	void OnDrag() {
		targetFSM.SendEvent("OnDrag");
	}
}
