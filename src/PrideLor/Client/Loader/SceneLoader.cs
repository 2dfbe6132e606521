using UnityEngine;
using System.Collections;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the stage scenes by name.
    /// </summary>
    public class SceneLoader
    {
        public static IEnumerator LoadStageScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
            yield return null;
        }
    }
}
