/*
 * Byte-sized new-function showcases: None 0, StarShow 1, CatTreasure 2.
 */
namespace PrideLor.Client.Common
{
    public enum ShowNewFunction : byte
    {
        None,
        StarShow,
        CatTreasure,
    }
}
