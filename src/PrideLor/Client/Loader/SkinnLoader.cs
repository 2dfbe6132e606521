using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// The default leg skin materials (boy, girl), loaded once from the assets under Skin/.
    /// </summary>
    public class SkinnLoader
    {
        private static Material[] s_DefaultLegSkinMat = new Material[2];

        public static Material GetDefaultLegSkinMat(bool isBoy)
        {
            int index = isBoy ? 0 : 1;
            if (s_DefaultLegSkinMat[index] == null)
            {
                s_DefaultLegSkinMat[index] = Resources.Load(isBoy ? "Skin/defaultleg_boy" : "Skin/defaultleg_girl", typeof(Material)) as Material;
            }
            return s_DefaultLegSkinMat[index];
        }

        public static void releasedefaultSkins()
        {
            s_DefaultLegSkinMat[0] = null;
            s_DefaultLegSkinMat[1] = null;
        }
    }
}
