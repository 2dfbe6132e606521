/*
 * Read-only review animation style built from IAniClipInfo clips and a float interval.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface IReviewStyleParam
    {
        float IntervalDuration { get; }
        IAniClipInfo IdleInfo { get; }
        IAniClipInfo[] LoopInfos { get; }
    }
}
