/*
 * Holds one page of lantern zone stages: its page number and each stage's brief info.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Logic.Lantern
{
	public class LanternZoneStagePageInfo
	{
		public int m_Page;
		public List<LanternZoneStageBriefInfo> m_PageStageList = new List<LanternZoneStageBriefInfo>();
	}
}
