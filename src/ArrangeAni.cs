/*
 * Flies an icon from a screen position to a target point, then retracts its content panel after a
 * delay. Show places the icon and starts the move and scale tweens. OnArrangeEnd arms a timer that
 * Update checks each frame, and Update calls Hide once when the timer expires. OnTweenEnd resets
 * the target's scale and deactivates the content, while mInTweenTarget keeps the target's pulse
 * from restarting while one is running.
 */
using UnityEngine;

using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class ArrangeAni : MonoBehaviour
{
	[SerializeField]
	private UITexture	m_IconTexture;
	[SerializeField]
	private GameObject	m_Content;
	
	[SerializeField]
	private Transform	m_TargetPos;
	
	[SerializeField]
	private TweenPosition	m_TweenPos;
	[SerializeField]
	private TweenScale		m_TweenScale;
	
	[SerializeField]
	private TweenPosition	m_ContentTween;
	
	[SerializeField]
	private TweenScale		m_TargetTweenScale;

	[SerializeField]
	private Camera m_Camera;

	/// <summary>
	/// Set by OnArrangeEnd and cleared by Update after Hide, so Hide fires once per arrangement.
	/// </summary>
	private bool mArrangeEnd;
	
	private bool mInTweenTarget;
	
	private float mBeginHideTime;
	[SerializeField]
	private float mHideTime = 2f;

	public void Init()
	{
		m_Content.SetActive(false);
		m_Content.transform.localPosition = m_ContentTween.to;
	}
	
	/// <summary>
	/// Does nothing when the texture is not already available from IconLoader.
	/// </summary>
	public void Show(Vector3 screenPos, string texName)
	{
		Texture texture = IconLoader.GetTexture(texName);
		
		if(texture != null)
		{
			m_TweenPos.enabled = false;
			m_TweenScale.enabled = false;
			m_ContentTween.enabled = false;
			
			m_Content.SetActive(true);
			
			// The content starts at the tween's from point, the reverse of Init, which parks it at
			// to.
			m_Content.transform.localPosition = m_ContentTween.from;
			
			m_IconTexture.mainTexture = texture;
			m_IconTexture.cachedTransform.localScale = CommonFunc.GetTextureScale(texture);
			
			m_IconTexture.gameObject.SetActive(true);
			
			m_TweenScale.from = m_IconTexture.cachedTransform.localScale;
			
			// The camera converts the screen point to world space, then z is zeroed in local space
			// so the icon stays on the UI plane.
			m_IconTexture.cachedTransform.position = m_Camera.ScreenToWorldPoint(screenPos);
			
			Vector3 localPos = m_IconTexture.cachedTransform.localPosition;
			localPos.z = 0;
			m_IconTexture.cachedTransform.localPosition = localPos;
			
			m_TweenPos.from = localPos;
			m_TweenPos.to = m_TargetPos.localPosition;
			
			mArrangeEnd = false;
			
			m_TweenPos.Reset();
			m_TweenPos.Play(true);
			
			m_TweenScale.Reset();
			m_TweenScale.Play(true);
			
			// The target pulses only if it is not already pulsing and its scale is not already at
			// the tween's end value.
			if(!mInTweenTarget &&
				m_TargetTweenScale.transform.localScale != m_TargetTweenScale.to)
			{
				mInTweenTarget = true;
				
				m_TargetTweenScale.Reset();
				m_TargetTweenScale.Play(true);
			}
		}
	}
	
	public void Hide()
	{
		m_IconTexture.mainTexture = null;
		m_IconTexture.gameObject.SetActive(false);
		
		m_ContentTween.Reset();
		m_ContentTween.Play(true);
	}
	
	void Update()
	{
		if(mArrangeEnd && mBeginHideTime < Time.time)
		{
			Hide();
			
			mArrangeEnd = false;
		}
	}
	
	void OnTweenEnd()
	{
		mInTweenTarget = false;
		// Restores the target to its starting scale, so the next Show sees a difference and can
		// pulse again.
		m_TargetTweenScale.transform.localScale = m_TargetTweenScale.from;
		
		m_Content.SetActive(false);
	}
	
	void OnArrangeEnd()
	{
		// For example, a call at 10 s with mHideTime 2 gives a deadline of 12 s, and Update hides
		// on the first frame after that.
		mBeginHideTime = Time.time + mHideTime;
		mArrangeEnd = true;
	}
}
