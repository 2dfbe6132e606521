using UnityEngine;

/// <summary>
/// The shortcut board of the world and lobby screens; InitShortCut sets it up when the screen shows.
/// </summary>
public class ShortCut_Control : MonoBehaviour
{
    public void InitShortCut()
    {
    }
}
