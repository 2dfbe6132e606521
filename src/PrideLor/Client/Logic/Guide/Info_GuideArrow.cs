using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// Where the guide arrow points: the node it goes under, its direction, and the area around
    /// it that the guide leaves undimmed.
    /// </summary>
    public class Info_GuideArrow
    {
        public Transform mArrowNode;
        public GuideArrowDir mArrowDir;
        public Camera m_Camera;
        public Transform mDockTL;
        public Transform mDockBR;
        public GameLayer mArrowLayer = GameLayer.UI;
        public bool mIsFullScreen;
    }
}
