namespace PrideLor.Client.Common
{
    /// <summary>
    /// The kind of a child attribute sync. ChildLogic updates the child shown in the scene for sync
    /// type 2, the out-state sync.
    /// </summary>
    public enum EMD_Child_Sync_Type : byte
    {
        ChildSyncOut = 2,
    }
}
