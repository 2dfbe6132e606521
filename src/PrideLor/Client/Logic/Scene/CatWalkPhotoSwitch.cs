using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the catwalk's photo stage, on the photo-info reply, whose window is given the
    /// reply (the top dancers and whether the player won).
    /// </summary>
    public class CatWalkPhotoSwitch : SceneSwitchBase
    {
        private GameMsg_S2C_TShow_GetPhotoInfoRes m_PhotoInfo;

        public CatWalkPhotoSwitch(GameMsg_S2C_TShow_GetPhotoInfoRes photoInfo)
        {
            m_PhotoInfo = photoInfo;
        }

        public override string SceneName
        {
            get { return "catwalk_photo"; }
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_catwalkphoto, m_PhotoInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_catwalkphoto);
        }
    }
}
