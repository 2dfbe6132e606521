/*
 * Picks random role names from four static-data tables: family names, male given names, female
 * given names and symbols, each keyed by a uint id. LoadInfo fills all four from one file stream
 * and sets HasData. GetRandomName then joins a family name and a sex-matched given name, with a
 * symbol that may appear before, between and after them, and draws again until the result fits the
 * length limit and differs from the name passed in.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.RoleName
{
	public class CRoleNameMgr : StaticDataMgrBase
	{
		/// <summary>
		/// Set to true by LoadInfo after the tables are read; nothing in this class sets it back to
		/// false.
		/// </summary>
		private bool m_hasData;

		private Dictionary<uint, CRoleFamilyName> s_FamilyNameInfo = new Dictionary<uint, CRoleFamilyName>();

		private Dictionary<uint, CRoleMaleName> s_BoyNameInfo = new Dictionary<uint, CRoleMaleName>();

		private Dictionary<uint, CRoleFemaleName> s_GirlNameInfo = new Dictionary<uint, CRoleFemaleName>();

		private Dictionary<uint, CRoleNameSymbol> s_SymbolInfo = new Dictionary<uint, CRoleNameSymbol>();

		public bool HasData
		{
			get
			{
				return this.m_hasData;
			}
		}

		public bool LoadInfo(XQFileStream file)
		{
			// A null or unopened file leaves the tables and HasData as they were.
			if (file == null || !file.IsOpen())
			{
				return false;
			}
			// The four tables are read one after another from the same open stream, and the stream
			// is closed after the last one.
			_Load<CRoleFamilyName>(file, this.s_FamilyNameInfo);
			_Load<CRoleMaleName>(file, this.s_BoyNameInfo);
			_Load<CRoleFemaleName>(file, this.s_GirlNameInfo);
			_Load<CRoleNameSymbol>(file, this.s_SymbolInfo);
			file.Close();
			this.m_hasData = true;
			return true;
		}

		private string GetName(Sex_Type sexType)
		{
			// The keys are copied into a list so that a random index can pick an entry.
			// Random.Range with int bounds excludes its upper bound, so the index runs from 0 to
			// Count - 1.
			List<uint> list = new List<uint>();
			int index = 0;
			if (sexType == Sex_Type.Male)
			{
				if (this.s_BoyNameInfo.Count == 0)
				{
					return string.Empty;
				}
				foreach (KeyValuePair<uint, CRoleMaleName> current in this.s_BoyNameInfo)
				{
					list.Add(current.Key);
				}
				index = UnityEngine.Random.Range(0, list.Count);
				return this.s_BoyNameInfo[list[index]].m_StrName;
			}
			else
			{
				if (this.s_GirlNameInfo.Count == 0)
				{
					return string.Empty;
				}
				foreach (KeyValuePair<uint, CRoleFemaleName> current2 in this.s_GirlNameInfo)
				{
					list.Add(current2.Key);
				}
				index = UnityEngine.Random.Range(0, list.Count);
				return this.s_GirlNameInfo[list[index]].m_StrName;
			}
		}

		private string GetFamilyName()
		{
			if (this.s_FamilyNameInfo.Count == 0)
			{
				return string.Empty;
			}
			List<uint> list = new List<uint>();
			int index = 0;
			foreach (KeyValuePair<uint, CRoleFamilyName> current in this.s_FamilyNameInfo)
			{
				list.Add(current.Key);
			}
			index = UnityEngine.Random.Range(0, list.Count);
			return this.s_FamilyNameInfo[list[index]].m_StrFamilyName;
		}

		private string GetSymbol()
		{
			if (this.s_SymbolInfo.Count == 0)
			{
				return string.Empty;
			}
			List<uint> list = new List<uint>();
			int index = 0;
			foreach (KeyValuePair<uint, CRoleNameSymbol> current in this.s_SymbolInfo)
			{
				list.Add(current.Key);
			}
			index = UnityEngine.Random.Range(0, list.Count);
			return this.s_SymbolInfo[list[index]].m_StrSymbol;
		}

		/// <summary>
		/// Draws an int from 1 to 99 and shows a symbol when it is below percentage * 100 truncated
		/// to int. With 0.5 the threshold is 50, so draws 1 to 49 show one: 49 of 99.
		/// </summary>
		private bool NeedShowSymbol(float percentage)
		{
			return UnityEngine.Random.Range(1, 100) < (int)(percentage * 100f);
		}

		private string GetShowSymbol(float percentage)
		{
			if (this.NeedShowSymbol(percentage))
			{
				return this.GetSymbol();
			}
			return string.Empty;
		}

		public string GetRandomName(Sex_Type sexType, string originalName, int maxLength)
		{
			string randomName = string.Empty;
			// Each of the three symbol slots is drawn on its own, so a name carries zero to three
			// symbols. A part whose table is empty adds an empty string.
			randomName = string.Format("{0}{1}{2}{3}{4}", new object[]
			{
				this.GetShowSymbol(0.7f),
				this.GetFamilyName(),
				this.GetShowSymbol(0.7f),
				this.GetName(sexType),
				this.GetShowSymbol(0.7f)
			});
			// A non-empty repeat of originalName, or a result longer than maxLength, is drawn
			// again. Any other result is returned as it is.
			if ((originalName == randomName && randomName != string.Empty) || CommonFunc.GetTextCharCount(randomName) > maxLength)
			{
				randomName = this.GetRandomName(sexType, originalName, maxLength);
			}
			return randomName;
		}
	}
}
