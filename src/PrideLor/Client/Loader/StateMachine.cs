/*
 * Plain data holders for an animation state graph: each AniState has a name, a speed, a motion
 * name and its outgoing TranState list. Each transition names its source and destination states
 * with offset, duration and exit-time values.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Loader
{
    public class AniState
    {
        /// <summary>
        /// Initialized empty so callers can add transitions without creating the list first.
        /// </summary>
        public  List<TranState> Trans = new List<TranState>();

        public string Name
        {
            get;
            set;
        }
        public float Speed
        {
            get;
            set;
        }
        public string Motion
        {
            get;
            set;
        }
    }

    public class TranState
    {
        public string SrcState
        {
            get;
            set;
        }
        public string DestState
        {
            get;
            set;
        }
        public float TranOffset
        {
            get;
            set;
        }
        public float TranDuration
        {
            get;
            set;
        }
        public float ExitTime
        {
            get;
            set;
        }
        public bool IsBoy
        {
            get;
            set;
        }
    }
}
