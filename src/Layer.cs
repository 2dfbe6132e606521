/// <summary>
/// The animation layers a dancer's clips play on: walking on the body's base layer, dance moves on
/// the layer the dance sequence uses (4).
/// </summary>
public static class Layer
{
    public const int WALK = 0;
    public const int DANCE = 4;
}
