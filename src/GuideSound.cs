using UnityEngine;

/// <summary>
/// The sounds of the drum tutorial; the tutorial's operators are given it.
/// </summary>
public class GuideSound : MonoBehaviour
{
}
