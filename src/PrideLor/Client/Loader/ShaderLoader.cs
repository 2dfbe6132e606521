using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Shaders come with the assets that use them; releasing them frees what nothing uses any more.
    /// </summary>
    public class ShaderLoader
    {
        public static void ReleaseAllShader()
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
