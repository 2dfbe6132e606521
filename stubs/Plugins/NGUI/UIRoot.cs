// Stand-in for NGUI's UIRoot: marks the top of a UI hierarchy.
public class UIRoot : UnityEngine.MonoBehaviour
{
}
