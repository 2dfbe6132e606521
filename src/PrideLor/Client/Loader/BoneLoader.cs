using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// The child's bone prefab, loaded once from the assets under Bone/ and shared by every child.
    /// </summary>
    public class BoneLoader
    {
        private static Object s_ChildBone = null;

        public static Object GetChildBone()
        {
            if (s_ChildBone == null)
            {
                s_ChildBone = Resources.Load("Bone/childbone", typeof(GameObject));
            }
            return s_ChildBone;
        }

        public static void RelaeseAllBone()
        {
            s_ChildBone = null;
        }
    }
}
