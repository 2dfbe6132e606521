/*
 * Holds one row of transform (appearance) data: an ID, a name and a set of uint part IDs, all
 * filled by Load reading an XQFileStream in a fixed order. ClothItems gathers most part IDs into a
 * list, and IsTransform tests AllCloth, so both give meaningful results only after Load has run.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Transform
{
    public class CTransformInfo : IStaticDataBase, IXQFileLoadable
    {
        #region static data

        public uint ID { set; get; }
        public string Name { set; get; }

        public uint Hair            { set; get; }
        public uint Face            { set; get; }
        public uint Body            { set; get; }
        public uint Gloves          { set; get; }
        public uint Leg             { set; get; }
        public uint Cap             { set; get; }
        public uint Facial_Content  { set; get; }  // 冷艳  活甜的脸部妆容
        public uint Shoulders       { set; get; }
        public uint Wing            { set; get; }
        public uint LeftHand        { set; get; }
        public uint RightHand       { set; get; }   // 右手的装饰--手镯
        public uint Wrist           { set; get; }  // 手腕
        public uint Hip             { set; get; }
        public uint Socks           { set; get; }
        public uint Feet            { set; get; }

        public uint Skin            { set; get; }   // 皮肤
        public uint AllCloth        { set; get; }   // 有此项时 代表变身
        public uint Suit            { set; get; }   // 套装

        public uint TwoHandTatto    { set; get; }
        public uint TwoLegTatto     { set; get; }
        public uint BodyTatto       { set; get; }
        public uint LegWear         { set; get; }   // 腿上的装饰

        /// <summary>
        /// Builds a new 21-element list on every access, so changing it does not affect the
        /// properties. Suit is read by Load but not included here.
        /// </summary>
        public List<uint> ClothItems
        {
            get
            {
                return new List<uint>(){ Hair,Face,Body,Gloves,Leg,Cap,Facial_Content,Shoulders,Wing,LeftHand,RightHand,Wrist,Hip,Socks,Feet,Skin,AllCloth,TwoHandTatto,TwoLegTatto,BodyTatto,LegWear};
            }
        }

        public bool IsTransform
        {
            // Any nonzero AllCloth counts as a transform; 0 means no full-body replacement.
            get { return !(0 == AllCloth); }
        }

        #endregion

        /// <summary>
        /// Reads the ID, the name, then 22 uints. The order here, with Suit between AllCloth and
        /// TwoHandTatto, must match the file layout. It always returns true and does not check for
        /// a short stream.
        /// </summary>
        public bool Load(XQFileStream xFs)
        {
            ID              = xFs.ReadUInt();
            Name            = xFs.ReadString();
            Hair            = xFs.ReadUInt();
            Face            = xFs.ReadUInt();
            Body            = xFs.ReadUInt();
            Gloves          = xFs.ReadUInt();
            Leg             = xFs.ReadUInt();
            Cap             = xFs.ReadUInt();
            Facial_Content  = xFs.ReadUInt();
            Shoulders       = xFs.ReadUInt();
            Wing            = xFs.ReadUInt();
            LeftHand        = xFs.ReadUInt();
            RightHand       = xFs.ReadUInt();
            Wrist           = xFs.ReadUInt();
            Hip             = xFs.ReadUInt();
            Socks           = xFs.ReadUInt();
            Feet            = xFs.ReadUInt();
            Skin            = xFs.ReadUInt();
            AllCloth        = xFs.ReadUInt();
            Suit            = xFs.ReadUInt();
            TwoHandTatto    = xFs.ReadUInt();
            TwoLegTatto     = xFs.ReadUInt();
            BodyTatto       = xFs.ReadUInt();
            LegWear         = xFs.ReadUInt();
            return true;
        }
    }
}
