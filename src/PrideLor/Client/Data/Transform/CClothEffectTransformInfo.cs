/*
 * Defines the row types for the theme and transformation tables read from one binary stream:
 * cloth-effect themes, power requirements, amusement styles and theme animations. Each Load reads
 * its fields strictly in file order, so adding, removing or reordering a read shifts every later
 * field and every later record. Several fields are stored as signed ints or wider unsigned values
 * and narrowed on read. Male and female variants sit side by side, and small helpers pick one by
 * the isBoy flag.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Transform
{
    /// <summary>
    /// One cloth-effect theme: its name, its transformations per gender and for dancing, the powers
    /// it requires, its seal and title visuals, and the room, amusement style, horn type and
    /// animation it links to.
    /// </summary>
    public class CClothEffectTransformInfo : IStaticDataBase
    {
        public uint ID
        {
            get;
            private set;
        }
        public string Name
        {
            get;
            private set;
        }
        public uint MaleTransformID
        {
            get;
            private set;
        }
        public uint MaleDanceTransformID
        {
            get;
            private set;
        }
        public uint FemaleTransformID
        {
            get;
            private set;
        }
        public uint FemaleDanceTransformID
        {
            get;
            private set;
        }
        /// <summary>
        /// Power IDs this theme requires, in file order, filled by Load from a ushort-prefixed
        /// list.
        /// </summary>
        public List<uint> ListPowerID = new List<uint>();

        public uint RightID
        {
            get;
            private set;
        }

        public uint EffectSuitID
        {
            get;
            private set;
        }

        public uint SealItemType
        {
            get;
            private set;
        }

        public string SealName
        {
            get;
            private set;
        }
        public string TitleName
        {
            get;
            private set;
        }
        public string TitleEffectResName
        {
            get;
            private set;
        }

        public string TitleEffectUIResName
        {
            get;
            private set;
        }
        
        public uint TitleEffectWidth
        {
            get;
            private set;
        }

        public uint RoomSceneID
        {
            get;
            private set;
        }

        public uint AmusementID
        {
            get;
            private set;
        }

        /// <summary>
        /// 动作表
        /// </summary>
        public byte HornType
        {
            get;
            private set;
        }
        /// <summary>
        /// 主题动作
        /// </summary>
        public uint AniID
        {
            get;
            private set;
        }


        public bool Load(XQFileStream xFs)
        {
            // The ID is stored as a signed int and reinterpreted, so -1 in the file becomes
            // 4294967295.
            ID = (uint)xFs.ReadInt();
            Name = xFs.ReadString();
            MaleTransformID = xFs.ReadUInt();
            MaleDanceTransformID = xFs.ReadUInt();
            FemaleTransformID = xFs.ReadUInt();
            FemaleDanceTransformID = xFs.ReadUInt();

            // A ushort length prefix is followed by that many uint power IDs; a prefix of 0 leaves
            // the list empty.
            ushort nLen = xFs.ReadUShort();
            for (int i = 0; i < nLen; i++)
            {
                ListPowerID.Add(xFs.ReadUInt());
            }
            // Stored as a signed int like the ID and reinterpreted the same way.
            EffectSuitID = (uint)xFs.ReadInt();
            SealItemType = xFs.ReadUInt();
            SealName = xFs.ReadString();
            TitleName = xFs.ReadString();
            TitleEffectResName = xFs.ReadString();
            TitleEffectUIResName = xFs.ReadString();
            TitleEffectWidth = xFs.ReadUInt();
            // This value is read and discarded so that the following fields stay aligned.
            xFs.ReadUInt();
            RoomSceneID = xFs.ReadUInt();
            AmusementID = xFs.ReadUInt();
            // Only the low byte is kept, so a stored 300 becomes 44.
            HornType = (byte)xFs.ReadUInt();
            AniID = xFs.ReadUInt();
            return true;
        }

        /// <summary>
        /// isBoy true selects the male transformation; false selects the female one.
        /// </summary>
        public uint GetTransformID(bool isBoy)
        {
            if (isBoy)
            {
                return MaleTransformID;
            }
            else
            {
                return FemaleTransformID;
            }
        }

        /// <summary>
        /// Makes the same gender choice as GetTransformID, but for the dance variant.
        /// </summary>
        public uint GetDanceTransformID(bool isBoy)
        {
            if (isBoy)
            {
                return MaleDanceTransformID;
            }
            else
            {
                return FemaleDanceTransformID;
            }
        }
    }
    
    /// <summary>
    /// A power entry with its name and the number of suit pieces it needs, read as an int ID, a
    /// string and an int.
    /// </summary>
    public class CPowerConfig : IStaticDataBase
    {
        public uint ID
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public int NeedSuitCount
        {
            get;
            set;
        }
        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            Name = xFs.ReadString();
            NeedSuitCount = xFs.ReadInt();
            return true;
        }
    }

    /// <summary>
    /// Atlas and sprite names for an amusement style's background and title background, read as
    /// four strings after the ID.
    /// </summary>
    public class AmusementStyleInfo : IStaticDataBase
    {
        public uint ID
        {
            get;
            private set;
        }

        public string BackgroundAtlas
        {
            get;
            private set;
        }

        public string BackgroundSprite
        {
            get;
            private set;
        }

        public string TitleBgAtlas
        {
            get;
            private set;
        }

        public string TitleBgSprite
        {
            get;
            private set;
        }

        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            BackgroundAtlas = xFs.ReadString();
            BackgroundSprite = xFs.ReadString();
            TitleBgAtlas = xFs.ReadString();
            TitleBgSprite = xFs.ReadString();
            return true;
        }
    }

    /// <summary>
    /// Theme animation row: one world-stand animation name and a list of stand animations for each
    /// gender, plus three transformation values for male, female and both.
    /// </summary>
    public class ClothEffectAniInfo : IStaticDataBase
    {
        public uint ID
        {
            get;
            private set;
        }
        public string MaleWorldStand
        {
            get;
            private set;
        }
        public string FemaleWorldStand
        {
            get;
            private set;
        }
        public List<string> MaleStandList = new List<string>();
        public List<string> FemalealeStandList = new List<string>();
        public uint MaleTransform
        {
            get;
            private set;
        }
        public uint FemalelTransform
        {
            get;
            private set;
        }
        public uint AllTransform
        {
            get;
            set;
        }
        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            MaleWorldStand = xFs.ReadString();
            FemaleWorldStand = xFs.ReadString();
            // Two separate ushort-prefixed string lists follow, male first; an empty list is just
            // a zero prefix.
            ushort nLen = xFs.ReadUShort();
            for (int i = 0; i < nLen; i++)
            {
                MaleStandList.Add(xFs.ReadString());
            }
            nLen = xFs.ReadUShort();
            for (int i = 0; i < nLen; i++)
            {
                FemalealeStandList.Add(xFs.ReadString());
            }
            MaleTransform = (uint)xFs.ReadInt();
            FemalelTransform = (uint)xFs.ReadInt();
            // Unlike the other fields, AllTransform has a public setter, so it can be changed
            // after loading.
            AllTransform = (uint)xFs.ReadInt();
            return true;
        }

        /// <summary>
        /// 获取ANI动作列表
        /// </summary>
        /// <param name="isBoy"></param>
        /// <returns></returns>
        public List<string> GetStandAniList(bool isBoy)
        {
            // Returns the stored list object itself, so changes by the caller show up in this row.
            if (isBoy)
            {
                return MaleStandList;
            }
            return FemalealeStandList;
        }
        /// <summary>
        /// 获取世界ANI动作
        /// </summary>
        /// <param name="isBoy"></param>
        /// <returns></returns>
        public string GetWorldStand(bool isBoy)
        {
            if (isBoy)
            {
                return MaleWorldStand;
            }
            return FemaleWorldStand;
        }
    }
}
