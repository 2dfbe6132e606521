/*
 * Static cache of the puzzle event. PuzzleLogic fills it from the server's sync reply and changes
 * it from the piece replies.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Puzzle;

namespace PrideLor.Client.Logic.Puzzle
{
    /// <summary>
    /// The puzzles of the running puzzle event with their pieces, and the event's help text.
    /// </summary>
    public class PuzzleData
    {
        public static bool m_PuzzleOpen = false;
        public static string m_HelpTitle = string.Empty;
        public static string m_HelpContent = string.Empty;
        public static List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

        public static PuzzleInfo GetPuzzleInfoByID(int puzzleID)
        {
            // Linear search that returns the first puzzle with the ID, or null.
            for (int i = 0; i < m_PuzzleList.Count; i++)
            {
                if (m_PuzzleList[i].m_PuzzleID == puzzleID)
                {
                    return m_PuzzleList[i];
                }
            }
            return null;
        }

        public static void ClearPuzzleCache()
        {
            m_PuzzleOpen = false;
            m_HelpTitle = string.Empty;
            m_HelpContent = string.Empty;
            // Assigns a new list rather than clearing, so a list handed out earlier keeps its
            // contents.
            m_PuzzleList = new List<PuzzleInfo>();
        }
    }
}
