/*
 * Holds m_StroyType, byte zone and stage IDs, a source UIWnd and a LanternZoneWndParam, with no
 * behavior.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;

public class LanternStroyWndParam
{
	public byte m_StroyType;
	public byte m_ZoneID;
	public byte m_StageID;
	public UIWnd m_UIFrom;
	public LanternZoneWndParam m_Param;
	
}
