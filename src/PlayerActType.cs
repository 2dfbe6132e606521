/// <summary>
/// The move a player shown full screen plays (the full-screen show's move type): the star title
/// suit's show.
/// </summary>
public enum PlayerActType : byte
{
    Play_Interaction_Act_Cosplay5,
}
