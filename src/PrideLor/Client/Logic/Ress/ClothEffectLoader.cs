/*
 * Reads the cloth effect table as UTF-8 text one line at a time and builds an effect or seal
 * record from each row whose first column names its kind. Each record goes to the cloth effect
 * manager as soon as it is parsed. A row of any other kind, or one with too few columns, matches
 * neither branch and is passed over, which is also how comment lines drop out.
 */
using System;
using System.IO;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the cloth effect table into StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr: one
    /// tab-separated row a line, "effect" rows (id, level, suit, next level's id, name) and "seal"
    /// rows (item type, level, suit, then ItemCloth_Type=effect id for each slot it serves); lines
    /// starting with # are skipped.
    /// </summary>
    public class ClothEffectLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // An empty or missing buffer is logged and leaves the manager untouched.
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogError("ClothEffectLoader, Load txt Error");
                return;
            }
            ClothEffectStaticDataMgr mgr = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr;
            using (StreamReader sr = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // Split always returns at least one element, so cols[0] can be read even on a
                    // blank line, which then matches neither kind.
                    string[] cols = line.TrimEnd('\r').Split('\t');
                    if (cols[0] == "effect" && cols.Length >= 6)
                    {
                        ClothEffectInfo info = new ClothEffectInfo();
                        // A column that is not a number makes Parse throw, which ends the whole
                        // load at this row, while the rows before it stay added.
                        info.m_EffectID = uint.Parse(cols[1]);
                        info.m_Level = ushort.Parse(cols[2]);
                        info.m_SuitID = uint.Parse(cols[3]);
                        info.m_NextEffectID = uint.Parse(cols[4]);
                        info.m_EffectName = cols[5];
                        mgr.AddEffectInfo(info);
                    }
                    else if (cols[0] == "seal" && cols.Length >= 4)
                    {
                        ClothEffectSealInfo seal = new ClothEffectSealInfo();
                        seal.ItemType = uint.Parse(cols[1]);
                        seal.Level = ushort.Parse(cols[2]);
                        seal.SuitID = uint.Parse(cols[3]);
                        // Each column from index 4 on is one pair such as Name=7, where Name must
                        // spell an ItemCloth_Type member exactly or Enum.Parse throws. For
                        // example, a seal row with 6 columns carries two slots.
                        for (int i = 4; i < cols.Length; i++)
                        {
                            string[] pair = cols[i].Split('=');
                            // Assigning by index means a slot named twice keeps the last effect id
                            // given for it.
                            seal.m_EffectIDs[(ItemCloth_Type)Enum.Parse(typeof(ItemCloth_Type), pair[0])] = uint.Parse(pair[1]);
                        }
                        mgr.AddSealInfo(seal);
                    }
                }
            }
        }
    }
}
