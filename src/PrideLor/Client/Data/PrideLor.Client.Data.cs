/*
 * Contracts for static data records: each loads itself via IXQFileLoadable.Load from an
 * XQFileStream, and exposes a uint ID, a typed key with a validity flag, or a type and key.
 */
namespace PrideLor.Client.Data
{
    using PrideLor.Client.Common;
    using System;

    public interface IStaticDataBase : IXQFileLoadable
    {
        uint ID { get; }
    }

    public interface IStaticDataBase<TKey> : IXQFileLoadable
    {
        TKey Key { get; }
        bool IsDataValid { get; }
    }

    public interface IStaticDataBase<TType, TKey> : IXQFileLoadable
    {
        TType Type { get; }
        TKey Key { get; }
    }

    public interface IXQFileLoadable
    {
        bool Load(XQFileStream file);
    }
}
