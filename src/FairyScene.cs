/*
 * Puts the main player, if there is one, into the World style on entering the scene, then yields
 * one frame so the entry coroutine ends on its next step.
 */
using System.Security;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class FairyScene : IScenceType
{
	public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
			mainPlayer.CurrentStyle = PlayerStyleType.World;
		
		yield return null;
	}

}
