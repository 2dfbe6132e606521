// Stand-in for NGUI's UIButtonColor: the colours a button shows normally, under the pointer and
// when pressed.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
}
