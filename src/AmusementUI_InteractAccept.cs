/*
 * A confirm box that shows yes, no and content text, then calls the supplied callback with true or
 * false and hides itself. When a countdown is asked for, Update counts down in whole seconds and
 * answers false once the time runs out.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class AmusementUI_InteractAccept : MonoBehaviour {
	[SerializeField]
	private UILabel m_LabelYes;

	[SerializeField]
	private UILabel m_LabelNo;

	[SerializeField]
	private UILabel m_LabelTitle;

	[SerializeField]
	private UILabel m_LabelContent;

	private Callback<bool> m_PressCallback;

	private bool m_IsShowCountDownTime = false;
	private string m_NoTips;
	private float m_IntervalDuration = 0f;
	private float m_Interval = 0f;
	private void Update() {
		if(m_IsShowCountDownTime) {
			m_Interval += Time.deltaTime;
			// Seconds are counted by adding up deltaTime. The leftover fraction is dropped on
			// reset, so each tick takes at least one second.
			if( m_Interval >= 1.0f) {
				m_IntervalDuration --;
				m_Interval = 0;
				// The no text is a format string that receives the remaining seconds; a 10-second
				// start shows 9, 8 and so on down to 0.
				m_LabelNo.text = string.Format (m_NoTips, m_IntervalDuration);
				if(m_IntervalDuration <= 0) {
					ReturnCallBack(false);
					m_IsShowCountDownTime = false;
				}
			}
		}
	}

	public void InitUIView (string yesTips, string notips, string content, bool isShowCountDown, float countDownTime, Callback<bool> callback)
	{
		gameObject.SetActive (true);
		m_LabelYes.text = yesTips;
		m_NoTips = notips;
		m_LabelContent.text = content;
		m_IsShowCountDownTime = isShowCountDown;
		m_IntervalDuration = countDownTime;
		m_LabelNo.text = string.Format (m_NoTips, countDownTime);
		m_PressCallback = callback;
	}

	void ReturnCallBack(bool value) {
		if(m_PressCallback != null) {
			m_PressCallback(value);
		}
		gameObject.SetActive (false);
	}

	void OnClickNo() {
		ReturnCallBack (false);
	}

	void OnClickYes() {
		ReturnCallBack (true);
	}
}
