/*
 * A Hashtable that also records keys in insertion order in a parallel ArrayList. Keys returns that
 * list directly, not a copy, and Sort reorders it in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;


namespace PrideLor.Client.Common
{
//有序的hashtable
public class XQHashtable : Hashtable
{
    private ArrayList list = new ArrayList();//增加新的集合用来存放插入的顺序

    public XQHashtable()
        : base()
    { }

    //重写方法
    public override void Add(object key, object value)
    {
        // Unlike Hashtable.Add, a duplicate key is silently ignored and the existing value is
        // kept.
        if (!this.Contains(key))
        {
            base.Add(key, value);
            list.Add(key);
        }
    }

    public override void Clear()
    {
        base.Clear();
        list.Clear();
    }

    public override void Remove(object key)
    {
        base.Remove(key);
        list.Remove(key);
    }

    public override object this[object key]
    {
        get
        {
            return base[key];
        }
        set
        {
            // Checked before assigning so that only a new key is appended; overwriting an existing
            // key keeps its original position.
            bool isNew = !base.ContainsKey(key);
            base[key] = value;
            if (isNew)
            {
                list.Add(key);
            }
        }
    }

    public override ICollection Keys
    {
        get
        {
            return list;
        }
    }

    public void Sort()
    { 
        // Uses the keys' default comparison, so the keys must be mutually comparable or this
        // throws InvalidOperationException.
        list.Sort();
    }
}
}
