/*
 * Lets Unity serialize a dictionary as a list of key/value objects and turns that list into a
 * Dictionary on first read; the indexer reads through that cached dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common {
	/// <summary>
	/// 可序列化的字典 支持复杂形式。
	/// </summary>
	public abstract class SerializableDictionary<TKey, TValue, TKVP> where TKVP : SerializableKVP<TKey, TValue> {
		
		[SerializeField]
		private List<TKVP> m_KVList = null;
		private Dictionary<TKey, TValue> m_KVDic = null;

		protected SerializableDictionary() {
			
		}

		public Dictionary<TKey, TValue> KVDic {
            get {
				// Built only once, so edits to m_KVList after the first read are not picked up,
				// and a null list leaves KVDic null.
				if(m_KVDic == null && m_KVList != null) {	// 仅转换一次
					m_KVDic = new Dictionary<TKey, TValue>();
					SerializableKVP<TKey, TValue> kvp = null;
					TKey key = default(TKey);
					for (int i = 0; i < m_KVList.Count; ++i) {
						kvp = m_KVList[i];
						if(kvp != null) {
							key = kvp.Key;
							// Null entries are skipped, and for duplicate keys the first entry in
							// the list wins.
							if(!m_KVDic.ContainsKey(key)) {
								m_KVDic.Add(key, kvp.Value);
							}
						}
					}
				}
				return m_KVDic;
            }
        }

		public TValue this[TKey key] {
            get {
				TValue retValue = default(TValue);
				var kvDic = KVDic;
				// A missing key or a null dictionary yields default(TValue) instead of throwing.
				if(kvDic != null && kvDic.ContainsKey(key)) {
					retValue = kvDic[key];
				}
				return retValue;
            }
        }
	}

	/// <summary>
	/// 可序列化的键值对
	/// </summary>
	public abstract class SerializableKVP<TKey, TValue> {

		[SerializeField]
		private TKey m_Key = default(TKey);
		[SerializeField]
		private TValue m_Value = default(TValue);
		
		protected SerializableKVP() {
			
		}

		public TKey Key { get { return m_Key; }}
		public TValue Value { get { return m_Value; }}
	}

}
