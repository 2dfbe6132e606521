using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// A thing in a scene that players use (a ride, a swing, a seat), known to the scene by its
    /// index.
    /// </summary>
    public interface ISceneItem
    {
        int ItemIndex { get; }
        byte DeviceID { get; }
        AmusementDevice DeviceType { get; }
        byte InviteType { get; set; }
        bool IsTransport { get; }
        bool NeedKinematic { get; }
        bool HideTitle { get; }
        float Distance { get; }
        Vector3 CameraRotate { get; }
        Transform Center { get; }
        Transform TransCoupleEffect { get; }
        Transform Trans { get; }
        GameObject Go { get; }
        IBehaviourOperation SceneBehaviour { get; }
    }
}
