/*
 * Copies the camera's rotation onto this object every frame, so the board faces the way the view
 * does.
 */
using UnityEngine;

//物品展示牌
public class BillBoard : MonoBehaviour {



	[SerializeField]
	private Camera m_camera;
	[SerializeField]
	private bool m_isFaceToPZ = true;
	
	void Update(){
		if(m_camera != null){
			var euler = m_camera.transform.eulerAngles;
			if(!m_isFaceToPZ){
				euler.y = 180 + euler.y;
			}
			this.transform.eulerAngles = euler;
		}
	}
}
