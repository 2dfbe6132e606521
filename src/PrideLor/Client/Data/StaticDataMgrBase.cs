/*
 * Reads fixed-layout tables of records from an XQFileStream into dictionaries, hashtables, lists
 * or two-level dictionaries for the manager classes derived from it. Every overload first clears
 * its target and reads a ushort record count. It then builds each record with new T() and lets the
 * record read its own fields, so the stream moves past every record even when that record is later
 * dropped. An optional callback receives each record and its index right after it is read and
 * before any filtering, which lets a manager build extra indexes during the same pass. Records
 * with ID 0 or invalid data are skipped without a log; a repeated key is logged and the first
 * record is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data
{
    /// <summary>
    /// 这个是所有数据表的基类，可以做加载数据，特殊数据合并等功能
    /// 在加载静态数据的管理器中，继承这个类，实现 Load方法 和 destroyModel方法
    /// 每个管理器管理一种数据类型
    /// </summary>
    public class StaticDataMgrBase
    {
		/// <summary>
		/// The action runs before the ID and duplicate checks, so it also sees records that are
		/// never stored. For example, a record with ID 0 at index 3 reaches the action but not the
		/// dictionary.
		/// </summary>
		protected void _Load<T>(XQFileStream file, Dictionary<uint, T> dic, System.Action<T, ushort> action) where T : IStaticDataBase, new()
		{
			dic.Clear ();
			ushort count = 0;
			file.ReadUShort (ref count);
			for (ushort i = 0; i < count; ++i) {
				T stru = new T();
				// Load must consume exactly this record's bytes, since the next record is read
				// from wherever it stops.
				stru.Load(file);
                
				if (action != null)
					action(stru, i);
				if (!dic.ContainsKey (stru.ID))
				{
					// ID 0 is treated as an empty row and dropped silently, so looking up 0 in
					// these tables finds nothing.
					if (stru.ID != 0)
						dic.Add (stru.ID, stru);
				}
				else
				{
					Debug.LogError(stru.GetType() + " Has SameKey : " + stru.ID);
				}
			}
		}
        protected void _Load<T>(XQFileStream file, Dictionary<uint, T> dic) where T : IStaticDataBase, new()
		{
			_Load (file, dic, null);
		}
		protected void _Load<T>(XQFileStream file, XQHashtable hash, System.Action<T, ushort> action) where T : IStaticDataBase, new()
		{
			hash.Clear ();
			ushort count = 0;
			file.ReadUShort (ref count);
			for (ushort i = 0; i < count; ++i) {
				T stru = new T();
				stru.Load(file);
                if (action != null)
                    action(stru, i);
				if (!hash.ContainsKey (stru.ID))
				{
					if (stru.ID != 0)
						hash.Add (stru.ID, stru);
				}
				else
				{
					Debug.LogError(stru.GetType() + " Has SameKey : " + stru.ID);
				}
			}
		}
		protected void _Load<T>(XQFileStream file, XQHashtable hash) where T : IStaticDataBase, new()
		{
			_Load<T> (file, hash, null);
		}
		/// <summary>
		/// Lists keep duplicates and file order; only ID 0 rows are left out.
		/// </summary>
		protected void _Load<T>(XQFileStream file, List<T> list, System.Action<T, ushort> action) where T : IStaticDataBase, new()
		{
			list.Clear ();
			ushort count = 0;
			file.ReadUShort (ref count);
			for (ushort i = 0; i < count; ++i) {
				T stru = new T();
				stru.Load(file);
                if (action != null)
                    action(stru, i);
				if (stru.ID != 0)
					list.Add (stru);
			}
		}
		protected void _Load<T>(XQFileStream file, List<T> list) where T : IStaticDataBase, new()
		{
			_Load (file, list, null);
		}
		/// <summary>
		/// Validity here comes from the record's own IsDataValid flag rather than from a zero-ID
		/// check.
		/// </summary>
		protected void _Load<TKey, TValue>(XQFileStream file, Dictionary<TKey, TValue> dic, System.Action<TValue, ushort> action) where TValue : IStaticDataBase<TKey>, new()
		{
			if (dic == null) {
                dic = new Dictionary<TKey, TValue>();
			} else {
                dic.Clear();
			}
			ushort count = file.ReadUShort();
            TValue stru = default(TValue);
			for (ushort i = 0; i < count; ++i) {
                stru = new TValue();
				stru.Load(file);
                if (action != null)
                    action(stru, i);
                if (!dic.ContainsKey(stru.Key))
                {
                    if (stru.IsDataValid)
                        dic.Add(stru.Key, stru);
                }
                else
                {
                    Debug.LogError(stru.GetType() + " Has SameKey : " + stru.Key);
                }
			}
		}
		/// <summary>
		/// Groups records first by Type and then by Key. There is no callback and no zero check, so
		/// every record with a new Type/Key pair is stored.
		/// </summary>
		protected void _Load<Type, Key, Value>(XQFileStream file, Dictionary<Type, Dictionary<Key, Value>> dic) where Value : IStaticDataBase<Type, Key>, new()
		{
			dic.Clear ();
			ushort count = 0;
			file.ReadUShort (ref count);
			for (ushort i = 0; i < count; ++i)
			{
				Value stru = new Value ();
				stru.Load (file);
				if (dic.ContainsKey (stru.Type))
				{
					if (dic[stru.Type].ContainsKey(stru.Key))
					{
						Debug.LogError(stru.GetType() + " Has SameKey : " + stru.Key);
					}
					else
					{
						dic[stru.Type].Add(stru.Key, stru);
					}
				}
				else
				{
					dic.Add(stru.Type, new Dictionary<Key, Value>(){{stru.Key, stru}});
				}
			}
		}
	}

}
