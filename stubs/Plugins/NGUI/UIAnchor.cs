// Stand-in for NGUI's UIAnchor: keeps the camera its object is anchored to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
