/*
 * Starts a TalkingData analytics session in Start with a fixed channel ID and ends it in
 * OnDestroy. It quits the application while Escape is held, and its other lifecycle callbacks only
 * write log lines.
 */
using UnityEngine;

public class TalkingDataScript : MonoBehaviour {
		void Start () {
				Debug.Log ("start...!!!!!!!!!!");
				/**
				 * 初始化talkingData框架，应用启动时的第一个调用，不要在此函数之前调用其他API函数。
				 * @param appId      应用ID，可在talkingData官网申请，不能为空。
				 * @param channelId  渠道ID，可为空，为空则设置为默认值 "Default"
				 */
				TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "appstore");
				
				
		}
		
		void Update () {
				if (Input.GetKey(KeyCode.Escape))
						Application.Quit();
		}
		
		void OnDestroy () {
				TalkingDataGA.OnEnd();
				Debug.Log ("onDestroy");
		}
		
		void Awake(){
				Debug.Log ("Awake");
		}
		
		void OnEnable(){
				Debug.Log ("OnEnable");
		}
		
		void OnDisable(){
				Debug.Log ("OnDisable");
		}
}
