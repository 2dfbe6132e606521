/// <summary>
/// The animation layers extra clips play on, above the body's own (0).
/// </summary>
public static class CharacterExtendAnimationPriority
{
    public const int StarShow = 1;
}
