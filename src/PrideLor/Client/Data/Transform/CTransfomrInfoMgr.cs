/*
 * Holds the transformation and cloth-effect theme tables, plus reverse indexes built while they
 * load. Load reads the base transformation table from one stream. LoadEffectTransfrom reads four
 * tables in a fixed order from another stream: themes, power configs, amusement styles and theme
 * animations. Callbacks run for each record during these reads and fill the link dictionaries and
 * the theme animation list. As a result, queries from a cloth item, amusement, transformation,
 * animation or horn type back to a theme ID need no scan. Lookups return null or 0 when nothing
 * matches.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Transform
{
    public class CTransfomrInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, CTransformInfo> mDicTransformInfo = new Dictionary<uint, CTransformInfo>();
        private Dictionary<uint, CClothEffectTransformInfo> mDicEffectTransfromInfo = new Dictionary<uint, CClothEffectTransformInfo>();
        private Dictionary<uint, AmusementStyleInfo> mDicAmusementStyleInfo = new Dictionary<uint, AmusementStyleInfo>();
        private Dictionary<uint, ClothEffectAniInfo> mDicClothEffectAniInfo = new Dictionary<uint, ClothEffectAniInfo>();
        /// <summary>
        /// 通过全套衣服索引变身ID
        /// </summary>
        private Dictionary<uint, uint> mDicLinkCloth = new Dictionary<uint, uint>();
        /// <summary>
        /// Maps an amusement ID to a theme ID. It is keyed by int because the theme's uint
        /// AmusementID is cast on insert.
        /// </summary>
        private Dictionary<int, uint> mDicLinkAmusement = new Dictionary<int, uint>();
        /// <summary>
        /// Maps a male transformation ID to a theme ID.
        /// </summary>
        private Dictionary<uint, uint> mDicLinkTransform = new Dictionary<uint, uint>();
        /// <summary>
        /// Maps a female transformation ID to a theme ID.
        /// </summary>
        private Dictionary<uint, uint> mDicLinkTransformGirl = new Dictionary<uint, uint>();
        /// <summary>
        /// Maps an animation ID to a theme ID.
        /// </summary>
        private Dictionary<uint, uint> mDicLinkClothEffectAni = new Dictionary<uint, uint>();
        /// <summary>
        /// Maps each horn type used by a theme to the last theme read that used it.
        /// </summary>
        private Dictionary<byte, uint> mDicLiknHorn = new Dictionary<byte, uint>();
        /// <summary>
        /// Holds every transformation value of every theme animation row (male, female and both),
        /// duplicates included.
        /// </summary>
        private List<uint> mListThemeAni = new List<uint>();

        private Dictionary<uint, CPowerConfig> mDicPowerConfigInfo = new Dictionary<uint, CPowerConfig>();

        /// <summary>
        /// 主题表现
        /// </summary>
        public Dictionary<uint, CClothEffectTransformInfo> DicEffectTransfromInfo
        {
            get { return mDicEffectTransfromInfo; }
        }

        public bool Load(XQFileStream xFs)
        {
            if (xFs != null && xFs.IsOpen())
            {
                // The callback fills mDicLinkCloth while records are read. Link tables are added
                // to and overwritten but not cleared here, so links from an earlier load stay
                // unless a new row replaces them.
                _Load(xFs, mDicTransformInfo, CreateTransformLink);
                xFs.Close();
            }
            // Returns true even when the stream is null or closed and nothing was read.
            return true;
        }

        public bool LoadEffectTransfrom(XQFileStream xFs)
        {
            if (xFs != null && xFs.IsOpen())
            {
                // These four reads share the stream and must stay in this order to match the file
                // layout.
                _Load(xFs, mDicEffectTransfromInfo, CreateClothEffectTransformLink);
                _Load(xFs, mDicPowerConfigInfo);
                _Load(xFs, mDicAmusementStyleInfo);
                _Load(xFs, mDicClothEffectAniInfo, CreateThemeAniList);
                xFs.Close();
            }
            return true;
        }

        private void CreateTransformLink(CTransformInfo info, ushort queue)
        {
            if (info != null)
            {
                // Indexer assignment lets a later row with the same AllCloth replace the earlier
                // link without error.
                mDicLinkCloth[info.AllCloth] = info.ID;
            }
        }

        private void CreateClothEffectTransformLink(CClothEffectTransformInfo info, ushort queue)
        {
            if (info != null)
            {
                // Each theme writes five reverse links, and where keys are shared the last row
                // read wins. Because this runs before the base loader's ID check, rows with ID 0
                // are linked too.
                mDicLinkAmusement[(int)info.AmusementID] = info.ID;
                mDicLinkTransform[info.MaleTransformID] = info.ID;
                mDicLinkTransformGirl[info.FemaleTransformID] = info.ID;
                mDicLinkClothEffectAni[info.AniID] = info.ID;
                mDicLiknHorn[info.HornType] = info.ID;
            }
        }

        private void CreateThemeAniList(ClothEffectAniInfo info, ushort queue)
        {
            // All three values are added for each row, zeros included.
            mListThemeAni.Add(info.MaleTransform);
            mListThemeAni.Add(info.FemalelTransform);
            mListThemeAni.Add(info.AllTransform);
        }

        public CTransformInfo GetTransformInfo(uint transformId)
        {
            CTransformInfo cInfo = null;
            mDicTransformInfo.TryGetValue(transformId, out cInfo);
            return cInfo;
        }

        public CTransformInfo GetTransformInfoByClothEffectTransformID(uint clothEffectTransformId, bool isBoy)
        {
            // Stays 0 when the theme is unknown. The dictionary loader skips ID 0 rows, so the
            // lookup below then returns null.
            uint transformID = 0;
            CClothEffectTransformInfo clothEffectInfo = GetClothEffectTransform(clothEffectTransformId);
            if (clothEffectInfo != null)
            {
                transformID = clothEffectInfo.GetTransformID(isBoy);
            }
            return GetTransformInfo(transformID);
        }
        public CClothEffectTransformInfo GetClothEffectTransform(uint clothEffectTransform)
        {
            CClothEffectTransformInfo cInfo = null;
            mDicEffectTransfromInfo.TryGetValue(clothEffectTransform, out cInfo);
            return cInfo;
        }

        public ClothEffectAniInfo GetClothEffectAniInfo(uint aniID)
        {
            ClothEffectAniInfo info = null;
            mDicClothEffectAniInfo.TryGetValue(aniID, out info);
            return info;
        }

        public ClothEffectAniInfo GetClothEffectAniInfoByClothEffectTransformID(uint clothEffectTransformID)
        {
            ClothEffectAniInfo clothAniInfo = null;
            CClothEffectTransformInfo cInfo = GetClothEffectTransform(clothEffectTransformID);
            if (cInfo != null)
            {
                clothAniInfo = GetClothEffectAniInfo(cInfo.AniID);
            }
            return clothAniInfo;
        }

        public AmusementStyleInfo GetStyleInfo(uint id)
        {
            AmusementStyleInfo cInfo = null;
            mDicAmusementStyleInfo.TryGetValue(id, out cInfo);
            return cInfo;
        }
        public CClothEffectTransformInfo GetClothEffectTransformByTransformID(uint transformID, bool isBoy)
        {
            // Works in two steps: a gender-specific reverse link gives a theme ID, then the theme
            // itself is looked up. An unknown transformation maps to 0 and yields null.
            uint clothEfectTransformID = GetClothEffectTransformIDByTransformID(transformID, isBoy);
            return GetClothEffectTransform(clothEfectTransformID);
        }

        /// <summary>
        /// 通过物品类型获取全身衣服索引
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public uint GetTransformIDByItemType(uint itemType)
        {
            uint id = 0;
            // TryGetValue leaves 0 when the item type has no link.
            mDicLinkCloth.TryGetValue(itemType, out id);
            return id;
        }

        public uint GetClothEffectTransformIDByAmusementID(int amusementID)
        {
            uint id = 0;
            mDicLinkAmusement.TryGetValue(amusementID, out id);
            return id;
        }

        public bool IsThemeWaitRoom(int roomId)
        {
            bool isTheme = false;
            CClothEffectTransformInfo info;
            // Scans all themes in order and stops at the first whose RoomSceneID equals roomId.
            // Both sides are widened before the comparison, so a negative roomId never matches.
            foreach (var item in mDicEffectTransfromInfo)
            {
                info = item.Value;
                if (info == null)
                {
                    continue;
                }
                if (info.RoomSceneID == roomId)
                {
                    isTheme = true;
                    break;
                }
            }
            return isTheme;
        }

        public uint GetClothEffectTransformIDByTransformID(uint transformID, bool isBoy)
        {
            uint result = 0;
            // isBoy picks between the male and female reverse links, which are built from
            // MaleTransformID and FemaleTransformID.
            if (isBoy)
            {
                mDicLinkTransform.TryGetValue(transformID , out result);
            }
            else
            {
                mDicLinkTransformGirl.TryGetValue(transformID , out result);
            }
            return result;
        }

        public uint GetClothEffectTransformIDByAniID(uint aniID)
        {
            return 0;
        }

        public bool IsThemeCoupleAni(uint aniID)
        {
            // List.Contains is a linear search over every stored animation value.
            if (mListThemeAni.Contains(aniID))
            {
                return true;
            }
            return false;
        }

        public bool IsThemeHorn(byte hornType)
        {
            // True if any loaded theme used this horn type.
            if (mDicLiknHorn.ContainsKey(hornType))
            {
                return true;
            }
            return false;
        }


        public CPowerConfig GetPowerConfigInfo(uint powerID)
        {
            CPowerConfig cInfo = null;
            // Returns null for an unknown power ID; entries with ID 0 are never stored.
            mDicPowerConfigInfo.TryGetValue(powerID, out cInfo);
            return cInfo;
        }
    }

}
