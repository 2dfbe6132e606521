/*
 * Tags a JSON node as number, string, array or object.
 */
namespace PrideLor.Client.Common.Json
{
    using System;

    public enum JsonType : byte
    {
        Value_Number,
        Value_String,
        Array,
        Object
    }
}
