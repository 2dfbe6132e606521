/*
 * Write-only contract for giving a spring camera the player's Transform.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface ISpringCameraControl
    {
        Transform PlayerTran{set;}
    }
}
