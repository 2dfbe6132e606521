using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// A player in a dance room: it stands where the room puts it and does not walk.
/// </summary>
public class PlayerRoomStyle : PlayerStyle
{
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Room; }
    }

    /// <summary>
    /// Whether physics leaves the player be (true) or moves it (false).
    /// </summary>
    public void SetKinematic(bool isKinematic)
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = isKinematic;
        }
    }
}
