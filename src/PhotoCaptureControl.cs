using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// The photo (screen capture and share) panel that screens dock in a place of their own: one
/// panel, moved from dock to dock. Its photo button calls the screen's start callback, takes the
/// screen's picture at the end of the frame and then calls the end callback; its share buttons
/// hand the last picture to the platform's share, the micro-blog one with the screen's share flag.
/// </summary>
public class PhotoCaptureControl : MonoBehaviour
{
    private static Transform s_Panel = null;
    private static Transform s_Dock = null;
    private static Callback s_StartCB = null;
    private static Callback s_EndCB = null;
    private static ShareUIFlag s_ShareFlag = ShareUIFlag.None;

    /// <summary>
    /// Where the photo is kept until the next one.
    /// </summary>
    public static string PhotoPath
    {
        get { return Application.persistentDataPath + "/SharePhoto.png"; }
    }

    public static Transform PhotoCapturePanel
    {
        get
        {
            if (s_Panel == null)
            {
                GameObject panel = new GameObject("PhotoCapturePanel");
                panel.AddComponent<PhotoCaptureControl>();
                AddButton(panel, "m_PhotoBtn", "OnClickPhoto");
                AddButton(panel, "m_ShareBtn", "OnClickShare");
                AddButton(panel, "m_WeixinBtn", "OnClickWeixin");
                s_Panel = panel.transform;
            }
            return s_Panel;
        }
    }

    private static void AddButton(GameObject panel, string name, string functionName)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = panel.transform;
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = panel;
        message.functionName = functionName;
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
    /// buttonCB and buttonData belong to the panel's option button, which is not drawn here.
    /// </summary>
    public static void AttachPhotoCapture(Transform dock, bool hideOthers, Callback startCB, Callback endCB, CallBKWithData buttonCB, object buttonData, ShareUIFlag shareFlag)
    {
        s_Dock = dock;
        s_StartCB = startCB;
        s_EndCB = endCB;
        s_ShareFlag = shareFlag;
        PhotoCapturePanel.parent = dock;
        PhotoCapturePanel.localPosition = Vector3.zero;
        PhotoCapturePanel.localScale = Vector3.one;
        PhotoCapturePanel.gameObject.SetActive(dock != null);
    }

    /// <summary>
    /// A photo taken with camera between the two corners; the screen's picture stands for it.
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
        s_ShareFlag = ShareUIFlag.None;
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
        PhotoCapturePanel.GetComponent<PhotoCaptureControl>().StartCoroutine(TakePhoto(s_StartCB, s_EndCB));
    }

    /// <summary>
    /// The screen hides what it keeps out of the photo in the start callback; the picture is
    /// taken once that frame is drawn.
    /// </summary>
    private static IEnumerator TakePhoto(Callback startCB, Callback endCB)
    {
        if (startCB != null)
        {
            startCB();
        }
        yield return new WaitForEndOfFrame();
        ScreenCapture.CaptureScreenshot(PhotoPath);
        if (endCB != null)
        {
            endCB();
        }
    }

    private void OnClickPhoto()
    {
        AutoPhoto();
    }

    private void OnClickShare()
    {
        MainLogic.SharePhoto(PhotoPath, ShareContentMgr.GetContent(SharePlatform.SinaWeibo), SharePlatform.SinaWeibo.ToString(), ((int)s_ShareFlag).ToString());
    }

    private void OnClickWeixin()
    {
        MainLogic.SharePhotoToWeixin(PhotoPath);
    }
}
