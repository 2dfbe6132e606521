using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into the star hall's scene (its LWStarHall scene part), with the star window
    /// opened in the scene as the main window.
    /// </summary>
    public class LWStarHallScenSwitch : SceneSwitchBase
    {
        /// <summary>
        /// A trial's room, left for the hall from its score, is torn down before the switch starts:
        /// its dancers go, and the main player is the player's own again. From the world there is
        /// no room to tear down.
        /// </summary>
        public LWStarHallScenSwitch()
        {
            if (RoomData.RoomID > 0)
            {
                RoomData.DestroyRoom();
            }
        }

        public override string SceneName
        {
            get { return "LWStarHall"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.LWStarHall) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lwstar, new LWStarParam(true, false, UIFlag.none));
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lwstar);
        }
    }
}
