/*
 * Stores a player's genes keyed by gene ID. The entries are filled by decoding a network buffer
 * and can be added, removed or reset one by one. UpdateEX, called repeatedly, counts down the
 * second parameter of type-1 genes in whole 5 second steps. Clone copies the elapsed time and
 * clones each entry, while null entries stay null.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Logic.Role
{
    public class PlayerGene : System.ICloneable
    {
        #region AllGene
        private float m_fElapseTime = 0f;
        private int mElapsetime;
        private int mIntervalcount;
        private Dictionary<ushort, GeneData> m_AllGene = new Dictionary<ushort, GeneData>();
        public Dictionary<ushort, GeneData> AllGene
        {
            get
            {
                return m_AllGene;
            }
        }
        #endregion

        public object Clone()
        {
            PlayerGene CD = new PlayerGene();

            // Only the fractional elapsed time is copied; the two integer fields are recomputed on
            // each UpdateEX.
            CD.m_fElapseTime = m_fElapseTime;

            foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
            {
                GeneData gd = pair.Value;
                GeneData cloneGD = null;
                if (gd != null)
                {

                    cloneGD = (GeneData)gd.Clone();
                }
                CD.m_AllGene.Add(pair.Key, cloneGD);
            }

            return CD;
        }

        public void UpdateEX()
        {
            m_fElapseTime += Time.deltaTime; 
            // Example: if 12.3 s have built up, the count is 2, so 10 is subtracted from the
            // timer, leaving 2.3, and each type-1 gene loses 10.
            mIntervalcount = (int)(m_fElapseTime / 5.0f);
           if (mIntervalcount > 0)
            {
                mElapsetime = 5 * mIntervalcount;
                m_fElapseTime -= mElapsetime;
                foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
                {
                    if (pair.Value.nType == 1)
                    {
                        // Nothing clamps the value here, so it can drop below zero.
                        pair.Value.nParam2 -= mElapsetime;
                    }
                }
            }
        }

        public void SerializeGene(NetReadBuffer DataIn)
        {
            // The count is read as a ushort. An entry whose ID is already present is skipped by
            // AddGene, so the first entry with that ID is kept.
            ushort GeneCount = DataIn.GetUShort();
            if (GeneCount > 0)
            {
                for (int i = 0; i < GeneCount; i++)
                {
                    GeneData TempGeneData = new GeneData();
                    TempGeneData.doDecode(DataIn);
                    AddGene(TempGeneData);
                }
            }
        }

        public GeneData GetGene(ushort geneID)
        {
            if (m_AllGene.ContainsKey(geneID))
            {
                return m_AllGene[geneID];
            }

            // Returns null when the ID is absent, rather than throwing.
            return null;
        }

        public bool AddGene(GeneData geneData)
        {
            // A null entry or an ID already present is rejected, and the existing entry is never
            // replaced.
            if (geneData != null && !m_AllGene.ContainsKey(geneData.nGeneID))
            {
                m_AllGene.Add(geneData.nGeneID, geneData);
                return true;
            }
            return false;
        }

        public bool DelGene(ushort geneID)
        {
            if (m_AllGene.ContainsKey(geneID))
            {
                m_AllGene.Remove(geneID);
                return true;
            }
            return false;
        }

        public void ClearAllGene()
        {
            m_AllGene.Clear();
        }

        public bool ResetGene(ushort geneID, int param2)
        {
            // Returns false and adds nothing when the ID is absent.
            if (m_AllGene.ContainsKey(geneID))
            {
                m_AllGene[geneID].nParam2 = param2;
                return true;
            }
            return false;
        }

        public bool IsHavePrivilegeGene()
        {
            bool isHave = false;
            foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
            {
                // Checks only the keys, so the result is true as soon as ID 3001 or 3002 is
                // present, whatever its data.
                if (pair.Key == 3001 || pair.Key == 3002)
                {
                   
                    isHave = true;
                    break;
                }

            }
            return isHave;
        }
    }
}
