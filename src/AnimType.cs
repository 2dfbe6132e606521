/// <summary>
/// The kinds of clip the amusement player style plays; the value indexes its state params.
/// </summary>
public enum AnimType : byte
{
    Scene = 0,
    Action = 1,
    Behaivour = 2,
}
