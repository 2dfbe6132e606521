/// <summary>
/// What a round of the heart beat stage is, the start of a traditional (timeline) round or a drum
/// round.
/// </summary>
public enum TraditionalType : byte
{
    TradiTionStart,
    Taigu,
}
