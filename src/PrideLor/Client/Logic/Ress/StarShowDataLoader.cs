using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the star show's tables into StaticData.StarShowDataMgr, in the layout
    /// CStarShowDataMgr.Load reads: the agent's clothes, greetings, agent actions, levels, level-ups,
    /// gifts, favours, announcements, refresh prices and quick-finish prices, each a ushort count
    /// and its rows.
    /// </summary>
    public class StarShowDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            XQFileStream xqFileStream = new XQFileStream();
            xqFileStream.Open(bytes);
            if (!StaticData.StarShowDataMgr.Load(xqFileStream))
            {
                Debug.LogError("StarShowDataLoader load data failed!");
            }
        }
    }
}
