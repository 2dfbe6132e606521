using System.Collections.Generic;

namespace PrideLor.Client.Data.Child
{
    /// <summary>
    /// The animations of one child state: animation ids for a boy and for a girl, the gaps
    /// between them and the play mode.
    /// </summary>
    public class ChildAniList
    {
        public List<uint> BoyAniList = new List<uint>();
        public List<uint> GrilAniList = new List<uint>();
        public List<uint> GapTime = new List<uint>();
        public uint m_PlayMode;
    }
}
