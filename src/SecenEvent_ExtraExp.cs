/*
 * Shows an experience-gain effect with the event's amount over the title of the amusement player
 * the event names, and does nothing when that player or its title is absent.
 */
using UnityEngine;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;

public  class SecenEvent_ExtraExp : MonoBehaviour, ISceneEventHandle
{
	public void OnHandleEvent(AmusementEventParam param)
	{
		OnAddExtraExp(param as AmusementEventParam_ExtraExp);
	}

	public void OnAddExtraExp(AmusementEventParam_ExtraExp param)
	{
		PlayerBase player = AmusementData.GetAmusementPlayerById(param.m_RoleID);
		if (player != null)
		{
			if (player.RoleTitle != null)
			{
				player.RoleTitle.AddExpEffect(param.m_Exp);
			}
		}
	}
}
