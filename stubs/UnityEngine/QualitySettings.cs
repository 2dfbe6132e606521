// Stand-in for the Unity engine: QualitySettings, the vertical sync count the game sets. Nothing
// is drawn, so the count is only kept.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
