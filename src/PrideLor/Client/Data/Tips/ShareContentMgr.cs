/*
 * Turns an INI-like share text into random share messages for a social platform. ParseShareConfig
 * creates the single static instance on first use and fills its section map, replacing what an
 * earlier parse stored. GetContent returns an empty string until that has happened. A message is
 * one random line from the Text section followed by one to five random lines from the section
 * whose title equals the platform enum's name. Only four section titles are recognised, and each
 * content line is collected under the most recent recognised header.
 */
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using UnityEngine;
using System.IO;

namespace PrideLor.Client.Data.Tips
{
	/// <summary>
	/// Manage Share Content
	/// </summary>
	public class ShareContentMgr
	{
		private readonly string TextSection = "Text";

		/// <summary>
		/// Key : Platform Type
		/// Value : Section Based On Type
		/// </summary>
		private Dictionary<string, List<string>> m_AllShare = new Dictionary<string, List<string>>();

		/// <summary>
		/// Created on the first ParseShareConfig call; GetContent only checks it for null and never
		/// creates it.
		/// </summary>
		private static ShareContentMgr m_ShareContentInstance = null;

		public static void ParseShareConfig(Stream shareStream)
		{
            if (m_ShareContentInstance == null) {
                m_ShareContentInstance = new ShareContentMgr();
            }
		    m_ShareContentInstance.ParseShare(shareStream);
		}

        /// <summary>
        /// Get Share Content
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
		public static string GetContent(SharePlatform platform)
		{
			if(m_ShareContentInstance != null)
				return m_ShareContentInstance.GetContentRandom(platform);
			
			return string.Empty;
		}
		
		#region ShareContent Method
		
		private void ParseShare(Stream shareStream)
		{
			m_AllShare.Clear();
		
			try {

                using (StreamReader sw = new StreamReader(shareStream, CommonFunc.GetCharsetEncoding()))
				{
                    char[] cfilter1 = new char[] { ' ', '\t' };
                    char[] cfilter2 = new char[] { ' ', '\r', '\n', '\t' };
					string sectionTitle = string.Empty;
					// Stays null until the first recognised header, so lines above that header are
					// ignored.
					List<string> shareContentLine = null;
					string lineContent = null;
					while( (lineContent = sw.ReadLine()) != null )
					{
					    string content = lineContent;
					    content = content.TrimStart(cfilter1);
                        content = content.TrimEnd(cfilter2);
						// A bracketed line with an unrecognised title is not a header and falls
						// through as an ordinary content line of the current section.
						if(_ParseSection(content, ref sectionTitle))
						{
							// A title that appears twice reuses its list, so the lines of both
							// blocks are merged.
							if (m_AllShare.ContainsKey(sectionTitle))
							{
								shareContentLine = m_AllShare[sectionTitle];
							}
							else
							{
								shareContentLine = new List<string>();
								m_AllShare.Add (sectionTitle, shareContentLine);
							}
						}
						else if (shareContentLine != null)
						{
							if (content != null && content != string.Empty)
							{
								if (m_AllShare.ContainsKey(sectionTitle))
								{
									m_AllShare[sectionTitle].Add(content);
								}
							}
						}
						
					}
					sw.Close();
				}
			}
			catch (FileNotFoundException e)
			{
				// A missing file or folder is logged and parsing stops; sections read up to that
				// point stay in the map.
				UnityEngine.Debug.LogException(e);
				return;
			}
			catch (DirectoryNotFoundException dirE)
			{
				UnityEngine.Debug.LogException(dirE);
				return;
			}
		}
		
		private bool _ParseSection(string parseContent, ref string sectionTitle)
		{
			// Section Defined 
			if (parseContent.Length > 0 && parseContent[0] == '[' && parseContent[parseContent.Length - 1] == ']')
			{
				string sectionContent = parseContent.Substring(1, parseContent.Length - 2);
				if (IsCorrectSection(sectionContent))
				{
					sectionTitle = sectionContent;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Judge Input Section Is Correct
		/// </summary>
		/// <param name="section">sectionname</param>
		/// <returns>Is Correct Section</returns>
		private bool IsCorrectSection(string section)
		{
			if(section.Equals("Qzone") || section.Equals("SinaWeibo") || section.Equals("WeChat") || section.Equals(TextSection) )
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Get Share Content By Section Random Pattern
         /// Split to section : 1 , 2 , 3 , 4 , 5 
         /// Text ;   Motion 1 - 5 ; Text;
		/// </summary>
		/// <param name="platform">Qzone, SinaWeibo, WeChat</param>
		/// <returns>Accoring Share Content</returns> 
		public string GetContentRandom(SharePlatform platform)
		{
			string motionContent = GetMotionRandom(platform);
			
			string textContent = GetRandomBySection(TextSection);
			
			// Text comes first, then the platform lines. Either part is empty if its section is
			// missing or has no lines.
			string totalContent = textContent + motionContent;

			return totalContent;
		}
		
		private string GetMotionRandom(SharePlatform platform)
		{
			StringBuilder sb = new StringBuilder();
			// The int overload of UnityEngine.Random.Range excludes its upper bound, so this gives
			// 1 to 5 lines. Each pick is independent, so the same line can repeat.
			int motionLine = Random.Range(1, 6);
			for ( int i = 0; i < motionLine; ++i )
			{
				sb.Append(GetRandomBySection(platform.ToString()));
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Random Get Some Line
		/// </summary>
		/// <param name="section"></param>
		/// <returns></returns>
		private string GetRandomBySection(string section)
		{
			string content = string.Empty;
			if (m_AllShare.ContainsKey(section))
			{
				int totalCount = m_AllShare[section].Count;
				if (totalCount > 0)
				{
					// Range(0, totalCount) returns 0 to totalCount-1; with 4 lines the index is 0
					// to 3.
					int randIndex = Random.Range(0, totalCount);
					content = m_AllShare[section][randIndex];
				}
			}
			return content;
		}
		#endregion
	}
}
