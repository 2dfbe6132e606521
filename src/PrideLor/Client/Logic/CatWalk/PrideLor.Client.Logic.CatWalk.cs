/*
 * Tempo item run states, click outcomes and sides; each defaults to its first member: Waitting,
 * None and None.
 */
namespace PrideLor.Client.Logic.CatWalk
{
    public enum TempItemState : byte
    {
        Waitting,
        Running,
        Finish
    }

    public enum TempoClickState : byte
    {
        None,
        Click,
        Miss
    }

    public enum TempoItemType : byte
    {
        None,
        left,
        right
    }
}
