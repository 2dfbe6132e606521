/*
 * Keeps the auto-chat settings in one lazily built instance backed by AutoChatSetting.ini in the
 * configured directory. InitAutoChatSetting must set the directory before any property is first
 * read, because the path is built only once, when the instance is created. If the file is missing,
 * a default one is written before loading. Each static property reads its field from the instance,
 * and its setter stores the value in the field and in the ini data under the AutoChat section.
 */
using System.IO;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Setting
{
	public class AutoChatSetting
	{
		private uint m_nRoleID;

		private int m_nAutoCount;

		private static AutoChatSetting s_AutoChatSetting;

		private static string s_ConfDir = string.Empty;

		private XQIni m_AutoChatData = new XQIni();

		private string m_strAutoContent = string.Empty;

		/// <summary>
		/// Starts at 1 but is replaced by the loaded value, whose fallback is also 1.
		/// </summary>
		private int m_nCumulateCount = 1;

		private string m_strHoldTime = string.Empty;

		public static uint RoleID
		{
			get
			{
				return AutoChatSetting.autoChatSetting.m_nRoleID;
			}
			set
			{
				// The getter call in this check creates the instance on first use, so
				// s_AutoChatSetting is non-null on the following lines.
				if (AutoChatSetting.autoChatSetting.m_nRoleID != value)
				{
					AutoChatSetting.autoChatSetting.m_nRoleID = value;
					// The uint is cast to int for storage and cast back to uint on load.
					AutoChatSetting.s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "RoleID", (int)value);
				}
			}
		}

		public static string AutoContent
		{
			get
			{
				return AutoChatSetting.autoChatSetting.m_strAutoContent;
			}
			// This setter and the HoldTime setter have no change check, unlike the int properties,
			// so every assignment writes to the ini data.
			set
			{
				AutoChatSetting.autoChatSetting.m_strAutoContent = value;
				AutoChatSetting.s_AutoChatSetting.m_AutoChatData.SetString("AutoChat", "ChatContent", value);
			}
		}

		public static string HoldTime
		{
			get
			{
				return AutoChatSetting.autoChatSetting.m_strHoldTime;
			}
			set
			{
				AutoChatSetting.autoChatSetting.m_strHoldTime = value;
				AutoChatSetting.s_AutoChatSetting.m_AutoChatData.SetString("AutoChat", "HoldTime", value);
			}
		}

		public static int AutoCount
		{
			get
			{
				return AutoChatSetting.autoChatSetting.m_nAutoCount;
			}
			set
			{
				if (AutoChatSetting.autoChatSetting.m_nAutoCount != value)
				{
					AutoChatSetting.autoChatSetting.m_nAutoCount = value;
					AutoChatSetting.s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "ChatCount", value);
				}
			}
		}

		public static int CumulateCount
		{
			get
			{
				return AutoChatSetting.autoChatSetting.m_nCumulateCount;
			}
			set
			{
				if (AutoChatSetting.autoChatSetting.m_nCumulateCount != value)
				{
					AutoChatSetting.autoChatSetting.m_nCumulateCount = value;
					AutoChatSetting.s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "CulumateCount", value);
				}
			}
		}

		private static AutoChatSetting autoChatSetting
		{
			get
			{
				if (AutoChatSetting.s_AutoChatSetting == null)
				{
					AutoChatSetting.s_AutoChatSetting = new AutoChatSetting();
					string strFilePath = AutoChatSetting.s_ConfDir + "AutoChatSetting.ini";
					// A missing file is created holding every key the loader reads, so a first run
					// starts from these written values rather than from the GetInt and GetString
					// fallbacks.
					if (!File.Exists(strFilePath))
					{
						using (StreamWriter streamWriter = new StreamWriter(strFilePath, false, CommonFunc.GetCharsetEncoding()))
						{
							streamWriter.WriteLine("[AutoChat]");
							streamWriter.WriteLine("RoleID=" + 0);
							streamWriter.WriteLine("ChatContent=aa");
							streamWriter.WriteLine("ChatCount=" + 0);
							streamWriter.WriteLine("CulumateCount=" + 1);
							streamWriter.WriteLine("HoldTime=01/01/2015 00:00");
							streamWriter.Close();
						}
					}
					AutoChatSetting.s_AutoChatSetting.m_AutoChatData.LoadIni(strFilePath, false, false);
					AutoChatSetting.s_AutoChatSetting.m_nRoleID = (uint)AutoChatSetting.s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "RoleID", 0);
					AutoChatSetting.s_AutoChatSetting.m_strAutoContent = AutoChatSetting.s_AutoChatSetting.m_AutoChatData.GetString("AutoChat", "ChatContent", null);
					AutoChatSetting.s_AutoChatSetting.m_nAutoCount = AutoChatSetting.s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "ChatCount", 0);
					AutoChatSetting.s_AutoChatSetting.m_nCumulateCount = AutoChatSetting.s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "CulumateCount", 1);
					AutoChatSetting.s_AutoChatSetting.m_strHoldTime = AutoChatSetting.s_AutoChatSetting.m_AutoChatData.GetString("AutoChat", "HoldTime", null);
				}
				return AutoChatSetting.s_AutoChatSetting;
			}
		}

		public static void InitAutoChatSetting(string confDir)
		{
			AutoChatSetting.s_ConfDir = confDir;
		}
	}
}
