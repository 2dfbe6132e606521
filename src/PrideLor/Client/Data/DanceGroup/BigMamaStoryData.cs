using System.Collections.Generic;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// A big mama story: the NPCs that take part and its lines in order.
    /// </summary>
    public class BigMamaStoryData
    {
        public List<byte> m_ListNpcID = new List<byte>();
        public List<BigMamaStoryContent> m_ListContent = new List<BigMamaStoryContent>();
    }
}
