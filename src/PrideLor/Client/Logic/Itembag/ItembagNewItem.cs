/*
 * Tracks which item-bag slots, each a column and grid pair, are flagged as new, and keeps them in
 * a file with one line per slot. Each line is "column,index", passed through XQConvert.Encrypt on
 * Save and XQConvert.Decrypt on Load. Load must run first because it records the path that Save
 * and Delete use; until then Save writes nothing. A second list holds item type ids from
 * AddUnEquipItem, which RemoveUnEquipItemFromNew later resolves against the player's items to
 * clear their new flags.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;

namespace PrideLor.Client.Logic.Itembag
{
    public class ItembagNewItem
    {
        /// <summary>
        /// Entries are kept in insertion order and duplicates are not checked. Adding the same slot
        /// twice stores two entries, so RemoveItem drops only one and IsNew stays true.
        /// </summary>
        private List<MoveItemInfo> mListNewItem = new List<MoveItemInfo>();
        /// <summary>
        /// Holds item type ids, not slots. Load clears it but Delete does not.
        /// </summary>
        private List<uint> mListEquipItem = new List<uint>();

        private string mFilePath = string.Empty;

        public ItembagNewItem()
        {
        }

        public List<MoveItemInfo> ListNewItem
        {
            get
            {
                return mListNewItem;
            }
        }

        public void Load(string path)
        {
            // Both lists and the path are reset even when the file is missing. A missing file
            // therefore gives an empty set, and a later Save creates the file at this path.
            mListNewItem.Clear();
            mListEquipItem.Clear();
            mFilePath = path;
            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path, CommonFunc.GetCharsetEncoding()))
                {
                    char[] splitBlank = new char[] { ' ', '\t' };
                    char[] spliteChars = new char[] { ' ', '\r', '\n', '\t' };
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line is decrypted on its own, mirroring Save, which encrypts each
                        // "column,index" line separately.
                        string tempStrDec = XQConvert.Decrypt(line);    // 解密
                        tempStrDec = tempStrDec.TrimStart(splitBlank);
                        // Leading blanks and trailing whitespace, including a leftover CR or LF,
                        // are cut before the comma split.
                        tempStrDec = tempStrDec.TrimEnd(spliteChars);

                        MoveItemInfo item = ParseLine(tempStrDec);
                        if (item != null)
                        {
                            mListNewItem.Add(item);
                        }
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// The path survives, so a later Save recreates the file. The list of registered item types
        /// is left untouched.
        /// </summary>
        public void Delete()
        {
            if (File.Exists(mFilePath))
            {
                File.Delete(mFilePath);
            }
            mListNewItem.Clear();
        }

        /// <summary>
        /// Only the Clothe, Expandable and Badge columns are accepted; any other column is silently
        /// ignored.
        /// </summary>
        public void AddItem(Item_Column column, ushort grid)
        {
            if (CheckValidColumn(column))
            {
                MoveItemInfo item = new MoveItemInfo();
                item.mColumn = (ushort)column;
                item.mIndex = grid;
                mListNewItem.Add(item);
            }
        }

        /// <summary>
        /// Same as AddItem, but only for the two child columns.
        /// </summary>
        public void AddChildItem(Item_Column column, ushort grid)
        {
            if (CheckChildColumn(column))
            {
                MoveItemInfo item = new MoveItemInfo();
                item.mColumn = (ushort)column;
                item.mIndex = grid;
                mListNewItem.Add(item);
            }
        }

        public void RemoveItem(ushort column, ushort grid)
        {
            MoveItemInfo item = GetItem(column, grid);
            if (item != null)
            {
                mListNewItem.Remove(item);
            }
        }

        public void Save()
        {
            if (!string.IsNullOrEmpty(mFilePath))
            {
                // The file is overwritten, not appended to, so an empty list leaves an empty file.
                // For example, column 3 and index 7 are written as the encrypted form of "3,7".
                using (StreamWriter writer = new StreamWriter(mFilePath, false, CommonFunc.GetCharsetEncoding()))
                {
                    MoveItemInfo item = null;
                    string line = null;
                    if (mListNewItem.Count > 0)
                    {
                        for (int i = 0; i < mListNewItem.Count; ++i)
                        {
                            item = mListNewItem[i];
                            if (item != null)
                            {
                                line = item.mColumn.ToString() + "," + item.mIndex.ToString();
                                writer.WriteLine(XQConvert.Encrypt(line));     // 加密
                            }
                        }
                    }
                }
            }
        }

        public bool IsNew(ushort column, ushort grid)
        {
            MoveItemInfo item = GetItem(column, grid);
            if (item != null)
            {
                return true;
            }
            return false;
        }

        public void AddUnEquipItem(uint itemType)
        {
            mListEquipItem.Add(itemType);
        }

        /// <summary>
        /// Each registered type is looked up among the player's items. A type the player does not
        /// hold yet stays registered for a later call. One found outside the equipped column has
        /// its slot's new flag cleared and is queued for removal.
        /// </summary>
        public void RemoveUnEquipItemFromNew(PlayerItem item)
        {
            List<uint> deleteList = new List<uint>();
            CItemBase itemData = null;
            for (int i = 0; i < mListEquipItem.Count; ++i)
            {
                itemData = item.GetItemByType(mListEquipItem[i]);
                if (itemData != null && itemData.m_nColumn != (ushort)Item_Column.ItemBagColumn_Equiped)
                {
                    RemoveItem(itemData.m_nColumn, itemData.m_nIndex);
                    deleteList.Add(mListEquipItem[i]);
                }
            }
            // Removal happens after the scan so the first loop never modifies the list it is
            // indexing. Duplicate ids are each queued, so all copies go.
            for (int j = 0; j < deleteList.Count; ++j)
            {
                if (mListEquipItem.Contains(deleteList[j]))
                {
                    mListEquipItem.Remove(deleteList[j]);
                }
            }
        }

        private bool CheckValidColumn(Item_Column column)
        {
            if (column == Item_Column.ItemBagColumn_Clothe ||
                    column == Item_Column.ItemBagColumn_Expandable ||
                    column == Item_Column.ItemBagColumn_Badge)
            {
                return true;
            }
            return false;
        }

        private bool CheckChildColumn(Item_Column column)
        {
            if (column == Item_Column.ItemBagColumn_ChildCloth ||
                    column == Item_Column.ItemBagColumn_ChildPorps)
            {
                return true;
            }
            return false;
        }

        private MoveItemInfo GetItem(ushort column, ushort grid)
        {
            MoveItemInfo fitItem = null;
            MoveItemInfo item = null;
            for (int i = 0; i < mListNewItem.Count; ++i)
            {
                item = mListNewItem[i];
                if (item != null && item.mColumn == column && item.mIndex == grid)
                {
                    fitItem = item;
                    break;
                }
            }
            return fitItem;
        }

        /// <summary>
        /// For example, "3,7" gives column 3 and index 7, and fields after the second are ignored.
        /// Text that does not parse leaves 0, so "abc,7" gives column 0 and index 7. A line without
        /// a comma returns null, and Load skips it.
        /// </summary>
        private MoveItemInfo ParseLine(string line)
        {
            string[] values = line.Split(new Char[] { ',' });
            MoveItemInfo item = null;

            if (values.Length >= 2)
            {
                ushort column = 0;
                ushort.TryParse(values[0], out column);

                ushort grid = 0;
                ushort.TryParse(values[1], out grid);

                item = new MoveItemInfo();
                item.mColumn = column;
                item.mIndex = grid;
            }

            return item;
        }
    }
}
