/*
 * Chat emoticon kinds with explicit values 0 to 3, chat unlock rule kinds, and ISkinUnlock, a
 * file-loadable record holding one unlock kind and its tip strings.
 */
namespace PrideLor.Client.Data.Chat
{
    using PrideLor.Client.Common;
    using System;

    public enum ChatEmoticonType : byte
    {
        None = 0,
        Small = 1,
        Larger = 2,
        Action = 3
    }

    public enum ChatUnlockType : byte
    {
        None,
        Vip,
        Intimacy,
        Transform,
        UseItem,
        OwnCloth,
        Dance,
        Lantern,
        PhotoShare,
        StarShowAnn,
        Rank,
        LockForever
    }

    public interface ISkinUnlock : IXQFileLoadable
    {
        ChatUnlockType Key { get; set; }
        string[] Tips { get; }
    }
}
