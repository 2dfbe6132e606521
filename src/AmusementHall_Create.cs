/*
 * Room creation panel. InitCreate resets to the default name, an empty password, scene 0 and title
 * 1, and rebuilds the type list. Picking a type stores its scene and enables confirm only when
 * CanCreateRoom allows it. Confirm hands the fields to the control's RequestCreateRoom.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Common;

public class AmusementHall_Create : MonoBehaviour
{
	[SerializeField] private AmusementHall_Control m_Control;
	[SerializeField] private AmusementHall_TypeList m_TypeList;
	[SerializeField] private UIInput m_RoomName;
	[SerializeField] private UIInput m_InputPwd;

	[SerializeField] private UIGridElemDock m_Dock;

	int m_SceneID = 0;
	byte m_TitleID;

	[SerializeField] private UIImageButton m_goSureBtn;

	AmusementThemeCheck m_themeCheck = new AmusementThemeCheck();
	
	public void InitCreate()
	{
		m_RoomName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_InputPwd.text = string.Empty;

		m_SceneID = 0;
		m_TitleID = 1;

		m_TypeList.InitTypeList();
		m_Dock.Refresh();

	}


	private void OnClickRoomType(GameObject go)
    {
		if( go != null )
		{
			AmusementHall_TypeItem typeItem = go.GetComponent<AmusementHall_TypeItem>();
			if(typeItem != null)
			{
				m_SceneID = typeItem.m_SceneID;
				if(null != m_goSureBtn)
				{
					m_goSureBtn.isEnabled = CanCreateRoom(typeItem.m_SceneInfo);
				}
			}
		}
    }

	

	/// <summary>
	/// Theme scenes need a positive create-room power count; other scenes with a VIP rank need
	/// valid VIP at a level of at least that rank (rank 3 passes at level 3 or 4 and fails at 2);
	/// any other scene is allowed.
	/// </summary>
	bool CanCreateRoom(AmusementSceneData data)
	{
		bool res = true;
		if(m_themeCheck.IsThemeScene(data.m_SceneID))
		{
			res = (0 < m_themeCheck.GetHasPowerCount((EClothEffectPower.CreateRoom)));
		}
		else if(0 < data.m_vipRank)
		{
			res = VIPData.Instance.VIPInfo.m_bValid && !(VIPData.Instance.VIPInfo.m_nLevel < data.m_vipRank);
		}
		return res;
	}


    /// <summary>
    /// The panel stays open here; only cancel hides it and clears the type list.
    /// </summary>
    private void OnClickConfirmBtn()
    {
    	m_Control.RequestCreateRoom(m_SceneID, m_TitleID,m_RoomName.text, m_InputPwd.text);
    }
	
    private void OnClickCancelBtn()
    {
    	m_TypeList.ClearTypeList();
		gameObject.SetActive(false);
    }
}
