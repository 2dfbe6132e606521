namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from its callers: the kind of a child attribute
    /// sync. ChildLogic updates the child shown in the scene for sync type 2, the out-state sync.
    /// </summary>
    public enum EMD_Child_Sync_Type : byte
    {
        ChildSyncOut = 2,
    }
}
