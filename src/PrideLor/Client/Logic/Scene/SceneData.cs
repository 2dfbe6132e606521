/*
 * Decides whether camera body detection should run in a scene. It reads a comma-separated ignore
 * list from system settings once, caches it on the singleton and checks each scene against it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using System.Collections.Generic;

namespace PrideLor.Client.Logic.Scene
{
    public class SceneData : InstanceBase<SceneData>
    {
        List<string> m_IgnoreDetectionList;

        /// <summary>
        /// 当前场景是否需要开启人体感应
        /// </summary>
        public bool IsOpenCameraDetection(SceneMove sceneMove)
        {
            if (m_IgnoreDetectionList == null)
            {
                m_IgnoreDetectionList = new List<string>();
                string str = SystemSetting.GetSceneIgnoreDetetion();
                if (!string.IsNullOrEmpty(str))
                {
                    m_IgnoreDetectionList.AddRange(str.Split(','));
                }
            }

            // A scene is excluded if the list holds either its enum name or its integer value, so
            // the setting may use either form. An empty setting leaves the list empty and
            // detection on for every scene.
            return !m_IgnoreDetectionList.Contains(sceneMove.ToString()) && !m_IgnoreDetectionList.Contains(((int)sceneMove).ToString());
        }
    }
}
