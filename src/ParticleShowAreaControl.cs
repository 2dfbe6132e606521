using UnityEngine;

/// <summary>
/// Keeps a list's particle effects inside the list's visible area. The sign-in list holds one; no
/// member of it is called.
/// </summary>
public class ParticleShowAreaControl : MonoBehaviour
{
}
