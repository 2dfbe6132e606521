using System.Collections;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// One kind of scene switch: the scene to load, its animations, the scene behaviours to add,
    /// its players, and its UI and data, in that order.
    /// </summary>
    public abstract class SceneSwitchBase
    {
        public abstract string SceneName { get; }

        /// <summary>
        /// Told true while the scene is made, false when it is done.
        /// </summary>
        public virtual bool IsCreatingScene
        {
            set { }
        }

        public virtual IEnumerator LoadSceneAnimation()
        {
            yield break;
        }

        public virtual IScenceType AddComponent()
        {
            return null;
        }

        public virtual IEnumerator CreateScenePlayer()
        {
            yield break;
        }

        public virtual IEnumerator PrepareUIAndData()
        {
            yield break;
        }
    }
}
