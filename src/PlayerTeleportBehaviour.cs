/*
 * When a collider whose transform carries a Rigidbody enters the trigger, it packs that transform
 * and the destination into a TeleportParam and sends it by name to the target object.
 */
using UnityEngine;

public class TeleportParam{
	public Transform m_Player;//玩家
	public Transform m_Trans;//传送的位置
}

//传送器
public class PlayerTeleportBehaviour : MonoBehaviour {

	[SerializeField]
	private Transform m_Trans;//传送到的位置

	[SerializeField]
	private GameObject m_Target;//目标

	[SerializeField]
	private string m_FunctionName = "OnPlayerTeleport";//消息回调名

	void OnTriggerEnter(Collider other){
		Rigidbody rigidbody = other.transform.GetComponent<Rigidbody>();
		if(rigidbody != null){
			//写入参数
			var param = new TeleportParam();
			param.m_Player = rigidbody.transform;
			param.m_Trans = m_Trans;
			m_Target.SendMessage(m_FunctionName, param,SendMessageOptions.DontRequireReceiver);
		}
	}
}
