/*
 * Input dialog that shows a text field with optional title, explanation and hint. It passes the
 * entered text and a caller data object to a callback on OK. Cancel hides it, and hiding drops the
 * callback and data so a later OK cannot reach an old caller.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class GlobInputCtrl : MonoBehaviour 
{
	[SerializeField]
	private UIInput m_Input;
	
	[SerializeField]
	private UILabel m_LblTitle;
	
	[SerializeField]
	private UILabel m_LblExplain;
	
	public bool IsShow
	{
		// Write-only: false also clears the stored callback and data.
		set{
			gameObject.SetActive(value);
			if(!value)
			{
				m_OnClickOk = null;
				m_ObjData = null;
			}
		}
	}
	
	public string Title
	{
		set{
			if(m_LblTitle != null)
			{
				m_LblTitle.text = value;
			}
		}
	}
	
	public string Explain
	{
		set{
			if(m_LblExplain != null)
			{
				m_LblExplain.text = value;
			}
		}
	}
	
	public string Hint
	{
		set{
			if(m_Input != null)
			{
				m_Input.defaultText = value;
			}
		}
	}
	
	public bool IsPassword
	{
		set{
			if(m_Input != null)
			{
				m_Input.isPassword = value;
			}
		}
	}
	
	private Callback<string, object> m_OnClickOk;
	private object m_ObjData;
	
	public void ShowInput(Callback<string, object> onClickOk, object data)
	{
		ShowInput(null, onClickOk, data);
	}
	
	public void ShowInput(string input, Callback<string, object> onClickOk, object data)
	{
		// Text is set before the dialog is shown; the one-argument ShowInput passes null to clear
		// any earlier text.
		m_Input.text = input;
		IsShow = true;
		m_OnClickOk = onClickOk;
		m_ObjData = data;
	}
	
	/// <summary>
	/// OK does not hide the dialog; the callback must set IsShow false itself if it should close.
	/// </summary>
	private void OnClickOk()
	{
		if(m_OnClickOk != null && m_Input != null)
		{
			m_OnClickOk(m_Input.text, m_ObjData);
		}
	}
	
	private void OnClickCancel()
	{
		IsShow = false;
	}
	
}
