// Stand-in for NGUI's UICamera: the camera that takes the UI's input. It keeps the touch being
// handled and the layers it sends events to; no input is read here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    public static Vector2 lastTouchPosition;

    public LayerMask eventReceiverMask = -1;
}
