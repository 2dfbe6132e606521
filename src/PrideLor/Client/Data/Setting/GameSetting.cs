/*
 * Holds one eagerly created game-settings object that applies the vertical sync count to Unity's
 * QualitySettings and can attach a ShowFrame component to a given GameObject.
 */
using UnityEngine;

namespace PrideLor.Client.Data.Setting
{
	public class GameSetting
	{
		private static GameSetting mInstance = new GameSetting();

		private int m_nVSyncCount;

		private ShowFrame m_DebugFrame;

		public static GameSetting gameSetting
		{
			get
			{
				return GameSetting.mInstance;
			}
		}

		public int VSyncCount
		{
			set
			{
				// When PlayerSetting.UseVSync is off, the count is forced to 0. The value is
				// pushed to QualitySettings even when it is unchanged.
				int nCount = PlayerSetting.UseVSync ? value : 0;
				if (this.m_nVSyncCount != nCount)
				{
					this.m_nVSyncCount = nCount;
				}
				QualitySettings.vSyncCount = this.m_nVSyncCount;
			}
		}

		public ShowFrame DebugFrame
		{
			get
			{
				return this.m_DebugFrame;
			}
		}

		public void InitGameSetting(GameObject targetObject, bool showFrame, int vsyncCount)
		{
			if (showFrame)
			{
				this.m_DebugFrame = targetObject.AddComponent<ShowFrame>();
			}
			this.VSyncCount = vsyncCount;
		}
	}
}
