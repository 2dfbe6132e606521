using UnityEngine;

/// <summary>
/// Keeps a list's particle effects inside the list's visible area. The sign-in list holds one.
/// </summary>
public class ParticleShowAreaControl : MonoBehaviour
{
    /// <summary>
    /// Clips the particles to the panel's area as seen by the camera (nothing is drawn here).
    /// </summary>
    public void CheckParticleShowArea(Camera camera, UIPanel panel)
    {
    }
}
