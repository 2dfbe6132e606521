
/*
 * Byte-sized movement modes: None 0, Walk 1, Fly 2.
 */
namespace PrideLor.Client.Common
{
    public enum PlayerMoveType : byte
    {
        None,
        Walk,
        Fly
    }
}
