/*
 * Holds a process-wide pool of loading-screen tip lines and hands out one at random. ParseTip
 * appends trimmed, non-empty lines from a text stream. Nothing clears the list, so parsing the
 * same stream twice doubles every tip. GetTipRandom returns an empty string until some tips are
 * loaded.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using System.IO;

namespace PrideLor.Client.Data.Tips {
	public class LoadingTipsMgr {

        private static List<string> s_LoadingTipList = new List<string>();

		private static System.Random m_Random = new System.Random();

		/// <summary>
		/// Parse Loading Tips From Io Stream Content
		/// </summary>
		/// <param name="tipStream"></param>
		public static void ParseTip(Stream tipStream)
		{
            using (StreamReader reader = new StreamReader(tipStream, CommonFunc.GetCharsetEncoding()))
			{
                char[] cfilterStart = new char[] { ' ', '\t' };
                char[] cfilterEnd = new char[] {' ', '\r', '\n', '\t'};
				string lineContent = null;
				while( (lineContent = reader.ReadLine()) != null )
				{
				    // Only spaces and tabs are removed at the start, while the end also loses
				    // stray CR and LF characters.
				    lineContent = lineContent.TrimEnd(cfilterEnd);
				    lineContent = lineContent.TrimStart(cfilterStart);
					if (lineContent.Length > 0)
					{
                        s_LoadingTipList.Add(lineContent);
					}

				}
				reader.Close();
			}
		}

		/// <summary>
		/// Get A Tip From loadingtip.txt
		/// </summary>
		/// <returns></returns>
		public static string GetTipRandom()
		{
            int count = s_LoadingTipList.Count;
			if (count > 0)
			{
				// Next(count) yields 0 to count-1, so with 3 tips the index is 0, 1 or 2.
				int index = m_Random.Next(count);
                return s_LoadingTipList[index];
			}
			
			return string.Empty;
		}
	}
}
