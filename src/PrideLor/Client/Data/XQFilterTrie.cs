/*
 * Masks listed words in text. AddString stores each word as a path of character nodes ending in a
 * char 0 child. FilterChatDeny tries a match at every position, extends it as far as the trie
 * allows, and replaces the longest complete word found with the filter character.
 */
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace PrideLor.Client.Data
{
    public class XQFilterTrie
    {
        /// <summary>
        /// Nothing in this class sets this flag, so it stays false: words and text are both
        /// upper-cased before matching.
        /// </summary>
        private bool m_CaseSensitive;                   // 大小写是否敏感 默认大小写不敏感
        private char m_FilterFlag = '*';                // 用于替换脏话的字符
        private XQTrieNode m_RootNode;                  // 敏感词树形结构根节点

        public XQFilterTrie(char filterFlag)
        {
            m_FilterFlag = filterFlag;
            m_RootNode = new XQTrieNode((char)0xFFFF);
        }

        public void AddString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            if (!m_CaseSensitive)
            {
                str = str.ToUpper();
            }
            XQTrieNode node = m_RootNode;
            for (int i = 0; i < str.Length; i++)
            {
                node = node.AddChild(str[i]);
            }
            if (null != node)
            {
                // A char 0 child marks that the path up to this node is a complete word, which
                // lets words that are prefixes of other words coexist.
                node.AddChild((char)0);
            }
        }

        public string FilterChatDeny(string srcContent)
        {
            char[] replaceChars = null;
            if (string.IsNullOrEmpty(srcContent))
            {
                return srcContent;
            }

            string content = m_CaseSensitive ? srcContent : srcContent.ToUpper();
            XQTrieNode curNode = null;
            XQTrieNode findNode = null;
            int denyBegin = 0;
            int denyEnd = 0;

            for (int i = 0; i < content.Length; i++)
            {
                curNode = m_RootNode.GetChild(content[i]);
                if (null == curNode)
                {
                    continue;
                }

                denyBegin = i;
                // A one-character word ends right away at denyBegin + 1; otherwise no match has
                // been found yet.
                denyEnd = (null != curNode.GetChild((char)0)) ? denyBegin + 1 : denyBegin;
                // Walks the longest path present in the trie and remembers the end of the longest
                // complete word seen along it. If no node on the path has a marker, nothing
                // starting at i is masked.
                for (int j = denyBegin + 1; j < content.Length; j++)
                {
                    findNode = curNode.GetChild(content[j]);
                    if (null == findNode)
                    {
                        break;
                    }
                    curNode = findNode;
                    if (null != curNode.GetChild((char)0))
                    {
                        denyEnd = j + 1;
                    }
                }

                if (denyEnd == denyBegin)
                {
                    // 未查找到叶子节点，非脏话
                    continue;
                }

                // The copy is taken from the original text, so characters that are not masked keep
                // their original case. If nothing matches, the input string is returned unchanged.
                if (null == replaceChars)
                {
                    replaceChars = srcContent.ToCharArray();
                }

                // For words "AB" and "ABCD", the text "abcx" matches "AB" at position 0 but breaks
                // at 'x', so the result is "**cx". Scanning then continues from position 1, so
                // overlapping matches are still checked.
                for (int k = denyBegin; k < denyEnd; k++)
                {
                    replaceChars[k] = m_FilterFlag;
                }
            }

            return (null != replaceChars) ? new string(replaceChars) : srcContent;
        }
    }

    /// <summary>
    /// Children are created on demand. AddChild returns the existing child when there is one, so
    /// words that share a prefix share nodes.
    /// </summary>
    public class XQTrieNode
    {
        private char m_Data = (char)0xFFFF;
        private IDictionary<char, XQTrieNode> m_Children;

        public XQTrieNode(char data)
        {
            m_Data = data;
        }

        public XQTrieNode GetChild(char c)
        {
            return (null != m_Children) && m_Children.ContainsKey(c) ? m_Children[c] : null;
        }

        public XQTrieNode AddChild(char c)
        {
            if (null == m_Children)
            {
                m_Children = new Dictionary<char, XQTrieNode>();
            }

            if (!m_Children.ContainsKey(c))
            {
                m_Children.Add(c, new XQTrieNode(c));
            }

            return m_Children[c];
        }
    }

}
