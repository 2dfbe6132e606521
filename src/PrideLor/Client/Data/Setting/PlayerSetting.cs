/*
 * Holds the player's client preferences in one lazily built instance loaded from
 * PlayerSetting.ini, in the directory set by InitPlayerSetting. Each static property goes through
 * the playersetting getter, which on first use loads the ini and copies each key into a field with
 * its own default. A setter compares the new value with the held one and, on change, updates the
 * field and writes the ini data, storing bools as 1 or 0. FunctionIsNewDic and m_SomePlayerSetting
 * are static and outside the instance, and are never loaded from or written to the ini.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Setting
{
	public class PlayerSetting
	{
		private bool m_bRemeberPwd;

		private bool m_bFixedCamera;

		private bool m_bEmptyScene;

		private bool m_bGuideRadio;

		private bool m_bHideEffect;

		private bool m_bMoneyFirst;

		private bool m_bUseVSync;

		private bool m_bMusicGuide;

		private int m_nRhythmAdjustRound;

		private int m_nClothEffectLevel;

		private int m_nAmuseFashionLevel;

		private bool m_bChangeModeGuide;

		private bool m_ShowWorldMapSpecialEffect = false;

		private int m_LastServerID;

		private bool m_OpenWorldMapGyro = false;

		/// <summary>
		/// The loaded int is cast down to byte, so in an unchecked context a stored 257 reads as 1.
		/// The setter widens the byte back to int for storage.
		/// </summary>
		private byte m_nAutoDownLoadNetWorkSetting;

		private bool m_bHideLightEffect;

		/// <summary>
		/// This and the other initial field values are replaced on load, because the only instance
		/// is built in the playersetting getter and filled right away.
		/// </summary>
		private bool m_ShowFriends = true;

		private bool m_ShowStrangers = true;

		private bool m_ShowMen = true;

		private bool m_ShowWomen = true;

		private bool m_ShowChatPhoto = true;

		private bool mParsingExtra;

		private string mLastExtraVer;

		private bool mStarShowVoiceSwitch;

		private string m_LastRechargeClickTime = string.Empty;

		/// <summary>
		/// With a null format provider, both parsing and ToString use the current culture, so '/'
		/// becomes that culture's date separator.
		/// </summary>
		public static readonly string s_TimeFormat = "MM/dd/yyyy";

		/// <summary>
		/// Filled on load from MonthCard/ShowList split at commas, and saved back by OpenMonthCard
		/// as a comma-joined string.
		/// </summary>
		private List<string> m_MonthCardShowList;

		private static PlayerSetting s_PlayerSetting = null;

		private static string s_ConfDir = string.Empty;

		private XQIni m_PlayerData = new XQIni();

		/// <summary>
		/// Kept in memory only; the FunctionIsNewDic setter replaces the whole dictionary.
		/// </summary>
		private static Dictionary<byte, bool> m_FunctionIsNewDic = new Dictionary<byte, bool>();

		/// <summary>
		/// Public and static; in this class only IntimateAsk reads it, and it is never loaded from
		/// or saved to the ini.
		/// </summary>
		public static Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte, int>();

		public static bool ParsingExtra
		{
			get
			{
				return PlayerSetting.playersetting.mParsingExtra;
			}
			set
			{
				// Reading playersetting in this check builds the instance on first use, so
				// s_PlayerSetting is non-null by the write below. The other setters rely on the
				// same order.
				if (PlayerSetting.playersetting.mParsingExtra != value)
				{
					PlayerSetting.playersetting.mParsingExtra = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "ParsingExtra", value ? 1 : 0);
				}
			}
		}

		public static string LastExtraVer
		{
			get
			{
				return PlayerSetting.playersetting.mLastExtraVer;
			}
			set
			{
				// Strings compare by value; a null stored version differs from any non-null one,
				// so the first non-null assignment writes.
				if (PlayerSetting.playersetting.mLastExtraVer != value)
				{
					PlayerSetting.playersetting.mLastExtraVer = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetString("DownLoad", "LastExtraVer", value);
				}
			}
		}

		public static bool RemeberPwd
		{
			get
			{
				return PlayerSetting.playersetting.m_bRemeberPwd;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bRemeberPwd != value)
				{
					PlayerSetting.playersetting.m_bRemeberPwd = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("Login", "RemeberPwd", value ? 1 : 0);
				}
			}
		}

		public static bool ShowChatPhoto
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowChatPhoto;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowChatPhoto != value)
				{
					PlayerSetting.playersetting.m_ShowChatPhoto = value;
					// Writes 1 or 0 like the other bool setters, and loading treats only 1 as true
					// for this key.
					if (value)
					{
						PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "ChatPhoto", 1);
					}
					else
					{
						PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "ChatPhoto", 0);
					}
				}
			}
		}

		public static bool FixedCamera
		{
			get
			{
				return PlayerSetting.playersetting.m_bFixedCamera;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bFixedCamera != value)
				{
					PlayerSetting.playersetting.m_bFixedCamera = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "FixCamera", value ? 1 : 0);
				}
			}
		}

		public static bool EmptyScene
		{
			get
			{
				return PlayerSetting.playersetting.m_bEmptyScene;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bEmptyScene != value)
				{
					PlayerSetting.playersetting.m_bEmptyScene = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "EmptyScene", value ? 1 : 0);
				}
			}
		}

		public static bool GuideRadio
		{
			get
			{
				return PlayerSetting.playersetting.m_bGuideRadio;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bGuideRadio != value)
				{
					PlayerSetting.playersetting.m_bGuideRadio = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "GuideRadio", value ? 1 : 0);
				}
			}
		}

		public static bool HideEffect
		{
			get
			{
				return PlayerSetting.playersetting.m_bHideEffect;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bHideEffect != value)
				{
					PlayerSetting.playersetting.m_bHideEffect = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "HideEffect", value ? 1 : 0);
				}
			}
		}

		public static bool MoneyFirst
		{
			get
			{
				return PlayerSetting.playersetting.m_bMoneyFirst;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bMoneyFirst != value)
				{
					PlayerSetting.playersetting.m_bMoneyFirst = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("Mall", "MoneyFirst", value ? 1 : 0);
				}
			}
		}

		public static bool UseVSync
		{
			get
			{
				return PlayerSetting.playersetting.m_bUseVSync;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bUseVSync != value)
				{
					PlayerSetting.playersetting.m_bUseVSync = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("VSync", "UseVSync", value ? 1 : 0);
				}
			}
		}

		public static bool MusicGuide
		{
			get
			{
				return PlayerSetting.playersetting.m_bMusicGuide;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bMusicGuide != value)
				{
					PlayerSetting.playersetting.m_bMusicGuide = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "MusicGuide", value ? 1 : 0);
				}
			}
		}

		/// <summary>
		/// Read-only: loaded from RhythmMode/AdjustRound with a default of 2, and no setter writes
		/// it back.
		/// </summary>
		public static int RhythmMode_AdjustRound
		{
			get
			{
				return PlayerSetting.playersetting.m_nRhythmAdjustRound;
			}
		}

		public static int ClothEffectLevel
		{
			get
			{
				return PlayerSetting.playersetting.m_nClothEffectLevel;
			}
			// There is no range check, so any int is stored as given; the load default is 100.
			set
			{
				if (PlayerSetting.playersetting.m_nClothEffectLevel != value)
				{
					PlayerSetting.playersetting.m_nClothEffectLevel = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("ClothEffectLevel", "EffectLevel", value);
				}
			}
		}

		public static int AmuseFashionLevel
		{
			get
			{
				return PlayerSetting.playersetting.m_nAmuseFashionLevel;
			}
			set
			{
				if (PlayerSetting.playersetting.m_nAmuseFashionLevel != value)
				{
					PlayerSetting.playersetting.m_nAmuseFashionLevel = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("FashionLevel", "Amusement", value);
				}
			}
		}

		public static bool ChangeModeGuide
		{
			get
			{
				return PlayerSetting.playersetting.m_bChangeModeGuide;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bChangeModeGuide != value)
				{
					PlayerSetting.playersetting.m_bChangeModeGuide = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "ChangeModeGuide", value ? 1 : 0);
				}
			}
		}

		public static bool ShowFriends
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowFriends;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowFriends != value)
				{
					PlayerSetting.playersetting.m_ShowFriends = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowFriends", value ? 1 : 0);
				}
			}
		}

		public static bool ShowStrangers
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowStrangers;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowStrangers != value)
				{
					PlayerSetting.playersetting.m_ShowStrangers = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowStrangers", value ? 1 : 0);
				}
			}
		}

		public static bool ShowMen
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowMen;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowMen != value)
				{
					PlayerSetting.playersetting.m_ShowMen = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowMen", value ? 1 : 0);
				}
			}
		}

		public static bool ShowWomen
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowWomen;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowWomen != value)
				{
					PlayerSetting.playersetting.m_ShowWomen = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowWomen", value ? 1 : 0);
				}
			}
		}

		public static bool ShowWorldMapSpecialEffect
		{
			get
			{
				return PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect;
			}
			set
			{
				if (PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect != value)
				{
					PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("WorldMap", "SpecialEffect", value ? 1 : 0);
				}
			}
		}

		public static int LastServerID
		{
			get
			{
				return PlayerSetting.playersetting.m_LastServerID;
			}
			set
			{
				if (PlayerSetting.playersetting.m_LastServerID != value)
				{
					PlayerSetting.playersetting.m_LastServerID = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("ServerCache", "LastSeverID", value);
				}
			}
		}

		public static bool OpenWorldMapGyro
		{
			get
			{
				return PlayerSetting.playersetting.m_OpenWorldMapGyro;
			}
			set
			{
				if (PlayerSetting.playersetting.m_OpenWorldMapGyro != value)
				{
					PlayerSetting.playersetting.m_OpenWorldMapGyro = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("WorldMap", "Gyro", value ? 1 : 0);
				}
			}
		}

		public static byte AutoDownLoadNetWorkSetting
		{
			get
			{
				return PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting;
			}
			set
			{
				if (PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting != value)
				{
					PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "AutoDownLoadSetting", value);
				}
			}
		}

		/// <summary>
		/// Gets and sets m_bHideLightEffect under ClothLightEffect/LightEffect. The load default is
		/// 1, so it reads true until changed.
		/// </summary>
		public static bool ShowLightEffect
		{
			get
			{
				return PlayerSetting.playersetting.m_bHideLightEffect;
			}
			set
			{
				if (PlayerSetting.playersetting.m_bHideLightEffect != value)
				{
					PlayerSetting.playersetting.m_bHideLightEffect = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("ClothLightEffect", "LightEffect", value ? 1 : 0);
				}
			}
		}

		public static bool StarShowVoiceSwitch
		{
			get
			{
				return PlayerSetting.playersetting.mStarShowVoiceSwitch;
			}
			set
			{
				if (PlayerSetting.playersetting.mStarShowVoiceSwitch != value)
				{
					PlayerSetting.playersetting.mStarShowVoiceSwitch = value;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StarShowVoiceSwitch", "VoiceSwitch", value ? 1 : 0);
				}
			}
		}

		/// <summary>
		/// Builds and loads the single instance on first access; later calls return it as it is.
		/// Edits to the ini file after that point, and any later InitPlayerSetting call, are not
		/// seen.
		/// </summary>
		private static PlayerSetting playersetting
		{
			get
			{
				if (PlayerSetting.s_PlayerSetting == null)
				{
					PlayerSetting.s_PlayerSetting = new PlayerSetting();
					// The path is fixed at this moment; an empty s_ConfDir leaves just the file
					// name.
					PlayerSetting.s_PlayerSetting.m_PlayerData.LoadIni(PlayerSetting.s_ConfDir + "PlayerSetting.ini", true, false);
					// Most bools are read as int != 0 with a per-key default. RemeberPwd,
					// MoneyFirst, UseVSync, both NewGuide flags, the four LBS flags, LightEffect
					// and VoiceSwitch default to 1; the other != 0 checks default to 0.
					PlayerSetting.s_PlayerSetting.m_bRemeberPwd = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("Login", "RemeberPwd", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_bEmptyScene = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "EmptyScene", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_bFixedCamera = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "FixCamera", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_bGuideRadio = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "GuideRadio", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_bHideEffect = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "HideEffect", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_bMoneyFirst = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("Mall", "MoneyFirst", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_bUseVSync = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("VSync", "UseVSync", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_bMusicGuide = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "MusicGuide", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_bChangeModeGuide = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "ChangeModeGuide", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_nRhythmAdjustRound = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("RhythmMode", "AdjustRound", 2);
					PlayerSetting.s_PlayerSetting.m_nClothEffectLevel = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("ClothEffectLevel", "EffectLevel", 100);
					PlayerSetting.s_PlayerSetting.m_nAmuseFashionLevel = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("FashionLevel", "Amusement", 0);
					PlayerSetting.s_PlayerSetting.m_ShowFriends = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowFriends", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_ShowStrangers = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowStrangers", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_ShowMen = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowMen", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_ShowWomen = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowWomen", 1) != 0);
					PlayerSetting.s_PlayerSetting.m_ShowWorldMapSpecialEffect = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("WorldMap", "SpecialEffect", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_OpenWorldMapGyro = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("WorldMap", "Gyro", 0) != 0);
					PlayerSetting.s_PlayerSetting.m_LastServerID = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("ServerCache", "LastSeverID", 0);
					PlayerSetting.s_PlayerSetting.m_nAutoDownLoadNetWorkSetting = (byte)PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("DownLoad", "AutoDownLoadSetting", 0);
					// ChatPhoto and ParsingExtra count only 1 as true: a stored 2 reads false
					// here, but it would read true for FixCamera above.
					PlayerSetting.s_PlayerSetting.m_ShowChatPhoto = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("DownLoad", "ChatPhoto", 1) == 1);
					PlayerSetting.s_PlayerSetting.mLastExtraVer = PlayerSetting.s_PlayerSetting.m_PlayerData.GetString("DownLoad", "LastExtraVer", null);
					PlayerSetting.s_PlayerSetting.mParsingExtra = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("DownLoad", "ParsingExtra", 0) == 1);
					PlayerSetting.s_PlayerSetting.m_bHideLightEffect = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("ClothLightEffect", "LightEffect", 1) != 0);
					PlayerSetting.s_PlayerSetting.mStarShowVoiceSwitch = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StarShowVoiceSwitch", "VoiceSwitch", 1) != 0);
					// string.Empty is the fallback here. The LastRechargeClickTime getter turns a
					// string it cannot parse into DateTime.MinValue.
					PlayerSetting.s_PlayerSetting.m_LastRechargeClickTime = PlayerSetting.s_PlayerSetting.m_PlayerData.GetString("Recharge", "LastClickTime", string.Empty);
					// HasOpenMonthCard and OpenMonthCard both allow for this list being null.
					PlayerSetting.s_PlayerSetting.m_MonthCardShowList = PlayerSetting.s_PlayerSetting.m_PlayerData.GetStringList("MonthCard", "ShowList", new char[]
					{
						','
					});
				}
				return PlayerSetting.s_PlayerSetting;
			}
		}

		public static Dictionary<byte, bool> FunctionIsNewDic
		{
			get
			{
				return PlayerSetting.m_FunctionIsNewDic;
			}
			set
			{
				PlayerSetting.m_FunctionIsNewDic = value;
			}
		}

		/// <summary>
		/// Exposes the stored date string as a DateTime, parsing it again on every get and set.
		/// </summary>
		public static DateTime LastRechargeClickTime
		{
			get
			{
				DateTime now;
				// On a failed parse, such as the empty default, TryParseExact sets now to
				// DateTime.MinValue, and that is what is returned.
				DateTime.TryParseExact(PlayerSetting.playersetting.m_LastRechargeClickTime, PlayerSetting.s_TimeFormat, null, DateTimeStyles.None, out now);
				return now;
			}
			set
			{
				DateTime t;
				DateTime.TryParseExact(PlayerSetting.playersetting.m_LastRechargeClickTime, PlayerSetting.s_TimeFormat, null, DateTimeStyles.None, out t);
				// The stored string keeps only the date, so its parsed value is at midnight. A
				// value with a time of day never matches, so it is rewritten each time, yet only
				// its date part is saved.
				if (t != value)
				{
					string text = value.ToString(PlayerSetting.s_TimeFormat);
					PlayerSetting.playersetting.m_LastRechargeClickTime = text;
					PlayerSetting.s_PlayerSetting.m_PlayerData.SetString("Recharge", "LastClickTime", text);
				}
			}
		}

		public static bool IntimateAsk
		{
			get
			{
				bool result = false;
				// A missing key 5 reads as false, and any nonzero value reads as true.
				if (PlayerSetting.m_SomePlayerSetting.ContainsKey(5))
				{
					result = (PlayerSetting.m_SomePlayerSetting[5] != 0);
				}
				return result;
			}
		}

		public static bool HasOpenMonthCard(string roleId)
		{
			// Reads s_PlayerSetting directly rather than through the playersetting getter, so an
			// earlier property read must already have built the instance; before that the field is
			// null. A null list returns false.
			return PlayerSetting.s_PlayerSetting.m_MonthCardShowList != null && PlayerSetting.s_PlayerSetting.m_MonthCardShowList.Contains(roleId);
		}

		public static void OpenMonthCard(string roleId)
		{
			// A null list is replaced by an empty one after a warning, and the id is then added as
			// usual.
			if (PlayerSetting.s_PlayerSetting.m_MonthCardShowList == null)
			{
				UnityEngine.Debug.LogWarning("PlayerSetting.AddMonthCardId temp should not be null");
				PlayerSetting.s_PlayerSetting.m_MonthCardShowList = new List<string>();
			}
			// An id already present is ignored. A new one is appended and the whole list is saved
			// joined by commas, so "12" and "34" give "12,34".
			if (!PlayerSetting.s_PlayerSetting.m_MonthCardShowList.Contains(roleId))
			{
				PlayerSetting.s_PlayerSetting.m_MonthCardShowList.Add(roleId);
				PlayerSetting.s_PlayerSetting.m_PlayerData.SetString("MonthCard", "ShowList", string.Join(",", PlayerSetting.s_PlayerSetting.m_MonthCardShowList.ToArray()));
			}
		}

		public static void InitPlayerSetting(string confDir)
		{
			// Takes effect only if called before the first property read, since the path is used
			// just once, when the instance is built.
			PlayerSetting.s_ConfDir = confDir;
		}
	}
}
