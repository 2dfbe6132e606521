/*
 * Shared base for room logic. It provides coroutines that move from a room or the lobby into a
 * match and that leave a room, plus a check for leaving dance group rooms. Each coroutine runs its
 * nested IEnumerators by hand and sets RoomData.HasInMatch before any loading begins.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic
{
	public class RoomBaseLogic : BaseLogic
	{
		public RoomBaseLogic( NetMsgObserver netObserver ) : base (netObserver)
		{}

		/// <summary>
		/// At most one branch runs, and the big mama room is checked before the ceremony fake room.
		/// The ceremony quit passes a JumpRoom quit toward the dance group room. If neither flag is
		/// set, nothing happens.
		/// </summary>
		protected void FriendFollowQuitCheck()
		{
			if (DanceGroupBigMamaData.m_bHadRoom)
			{
				SceneSwitchMgr.TrySwitch(DanceGroupBigMamaData.QuitBigMamaOnly);
			}
			else if (DanceGroupCeremonyData.IsFakeRoom)
			{
				SceneSwitchMgr.TrySwitch(DanceGroupCeremonyData.QuitCeremonyRoom, new RoomQuitInfo
				                         {m_nQuitType = (int)RoomQuitType.JumpRoom,
				                          m_nQuitTo = (int)RoomQuitTo.DanceGroupRoom});
			}
		}

		protected IEnumerator RoomToMatch( byte[] stageInfo )
		{
			RoomData.HasInMatch = true;
			RoomData.HasInEquip = false;

			yield return new WaitForSeconds(0.5f);
			WWWDownLoader.StopAll();
			IEnumerator itor = null;

			MediaPlayerMgr.StopMusic();
			
			// Each nested step is driven with MoveNext and yields one frame per step, so it
			// finishes inside this coroutine before the next line runs.
			itor = LoadingStageMgr.Instance.ShowLoadingStage();
			while (itor.MoveNext()) yield return null;

			// Waits frame by frame until room creation is done, and only then hides the bubbles,
			// releases the curtain and destroys the UI.
			while (RoomData.IsCreatingRoom) //暂时等一下房间是否创建完成
			{
				yield return null;
			}
			RoomData.HidePlayerChatBubble();
			RoomData.ReleaseCurtain();

			itor = CommonLogicData.UnityLogic.DestoryAllUIAsync();
			while (itor.MoveNext()) yield return null;

			// Reports a loading progress of 10 before the match load begins.
			LoadingMgr.RequestProgressMsg(10);

			itor = CommonLogicData.UnityLogic.LoadMatch(stageInfo);
			while (itor.MoveNext()) yield return null;

			LoadingStageMgr.Instance.OnDestroyUI();

		}

		/// <summary>
		/// Unlike RoomToMatch, this creates all room players before loading the match. It does not
		/// wait on room creation, does not clear HasInEquip and has no initial delay.
		/// </summary>
		public IEnumerator LobbyToMatch( byte[] stageInfo )
		{
			RoomData.HasInMatch = true;

			IEnumerator itor = LoadingStageMgr.Instance.ShowLoadingStage();
			while (itor.MoveNext()) yield return null;
			
			MediaPlayerMgr.StopMusic();
			
			itor = CommonLogicData.UnityLogic.DestoryAllUIAsync();
			while (itor.MoveNext()) yield return null;
			
			itor = RoomData.CreateAllRoomPlayer();
			while (itor.MoveNext()) yield return null;
			
			WWWDownLoader.StopAll();

			itor = CommonLogicData.UnityLogic.LoadMatch(stageInfo);
			while (itor.MoveNext()) yield return null;

			LoadingStageMgr.Instance.OnDestroyUI();
			
		}

		public IEnumerator QuitFromRoom( object obj )
		{
			RoomQuitInfo res = obj as RoomQuitInfo;
			// An argument that is not a RoomQuitInfo ends the coroutine at once without quitting.
			// Otherwise it broadcasts the progress-bar message and runs QuitRoom to completion
			// with the quit type, destination and kicked role ID.
			if( res != null )
			{
				Messenger.Broadcast("ROOM_DOWNLOAD_PROGRESSBAR");
				IEnumerator itor = RoomData.QuitRoom((RoomQuitType)res.m_nQuitType, (RoomQuitTo)res.m_nQuitTo, res.m_nRoleIDKicked, true);
				while (itor.MoveNext()) yield return null;
			}
			
		}
	}
}
