/*
 * Tweens the fill amount of a Filled UISprite on the same object from one value to another. Awake
 * caches the sprite only when it is of Filled type, and the fillAmount property reads and writes
 * through that cache. Begin seeds the tween with the current fill as its start, and OnUpdate
 * interpolates between the two values each tick.
 */
using UnityEngine;

public class TweenFilledSprite : UITweener
{
	public float from = 1f;
	public float to;
	private UISprite m_Sprite;
	
	public float fillAmount
	{
		get
		{
			if (null != m_Sprite)
			{
				if (m_Sprite.type == UISprite.Type.Filled)
					return m_Sprite.fillAmount;
				else
					UnityEngine.Debug.LogWarning("TweenFilledSprite.fillAmount.get m_Sprite.type is not UISprite.Type.Filled");
			}
			return 0f;
		}
		set
		{
			if (null != m_Sprite && m_Sprite.type == UISprite.Type.Filled)
				m_Sprite.fillAmount = value;
		}
	}

	void Awake ()
	{
		if (null == m_Sprite)
		{
			// Any sprite that is not Filled is dropped here, so later the getter returns 0 and the
			// setter does nothing.
			m_Sprite = GetComponent<UISprite>();
			if (null == m_Sprite || m_Sprite.type != UISprite.Type.Filled)
				m_Sprite = null;
		}
	}

	static public TweenFilledSprite Begin (GameObject go, float duration, float fillAmount)
	{
		TweenFilledSprite comp = null;
		if (null != go)
		{
			comp = UITweener.Begin<TweenFilledSprite>(go, duration);
			if (null != comp)
			{
				// The tween starts from the sprite's present fill, so it moves on from where it is
				// now rather than jumping first.
				comp.from = comp.fillAmount;
				comp.to = fillAmount;
				if (duration <= 0f)
				{
					// With no duration the end value is applied at once and the tweener is
					// switched off.
					comp.Sample(1f, true);
					comp.enabled = false;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("TweenFilledSprite.Begin comp can not be null");
			}
		}
		return comp;
	}

	/// <summary>
	/// For example, from 1 and to 0 at factor 0.25 give a fill of 0.75.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { fillAmount = Mathf.Lerp(from, to, factor); }
}
