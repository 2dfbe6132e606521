// Stand-in for NGUI's UIStretch: a component that would stretch its object to the screen; it only
// has to be there and be turned on and off.
public class UIStretch : UnityEngine.MonoBehaviour
{
}
