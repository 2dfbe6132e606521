using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

/// <summary>
/// A player in a dance room: it stands where the room puts it and walks under the room's move type
/// (RoomData.MoveType), as the server moves it and as it walks up to an interaction.
/// </summary>
public class PlayerRoomStyle : PlayerStyle
{
    private Moving move;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Room; }
    }

    public override bool CanMove
    {
        get { return true; }
    }

    public override void AddMovingScript()
    {
        if (move == null)
        {
            move = new Moving();
        }
        move.AddMovingScript(OwnerPlayer, RoomData.MoveType);
    }

    public override void RemoveMovingScript()
    {
        if (move != null)
        {
            move.RemoveMovingScript();
        }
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
