using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The tempo mode of a catwalk stage, LineCount groups of ItemCount beats, each beat UnitTime
    /// long; the scenes are called back as a beat and as a group ends. Released when the stage is
    /// left.
    /// </summary>
    public class CatWalkStageTempoModeManage : InstanceBase<CatWalkStageTempoModeManage>
    {
        private List<TempoItemInfo> m_Items = new List<TempoItemInfo>();

        public Callback<int> CallBackClick;
        public Callback<int> CallBackGroupEnd;

        public int ItemCount { get; private set; }
        public int LineCount { get; private set; }
        public float UnitTime { get; private set; }

        /// <summary>
        /// The beat at the index, counted over the groups in order; a beat not met yet when the
        /// index is past those the stage has.
        /// </summary>
        public TempoItemInfo GetTempoItemInfo(int index)
        {
            return index >= 0 && index < m_Items.Count ? m_Items[index] : new TempoItemInfo();
        }

        /// <summary>
        /// The stage's beats and the scenes' callbacks are dropped; the next stage starts from none.
        /// </summary>
        public void ReleaseCatWalkStageInfo()
        {
            m_Items.Clear();
            ItemCount = 0;
            LineCount = 0;
            UnitTime = 0f;
            CallBackClick = null;
            CallBackGroupEnd = null;
        }
    }
}
