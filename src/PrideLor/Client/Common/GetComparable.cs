/*
 * Delegate type that maps a value of type T to an IComparable key.
 */
using System;


namespace PrideLor.Client.Common
{
    public delegate IComparable GetComparable<T>(T t);
}
