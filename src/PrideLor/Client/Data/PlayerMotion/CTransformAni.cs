/*
 * Loads transformation animation entries from a binary stream and looks them up by transform ID.
 * CTransformAniMgr reads a count, then lets a new CTransformAni read each record, which fills the
 * entry's ID and its female and male animation-name lists. Each entry is stored in a dictionary
 * keyed by that ID. The manager closes the stream once all records are read.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.PlayerMotion
{
	public class CTransformAni
	{
		//变身情境ID
		int m_TransformId;
		//女性动画名称	
		List<string> m_WomanAniNameList;
		//男性动画名称
		List<string> m_ManAniNameList;

		public CTransformAni()
		{
			
		}

		public int TransformId
		{
			get
			{
				return m_TransformId;
			}
		}

		public List<string> WomanAniName
		{
			get
			{
				return m_WomanAniNameList;
			}
		}

		public List<string> ManAniName
		{
			get
			{
				return m_ManAniNameList;
			}
		}

		/// <summary>
		/// The record layout is an int ID, then a ushort female count followed by that many
		/// strings, then a ushort male count followed by that many strings. A count of 0 leaves
		/// that list empty, and the method returns true in every case.
		/// </summary>
		public bool Load(ref XQFileStream file)
		{
			m_WomanAniNameList = new List<string>();
			m_ManAniNameList = new List<string>();

			m_TransformId = file.ReadInt();

			ushort usWomanAniNum = file.ReadUShort();
			for (int woamnAniIndex = 0; woamnAniIndex < usWomanAniNum; woamnAniIndex++)
			{
				m_WomanAniNameList.Add(file.ReadString());
			}

			ushort usManAniNum = file.ReadUShort();
			for (int manAniIndex = 0; manAniIndex < usManAniNum; manAniIndex++)
			{
				m_ManAniNameList.Add(file.ReadString());
			}

			return true;
		}
	}

	public class CTransformAniMgr
	{
		Dictionary<int, CTransformAni> m_TransformAniDic = new Dictionary<int, CTransformAni>();

		public CTransformAniMgr()
		{
			
		}

		/// <summary>
		/// When the stream is null or closed, this returns false without reading. Otherwise it
		/// first clears the previous entries, and a repeated ID makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		public bool LoadTransformAniInfo(XQFileStream file)
		{
			if (file == null || !file.IsOpen())
			{
				return false;
			}

			ushort nSize = file.ReadUShort();

			m_TransformAniDic.Clear();
			CTransformAni pEmitter = null;

			for (int i = 0; i < nSize; ++i)
			{
				pEmitter = new CTransformAni();
				pEmitter.Load(ref file);
				m_TransformAniDic.Add(pEmitter.TransformId, pEmitter);
			}

			file.Close();

			return true;
		}

		/// <summary>
		/// Returns null for an ID that was not loaded.
		/// </summary>
		public CTransformAni GetTransAniById(int transformId)
		{
			if (m_TransformAniDic != null && m_TransformAniDic.ContainsKey(transformId))
			{
				return m_TransformAniDic[transformId];
			}

			return null;
		}
	}
}
