/*
 * Keeps static registries that tie each registered player to its child and to the coroutine
 * building that child, and drives the child's lifecycle. Creation either sends a request by role
 * ID or, with child data at hand, starts a coroutine. That coroutine builds the child object,
 * registers it, parents it under the player, waits for physics setup, then applies layer, stance
 * and left or right position. Removal paths stop any pending build before destroying the child,
 * and cloth refreshes compare outfit slots against new data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.SystemSetting;

public class ChildManager
{
	/// <summary>
	/// Maps each player to its attached child; AddChildToManager fills it and the remove methods
	/// clear it.
	/// </summary>
	private static Dictionary<NewPlayer, NewChild> m_ChildDic = new Dictionary<NewPlayer, NewChild>();
	/// <summary>
	/// Players registered through AddPlayerToManager; creation, stopping and style calls act only
	/// on players found here.
	/// </summary>
	private static List<NewPlayer> m_PlayerList = new List<NewPlayer>();
	/// <summary>
	/// Maps each player to its still-running creation coroutine so StopChildCreat can stop it; the
	/// coroutine removes its own entry when it finishes.
	/// </summary>
	private static Dictionary<NewPlayer, IEnumerator> m_CoroutineDic = new Dictionary<NewPlayer, IEnumerator>();
	
	/// <summary>
	/// Returns every registered player whose RoleAttr.RoleID matches and skips players without
	/// RoleAttr; the list is empty, never null, when none match, and it can hold several entries.
	/// </summary>
	public static List<NewPlayer> GetNewPlayByID (uint playID)
	{
		List<NewPlayer> newPlayList = new List<NewPlayer>();
		for (int i = 0; i < m_PlayerList.Count; ++i) {
			if (m_PlayerList [i].RoleAttr != null && playID == m_PlayerList [i].RoleAttr.RoleID)
			    newPlayList.Add(m_PlayerList [i]);
		}
		return newPlayList;
	}
	
	public static void CreatChildByMsg (ChildAttr getChildInfo, PlayerBase curPlayer, GameLayer layerType, ChildStageState state, bool creatTitle, bool isLeft)
	{
		for (int i = 0; i < m_PlayerList.Count; ++i) {
			if (curPlayer == m_PlayerList [i]) {
				// Unity runs a coroutine synchronously up to its first yield, and
				// CreatNewChildModel registers the child before that point, so a second call for
				// the same player is skipped by this check.
				if (!m_ChildDic.ContainsKey(m_PlayerList [i])) {
				   	IEnumerator itor = CreatNewChildModel (getChildInfo, m_PlayerList [i], layerType, state, creatTitle, isLeft);
					if (!m_CoroutineDic.ContainsKey(m_PlayerList[i])) {
						m_CoroutineDic.Add(m_PlayerList[i], itor);
					} else {
						m_CoroutineDic[m_PlayerList[i]] = itor;
					}
					MainCoroutine.mainCoroutine.StartCoroutine(itor);
				}
				break;
			}
		}
	}

	public static void AddPlayerToManager (NewPlayer newPlayer)
	{
		if (newPlayer == null)
			return;
		m_PlayerList.Add (newPlayer);
	}
	
	public static void RemovePlayerFromManager (NewPlayer newPlayer)
	{
		if (newPlayer == null)
			return;
		// This must run before the list removal below, because StopChildCreat only finds players
		// that are still in m_PlayerList.
		StopChildCreat (newPlayer);
		m_PlayerList.Remove(newPlayer);
		
		if (!m_ChildDic.ContainsKey (newPlayer)) {
			return;
		}
		NewChild newChild = m_ChildDic [newPlayer];
		m_ChildDic.Remove(newPlayer);
		
		if (newChild == null)
			return;
		newChild.DestroyChildObj ();
	}
	
	public static void AddChildToManager (NewChild newChild, NewPlayer curPlayer)
	{
		if (curPlayer != null) {
			if (m_ChildDic.ContainsKey (curPlayer)) {
				m_ChildDic [curPlayer] = newChild;
			} else {
				m_ChildDic.Add (curPlayer, newChild);
			}
			
			if (curPlayer.BringChild != null) {
				Debug.LogError ("ChildManager.AddChildToManager newChild already contain child:" + curPlayer.BringChild, curPlayer.BringChild);
			}
			curPlayer.BringChild = newChild;
		}
	}
	
	public static void RemoveChildFromManager (NewChild newChild)
	{
		NewPlayer player = null;
		foreach ( NewPlayer temPlayer in m_ChildDic.Keys) {
			if (newChild == m_ChildDic [temPlayer]) {
				player = temPlayer;
				break;
			}
		}
		
		// The removal happens after the loop because changing the dictionary while enumerating its
		// Keys would throw.
		if (player != null) {
			player.BringChild = null;
			if (m_ChildDic.ContainsKey (player)) {
				m_ChildDic.Remove (player);
			}
		}
	}
	
	public static void CreatNewChild (PlayerBase newPlayer)
	{
		// Does nothing while the child feature switch is off; otherwise it only sends a request
		// carrying the player's role ID and builds nothing here.
		if (!SystemManager.SysMgr.GetFunctionState( FunctionSwitch.Child )) 
		{
			return;
		}

		if (newPlayer != null && newPlayer.RoleAttr != null) {
			MsgSender.SendMsg<GameMsg_C2S_GetChildByParentID>(delegate(GameMsg_C2S_GetChildByParentID msg){
				if (msg != null) {
					msg.m_PlayerID = newPlayer.RoleAttr.RoleID;				
				}
			},GameMsgType.MSG_S2C_GetChildByParentIDRes);
		}
	}

	public static void CreatMainPlayChild(PlayerBase curPlayer, GameLayer layerType) 
	{
		if (!SystemManager.SysMgr.GetFunctionState( FunctionSwitch.Child )) 
		{
			return;
		}
		
		if (curPlayer != null && curPlayer.RoleAttr != null) {
            uint playID = curPlayer.RoleAttr.RoleID;
			// If data is cached for the child this role brought out, the child is built at once in
			// the Normal stage, without a title and at the right-hand position; otherwise a
			// request is sent as in CreatNewChild.
			ChildAttr cdAttr = ChildData.GetAttrByBringOutID(playID);
			if(cdAttr != null)
			{
				CreatChildByMsg(cdAttr, curPlayer, layerType, ChildStageState.Normal, false, false);
			}
			else
			{
				MsgSender.SendMsg<GameMsg_C2S_GetChildByParentID>(delegate(GameMsg_C2S_GetChildByParentID msg){
					if (msg != null) {
						msg.m_PlayerID = playID;			
					}
				},GameMsgType.MSG_S2C_GetChildByParentIDRes);
			}
		}
	}
	
	private static IEnumerator CreatNewChildModel (ChildAttr currentAttr, NewPlayer curPlayer, GameLayer layerType, ChildStageState state, bool creatTitle, bool isLeft)
	{
        NewChild operateNewChild = CreatChildLogic(currentAttr);
		if (operateNewChild != null && curPlayer != null) {
			operateNewChild.IsParentShow = curPlayer.IsToShow;			
		}
		AddChildToManager (operateNewChild, curPlayer);
		if (curPlayer != null && operateNewChild != null) {
			operateNewChild.gameObject.transform.parent = curPlayer.gameObject.transform;
			operateNewChild.cachedTransform.localPosition = Vector3.zero;
			operateNewChild.cachedTransform.localRotation = Quaternion.identity;	
		} else {
			Debug.LogError ("ChildManager.CreatNewChildModel child move to parent fail");
		}
	
		IEnumerator itor = null;
		// Each step of CreateChildPhysics costs one frame, and the values it yields are not passed
		// on, so any wait it yields becomes a single frame.
		itor = operateNewChild.CreateChildPhysics (creatTitle);
		while (itor.MoveNext()) {
			yield return null;
		}
		// Layer, stance and position are applied only after physics setup has run to completion.
		operateNewChild.name = "NewChild";
		operateNewChild.ChangeCurrentLayer (layerType, operateNewChild.m_CurrentChildLayer);
		operateNewChild.SetChildStyleState (state, ChildStateType.Stand);
		ShowPlayMakerFun(operateNewChild, isLeft);
		NewPlayer player = curPlayer;
		// Removing the entry marks the build as finished, so a later StopChildCreat has nothing to
		// stop.
		if (player != null && m_CoroutineDic != null) {
			m_CoroutineDic.Remove(player);
		}
	}
	
	public static void ChangeOutChild (ChildAttr refreshAttr)
	{
		if (refreshAttr == null)
			return;

		// A BringOutID of 0 destroys every displayed child with this ChildID; any other value
		// makes each player with that role ID request its child again.
		if (refreshAttr.BringOutID == 0) {
			foreach (NewPlayer curPlayer in m_ChildDic.Keys) {
                if (m_ChildDic[curPlayer].ChildAttrData.ChildID == refreshAttr.ChildID)
                {
					StopChildCreat(curPlayer);
					NewChild cd = m_ChildDic[curPlayer];
					cd.DestroyChildObj();
				}
			}
		} else {
			List<NewPlayer> playList = ChildManager.GetNewPlayByID (refreshAttr.BringOutID);
			if (playList != null) {
				for (int i = 0; i < playList.Count; ++i) {
					ChildManager.CreatNewChild (playList [i]);
				}
					
			}
		}
	}
	
	public static void RefreshChildCloth (ChildAttr refreshAttr)
	{
		if (refreshAttr == null)
			return;
		
		List<NewPlayer> playList = ChildManager.GetNewPlayByID (refreshAttr.BringOutID);
		NewPlayer curPlayer = null;
		NewChild newChild = null;
		
		for (int i = 0; i < playList.Count; ++i) {
			curPlayer = playList [i];
			if (m_ChildDic.ContainsKey (curPlayer)) {
				newChild = m_ChildDic [curPlayer];
				if (newChild != null && newChild.ChildAttrData != null) {
					//客户端对比，服务器数据
					Dictionary<ChildItemType, uint> clientClothDic = newChild.ChildAttrData.CurBodyClothDic;
					Dictionary<ChildItemType, uint> serverClothDic = refreshAttr.CurBodyClothDic;
					// Only slots the client already holds are compared, and each one must also
					// exist in the server dictionary or the indexer throws. Each differing slot is
					// re-dressed with the server's item before the whole attribute object is
					// swapped in.
					foreach (ChildItemType itemKey in clientClothDic.Keys) {
						if (clientClothDic [itemKey] != serverClothDic [itemKey]) {
							CItemInfo cItem = StaticData.ItemDataMgr.GetByID (serverClothDic [itemKey]);
							TryOnCloth (newChild, cItem);
						}
					}
					newChild.ChildAttrData = refreshAttr;
				}
			}
		}
	}
	
	private static void TryOnCloth (NewChild newChild, CItemInfo itemInfo)
	{
		// The body part is loaded from the item's atlas name plus ".clh" through the synchronous
		// replace call.
		newChild.ReplaceBodyPartSync (itemInfo.m_nType, (ChildItemType)itemInfo.GetChildType (), itemInfo.m_strAtlas + ".clh", true);
	}
	
	public static void RemoveChild (PlayerBase newPlayer)
	{
		NewPlayer player = newPlayer as NewPlayer;
		if (player == null)
			return;
		if (m_ChildDic.ContainsKey (player)) {
			// The pending build is stopped first, so its coroutine does not go on using the
			// destroyed child.
			StopChildCreat(player);
			NewChild cd = m_ChildDic [player];
			cd.DestroyChildObj ();
		}
	}
	
	public static NewChild CreatChildLogic (ChildAttr currentAttr)
	{
		NewChild newChild = null;
		// A fresh empty GameObject gets the NewChild component, and both visibility flags start
		// true; CreatNewChildModel then copies the player's IsToShow into IsParentShow.
		GameObject childObj = new GameObject();
		newChild = childObj.AddComponent<NewChild>();
		newChild.ChildAttrData = currentAttr;
		newChild.ChildBones = newChild.gameObject.GetComponentInChildren<ChildBone> ();
		newChild.IsToShow = true;
		newChild.IsParentShow = true;
		return newChild;
	}
	
	public static void StopChildCreat (PlayerBase curPlayer)
	{
		if (curPlayer == null)
			return;
		NewPlayer newPlayer = null;
		for (int i = 0; i < m_PlayerList.Count; ++i) {
			newPlayer = m_PlayerList [i];
			if (curPlayer == newPlayer) {
				if (m_CoroutineDic.ContainsKey(newPlayer)) {
					IEnumerator itor = m_CoroutineDic[newPlayer];
					// Unity's StopCoroutine receives the same IEnumerator that StartCoroutine was
					// given in CreatChildByMsg.
					MainCoroutine.mainCoroutine.StopCoroutine(itor);
					m_CoroutineDic.Remove(newPlayer);
				}
				break;
			}
		}
	}
	
	public static void ShowPlayMakerFun (NewChild curChild, bool isLeft)
	{
		PlayMakerFSM[] playArray = curChild.GetComponentsInChildren<PlayMakerFSM>();		
		List<PlayMakerFSM> playFsmList = new List<PlayMakerFSM> ();
		// Only the FSMs that GlobalFunc.CollectPlayMaker selects with the "ChildPostion" key
		// receive the left or right reset event.
		GlobalFunc.CollectPlayMaker (playArray, playFsmList, "ChildPostion");

		for (int i = 0; i < playFsmList.Count; i++) {
			if (isLeft) {
				playFsmList[i].SendEvent("ResetLeftPos");
			} else {
				playFsmList[i].SendEvent("ResetRightPos");
			}
		}
	}
	
	public static void SetChildStyle (PlayerBase curPlayer, ChildStageState state)
	{
		NewPlayer newPlayer = null;
		for (int i = 0; i < m_PlayerList.Count; ++i) {
			if (curPlayer == m_PlayerList [i]) {
				newPlayer = m_PlayerList [i];
			}
		}
		
		// If the player is not registered, newPlayer is null and nothing is done.
		if (newPlayer != null && m_ChildDic.ContainsKey (newPlayer)) {
			NewChild cd = m_ChildDic [newPlayer];
			// The stance is always reset to Stand along with the new stage.
			cd.SetChildStyleState (state, ChildStateType.Stand);
		}
	}
	
	public static void ChangeChildStyleType(PlayerBase curPlayer, ChildStateType styleType)
	{
		NewPlayer newPlayer = null;
		for (int i = 0; i < m_PlayerList.Count; ++i) {
			if (curPlayer == m_PlayerList [i]) {
				newPlayer = m_PlayerList [i];
			}
		}
		
		if (newPlayer != null && m_ChildDic.ContainsKey (newPlayer)) {
			NewChild child = m_ChildDic [newPlayer];
			child.ChangeChildStyleType(styleType);
		}
	}
	
	public static void DanceShowChild (NewPlayer curPlayer, bool isShow)
	{
		if (m_ChildDic.ContainsKey (curPlayer)) {
			NewChild cd = m_ChildDic [curPlayer];
			cd.IsToShow = isShow;
		}
	}
	
	public static void RemoveChildByDivorced(uint roleID) 
	{
		// Every registered player with this role ID loses its child through RemoveChild.
		List<NewPlayer> playList = ChildManager.GetNewPlayByID (roleID);
		if (playList != null) {
			for (int i = 0; i < playList.Count; ++i) {
				ChildManager.RemoveChild(playList [i]);
			}
				
		}
	
	}
}
