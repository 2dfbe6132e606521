using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// The photo (screen capture and share) panel that screens dock in a place of their own: one
/// panel, moved from dock to dock. A photo calls the screen's start callback, then its end callback.
/// </summary>
public class PhotoCaptureControl
{
    private static Transform s_Panel = null;
    private static Transform s_Dock = null;
    private static Callback s_StartCB = null;
    private static Callback s_EndCB = null;

    public static Transform PhotoCapturePanel
    {
        get
        {
            if (s_Panel == null)
            {
                s_Panel = new GameObject("PhotoCapturePanel").transform;
            }
            return s_Panel;
        }
    }

    public static void AttachPhotoCapture(Transform dock, bool hideOthers = false, Callback startCB = null, Callback endCB = null, ShareUIFlag shareFlag = ShareUIFlag.None)
    {
        AttachPhotoCapture(dock, hideOthers, startCB, endCB, null, null, shareFlag);
    }

    public static void AttachPhotoCapture(Transform dock, Vector3 scale, bool hideOthers, Callback startCB, Callback endCB)
    {
        AttachPhotoCapture(dock, hideOthers, startCB, endCB);
        PhotoCapturePanel.localScale = scale;
    }

    /// <summary>
    /// buttonCB and buttonData belong to the panel's option button, shareFlag to its share button:
    /// neither is drawn here.
    /// </summary>
    public static void AttachPhotoCapture(Transform dock, bool hideOthers, Callback startCB, Callback endCB, CallBKWithData buttonCB, object buttonData, ShareUIFlag shareFlag)
    {
        s_Dock = dock;
        s_StartCB = startCB;
        s_EndCB = endCB;
        PhotoCapturePanel.parent = dock;
        PhotoCapturePanel.localPosition = Vector3.zero;
        PhotoCapturePanel.localScale = Vector3.one;
        PhotoCapturePanel.gameObject.SetActive(dock != null);
    }

    /// <summary>
    /// A photo taken with camera between the two corners; there is no image here to take.
    /// </summary>
    public static void AttachPhotoCaptureCamera(Transform dock, Camera camera, Vector3 topLeft, Vector3 bottomRight, Callback startCB, Callback endCB, ShareUIFlag shareFlag, string actionName)
    {
        AttachPhotoCapture(dock, true, startCB, endCB, shareFlag);
    }

    public static void DettachPhotoCapture()
    {
        s_Dock = null;
        s_StartCB = null;
        s_EndCB = null;
        if (s_Panel != null)
        {
            s_Panel.parent = null;
            s_Panel.gameObject.SetActive(false);
        }
    }

    public static void ChangeScale(float scale)
    {
        PhotoCapturePanel.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// Takes a photo with the docked panel, as its photo button does.
    /// </summary>
    public static void AutoPhoto()
    {
        if (s_Dock == null)
        {
            return;
        }
        if (s_StartCB != null)
        {
            s_StartCB();
        }
        if (s_EndCB != null)
        {
            s_EndCB();
        }
    }
}
