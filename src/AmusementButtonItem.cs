/*
 * A button that carries a configured AmusementOption, ViewCard by default, and is turned on or off
 * through IsEnable, which looks up its UIImageButton on first use.
 */
using UnityEngine;

public class AmusementButtonItem : MonoBehaviour {

	UIImageButton m_ImageButton;

	[SerializeField]
	AmusementOption m_ItemAmusementOption = AmusementOption.ViewCard;

	public AmusementOption ItemAmusementOption {
		get {
			return m_ItemAmusementOption;
		}
	}

	public bool IsEnable {
		set {
			if (m_ImageButton == null) {
				m_ImageButton = gameObject.GetComponent<UIImageButton> ();
			}
			
			if (null != m_ImageButton) {
				m_ImageButton.isEnabled = value;
			}
		}
	}
}
