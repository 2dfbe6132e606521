/// <summary>
/// What the cloth effect window opens on: the zone (replacing an effect or levelling it up) and
/// the type of the item it was opened from.
/// </summary>
public class ClothEffectUIParam
{
    public enum Zone
    {
        Replace,
        LevelUp,
    }

    public Zone m_Zone;
    public uint m_itemType;
}
