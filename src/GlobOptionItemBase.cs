/*
 * Base for one option button: ShowItem activates it with its button enabled or greyed out, and a
 * click reports the subclass's OptionType to the stored handler.
 */
using PrideLor.Client.Common;

public abstract class GlobOptionItemBase : UnityEngine.MonoBehaviour {
	[UnityEngine.SerializeField]
	private UIImageButton m_ImageButton;

	public abstract byte OptionType{get;}

	private Callback<byte> m_OnClickHandler;

	public void ShowItem(bool active, Callback<byte> onClickHandler)
	{
		m_OnClickHandler = onClickHandler;

		gameObject.SetActive(true);
		if(m_ImageButton != null)
		{
			m_ImageButton.isEnabled = active;
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	protected void OnClick()
	{
		if(m_OnClickHandler != null)
		{
			m_OnClickHandler(this.OptionType);
		}
	}
}
