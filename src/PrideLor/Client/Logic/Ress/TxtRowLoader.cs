using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Base of the loaders of tab-separated tables: the rows a table keeps in a list are cleared
    /// (Clear), so a table read again holds each row once; then each line is split at its tabs
    /// and handed to LoadRow, whose first column names the kind of row; a row of another kind is
    /// skipped.
    /// </summary>
    public abstract class TxtRowLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogError(GetType().Name + ", Load txt Error");
                return;
            }
            Clear();
            using (StreamReader sr = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    LoadRow(line.TrimEnd('\r').Split('\t'));
                }
            }
        }

        protected virtual void Clear()
        {
        }

        protected abstract void LoadRow(string[] cols);

        /// <summary>
        /// A comma-separated list of numbers; empty for an empty column.
        /// </summary>
        protected static List<T> ParseList<T>(string col, Func<string, T> parse)
        {
            List<T> list = new List<T>();
            foreach (string value in col.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(parse(value));
            }
            return list;
        }

        /// <summary>
        /// An item and its count, written id*count.
        /// </summary>
        protected static CItemReward ParseItem(string col)
        {
            string[] pair = col.Split('*');
            CItemReward item = new CItemReward();
            item.ItemId = uint.Parse(pair[0]);
            item.Count = ushort.Parse(pair[1]);
            return item;
        }
    }
}
