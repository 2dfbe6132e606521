using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.ThemeCheck
{
    /// <summary>
    /// Theme amusement scenes: those a cloth effect transform names as its amusement scene.
    /// </summary>
    public class AmusementThemeCheck : ThemeCheckBase
    {
        public uint GetClothEffectTransformID(int sceneID)
        {
            return StaticData.TransfomrInfoMgr.GetClothEffectTransformIDByAmusementID(sceneID);
        }

        public bool IsThemeScene(int sceneID)
        {
            return GetClothEffectTransformID(sceneID) != 0;
        }
    }
}
