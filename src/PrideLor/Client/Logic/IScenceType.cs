using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// The base of the behaviours of one kind of scene (world, room, wedding and so on), put on the
    /// scene's root as its current scene.
    /// </summary>
    public abstract class IScenceType : NetMonoBehaviour, IScene
    {
        public abstract IEnumerator IEPlayerEnterScene(bool bNewStyle);

        public virtual void OnReleaseScene()
        {
        }
    }
}
