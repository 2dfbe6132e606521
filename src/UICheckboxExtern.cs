/*
 * Toggles a checked state and shows it through widget alpha, optional colour tweens, animations
 * and label effect colours. Start applies startsChecked instantly, unless a Set call came before
 * Start. Clicks and the three Checked setters all go through Set. Set unchecks the other
 * checkboxes under the same radio root, then updates visuals and sends functionName to
 * eventReceiver with the new state.
 */
using UnityEngine;

/// <summary>
/// Checkbox that shows or fades widgets, plays animations, recolours label effects and notifies a receiver when its checked state changes.
/// </summary>

public class UICheckboxExtern : MonoBehaviour
{
	/// <summary>
	/// Points at the checkbox whose message is being sent, so the receiver can tell which one
	/// changed.
	/// </summary>
	static public UICheckboxExtern current;

	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public Transform radioButtonRoot;
	
	//------------------------------------------- All------------------------------
	public UIWidget[] checkSprite;//选中时出现的widget
	public UIWidget[] uncheckWidget;//未选中时出现的widget
	public float uncheckAlpha = 0f;//未选中时的alpha
	public Animation[] checkAnimation;//选中时的动画，
	public bool startsChecked = true;//刚处于激活时是否处于flag = true
	public float checkAlpha = 1f;//选中时的alpha
	public bool needTweenColor = true;
	//-------------------------------------------TextColor发生变化时-----------------------------------
	public bool needActiveEffectColor = false;
	public UILabel[] needEffectColorlabels;
	public Color[] activiteEffectColor;
	/// <summary>
	/// Effect colours as they were in Awake, put back on the labels when the box is unchecked.
	/// </summary>
	private Color[] labelInitColor;
	bool mStarted = false;
	/// <summary>
	/// False until the first Set, so the first call is applied even when the state matches
	/// mChecked's default of false.
	/// </summary>
	bool mHasSync = false;
	bool mChecked = false;
	public bool mIgnoreStart = false;
	public bool optionCanBeNone = false;

	/// <summary>
	/// Whether the checkbox is checked.
	/// </summary>

	public bool isChecked { get { return mChecked; } }

	/// <summary>
	/// Set the initial state.
	/// </summary>

	void Awake ()
	{
		// Widgets get their starting alpha in Awake, before Start runs Set.
		float checkWidgetAlp = startsChecked ? checkAlpha : uncheckAlpha;
		AlphaCheckSprite(checkWidgetAlp);
		if (needActiveEffectColor && needEffectColorlabels != null) {
			int count = needEffectColorlabels.Length;
			labelInitColor = new Color[count];
			for (int index = 0; index < count; index++) {
				labelInitColor [index] = needEffectColorlabels [index].effectColor;
			}
		}
	}

	/// <summary>
	/// Set the initial state of the checkbox.
	/// </summary>

	void Start ()
	{
		mStarted = true;
		if (!mIgnoreStart) {
			// Because mHasSync is still false, this first Set always runs in full and sends the
			// message.
			Set (startsChecked, true);
		}
	}

	/// <summary>
	/// Check or uncheck on click.
	/// </summary>

	void OnClick ()
	{
		if (enabled) {
			if (needTweenColor) {
				CheckedGradually = !isChecked;
			} else {
				CheckedInstantly = !isChecked;
			}
		}
	}

	/// <summary>
	/// Set the checkbox state, optionally with an instant transition (no animation).
	/// </summary>

	void Set (bool state, bool instant, bool sendMsg = true)
	{
		if (!mStarted) {
			// A state set before Start is kept, and Start will not overwrite it with
			// startsChecked.
			mIgnoreStart = true;
		}
		if (!mHasSync || mChecked != state) {
			mHasSync = true;

			// Radio buttons should have them grouped if they want to be mutually exclusive
			if (radioButtonRoot != null && state) {
				UICheckboxExtern[] cbs = radioButtonRoot.GetComponentsInChildren<UICheckboxExtern> (true);
                
				for (int i = 0, imax = cbs.Length; i < imax; ++i) {
					UICheckboxExtern cb = cbs [i];                    
					if (cb != this && cb.radioButtonRoot == radioButtonRoot) {
						// Siblings are unchecked with the same instant flag and send their own
						// messages. Passing false means they do not recurse into the group again.
						cb.Set (false, instant);
					}
				}
			}
            
			mChecked = state;
			float widgetAlpha = mChecked ? checkAlpha : uncheckAlpha;
			if (instant) {
				AlphaCheckSprite (widgetAlpha);
			} else {
				TweenCheckSprite (widgetAlpha);
			}
			if (sendMsg && eventReceiver != null && !string.IsNullOrEmpty (functionName)) {
				current = this;
				eventReceiver.SendMessage (functionName, mChecked, SendMessageOptions.DontRequireReceiver);
			}
			if (checkAnimation != null) {
				AnimationOrTween.Direction dir = state ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;

				for (int i = 0; i < checkAnimation.Length; ++i) {
					if (checkAnimation [i] != null) {
						ActiveAnimation.Play (checkAnimation [i], dir);
					}
				}
			}
			if (needActiveEffectColor) {
				for (int index = 0; index < needEffectColorlabels.Length; index++) {
					if (state) {
						// A label whose index has no matching active colour keeps its current
						// effect colour when the box is checked.
						if (activiteEffectColor.Length > index) {
							needEffectColorlabels [index].effectColor = activiteEffectColor [index];
						}
					} else {
						needEffectColorlabels [index].effectColor = labelInitColor [index];
					}
                    
				}
			}
		}
	}
	/// <summary>
	/// Alpha the check sprite.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	void AlphaCheckSprite (float alpha)
	{
		if (checkSprite != null) {
			for (int i = 0; i < checkSprite.Length; i++) {
				if (checkSprite [i] != null) {
					checkSprite [i].alpha = alpha;
				}
			}
		}
		if (uncheckWidget != null) {
			// Unchecked widgets get the inverse alpha. For example, alpha 1 gives them 0, and
			// alpha 0 gives them 1.
			alpha = Mathf.Clamp01 (1f - alpha);
			for (int i = 0; i < uncheckWidget.Length; i++) {
				if (uncheckWidget [i] != null) {
					uncheckWidget [i].alpha = alpha;
				}
			}
		}
	}

	void TweenCheckSprite (float alpha)
	{
		if (checkSprite != null) {
			for (int i = 0; i < checkSprite.Length; i++) {
				if (checkSprite [i] != null) {
					Color colorTo = checkSprite [i].color;
					colorTo.a = alpha;
					// Only alpha changes, and the fade takes 0.2 seconds.
					TweenColor.Begin (checkSprite [i].gameObject, 0.2f, colorTo);
				}
			}
		}
		if (uncheckWidget != null) {
			alpha = Mathf.Clamp01 (1f - alpha);
			for (int i = 0; i < uncheckWidget.Length; i++) {
				if (uncheckWidget [i] != null) {
					Color colorTo = uncheckWidget [i].color;
					colorTo.a = alpha;
					TweenColor.Begin (uncheckWidget [i].gameObject, 0.2f, colorTo);
				}
			}
		}
	}

	public bool CheckedGradually { 
		set {
			// After Start, a radio-group member cannot be unchecked directly unless
			// optionCanBeNone is set. Checking is always allowed.
			if (radioButtonRoot == null || value || (!mStarted || optionCanBeNone))
				Set (value, false, true);
		}
	}

	public bool CheckedInstantly { 
		set {
			if (radioButtonRoot == null || value || (!mStarted || optionCanBeNone))
				Set (value, true, true);
		}
	}

	/// <summary>
	/// Same as CheckedGradually, but no message is sent to eventReceiver.
	/// </summary>
	public bool CheckedWithoutSendMsg {
		set {
			if (radioButtonRoot == null || value || (!mStarted || optionCanBeNone)) {
				Set (value, false, false);
			}
		}
    
	}
}
