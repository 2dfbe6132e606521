/*
 * Exposes the player stand points assigned in the inspector through the IStandPlayerPosition
 * property.
 */
using UnityEngine;
using PrideLor.Client.Common;

//带玩家点构成的定位
[System.Serializable]
public class StandPlayerPosition : IStandPlayerPosition{
	public Transform[] m_PlayerPosition;
	public Transform[] PlayerPosition{
		get { return m_PlayerPosition; }
	}
}
