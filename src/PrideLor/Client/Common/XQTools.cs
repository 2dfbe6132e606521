/*
 * Builds multi-key sort comparers. SortComparer asks each selector for an IComparable per item,
 * and the first key that differs decides the order, optionally negated. SortComparison places
 * nulls last and runs a chain of compare functions on the non-null items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


namespace PrideLor.Client.Common
{
	public class SortComparer<T> : IComparer<T>
	{
		// 将传入的IComparable转换为IComparable。
		private GetComparable<T>[] getIComparableArr;
		// 对应执行 IComparab接口的 CompareTo方法 后是否 反转结果。
		private bool[] reverseArr;

		public SortComparer(params GetComparable<T>[] getIComparableArr)
			:this(getIComparableArr, null)
		{
		}

		/// <summary>
		/// reverseArr[i] flips key i; keys past its end, or all keys when it is null, sort
		/// ascending.
		/// </summary>
		public SortComparer(GetComparable<T>[] getIComparableArr, params bool[] reverseArr) {
			this.getIComparableArr = getIComparableArr;
			this.reverseArr = reverseArr;
		}

		public int Compare(T x, T y) {
			int ret = 0;
			if(getIComparableArr != null) {
				GetComparable<T> getIComparable = null;
				System.IComparable t1Comparable = null;
				System.IComparable t2Comparable = null;
				for(int i = 0; i < getIComparableArr.Length; ++i) {
					getIComparable = getIComparableArr[i];
					// Since any non-zero result has already broken the loop, a null selector logs
					// and returns 0, treating the items as equal.
					if(getIComparable == null) {
						Debug.LogError("SortUtility.SortByComparableArr getIComparable can not be null.");
						break;
					}
					t1Comparable = getIComparable(x);
					t2Comparable = getIComparable(y);
					if(t1Comparable != null && t2Comparable != null) {
						ret = t1Comparable.CompareTo(t2Comparable);
						if(ret != 0) {
							if(reverseArr != null && i < reverseArr.Length)
							{
								// Example with selectors for level and name and reverseArr {true}:
								// levels 5 vs 3 give 1, flipped to -1, so the higher level sorts
								// first; equal levels fall through to name, ascending.
								ret = reverseArr[i] ? -ret : ret;
							}
							break;
						}
					}
					else {
						// A null comparable on either side skips that key with a warning and moves
						// on to the next key.
						if(t1Comparable == null) {
							Debug.LogWarning("SortUtility.SortByComparableArr t1Comparable should not be null.");
						}
						if(t2Comparable == null) {
							Debug.LogWarning("SortUtility.SortByComparableArr t2Comparable should not be null.");
						}
					}
				}
			}
			return ret;
		}
	}

	public class SortComparison<T> where T: class
	{
		public delegate int CompareFunc(ref T a, ref T b);
		private CompareFunc[] m_compares;

		public SortComparison(params CompareFunc[] compares) {
			m_compares = compares;
		}

		public int Compare(T a, T b) {
			// Nulls sort after non-null items, so the compare functions never see null.
			if (a == null)
				return 1;

			if (b == null)
				return -1;

			int ret = 0;
			if(m_compares != null) {
				for(int i = 0; i < m_compares.Length; ++i) {
					ret = m_compares[i](ref a, ref b);
					if(ret != 0)
						break;
				}
			}
			return ret;
		}
	}
}
