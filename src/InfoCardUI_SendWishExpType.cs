/*
 * Currency toggle for the wish panel: it holds the currency type byte used as a good-map key, sets
 * its label, and shows the label white when checked and light cyan otherwise.
 */
using UnityEngine;

public class InfocardUI_SendWishExpType : MonoBehaviour
{
	[SerializeField]
	private UILabel m_ExpType;
	
	private byte m_Type;
	
	public byte Type
	{
		get
		{
			return m_Type;
		}
		set
		{
			m_Type = value;
		}
	}
	
	public void SetLabel(string str)
	{
		m_ExpType.text = str;
	}

	public void SetChecked(bool bCheck)
	{
		if (bCheck)
		{
			this .m_ExpType.color = Color.white ;
		}
		else
		{
			Color color = new Color(105 / 255f, 249 / 255f, 1, 1);
			this .m_ExpType.color = color ;
		}
	}
}
