/*
 * Edits the note text for the friend currently selected in the option list. OK sends the new note
 * to the server only when it differs from the stored note, then stores it on the FriendInfo, asks
 * the controller object to rebuild the friend list and hides the panel.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Friend;

public class FriendUI_Notes : MonoBehaviour
{      
    [SerializeField]
    private UIInput FriendNotes;
    [SerializeField]
    private FriendUI_OptionList friendUI_OptionList;
    [SerializeField]
    private GameObject friendUI_Ctrl;

	public void setActiveTrue()
	{
		this.gameObject.SetActive(true);
	}

    public void setActiveFalse()
    {
		this.gameObject.SetActive(false);
	}

	public void setInputDefaltText( string text )
	{
		FriendNotes.text=text;
	}

	private void OnBtnCloseClickEvent()
	{
		this.gameObject.SetActive(false);
	}

    private void OnOKClickEvent()
	{
		// Any exception, such as no selected friend, shows an input-error tip box and logs it,
		// leaving the panel open.
		try
		{
			if( FriendNotes.text !=friendUI_OptionList.m_CurSelFriend.m_strNotes)
			{
				FriendMsgSender.SendReworkFriendNotesMsg(FriendNotes.text,friendUI_OptionList.m_CurSelFriend.m_nRoleID);
			}
			friendUI_OptionList.m_CurSelFriend.m_strNotes=FriendNotes.text;
			friendUI_Ctrl.SendMessage("InitList",FriendType.FriendList, SendMessageOptions.DontRequireReceiver);
			setActiveFalse();
		}
		catch(System.Exception e)
		{
			TipsBoxMgr.ShowOKTipsBox( SystemTips.GetTipsContent("Input Error"),null);
			Debug.LogError("Find player ID is Error! Becaus: "+e.ToString());	
        }
    }
		
	private void OnBtnCancelClickEvent()
	{
		this.gameObject.SetActive(false);
	}

}
