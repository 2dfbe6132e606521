using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Helpers the whole client shares: server times, text checks, money and cloth rules, layers
    /// and scales of engine objects, and small collection walks.
    /// </summary>
    public static class CommonFunc
    {
        public delegate bool DoTask<T>(ref T value);

        // Text colours a player can choose for chat, by eChatTextColor; None is the usual chat
        // text colour.
        private static readonly Color32[] s_ChatTextColors = new Color32[]
        {
            new Color32(247, 247, 247, 255), new Color32(160, 32, 240, 255), new Color32(135, 206, 235, 255),
            new Color32(0, 0, 255, 255), new Color32(255, 255, 0, 255), new Color32(205, 155, 29, 255),
            new Color32(255, 255, 224, 255), new Color32(255, 255, 255, 255), new Color32(0, 128, 0, 255),
            new Color32(0, 255, 0, 255), new Color32(255, 0, 0, 255), new Color32(255, 165, 0, 255),
            new Color32(220, 220, 220, 255), new Color32(255, 192, 203, 255), new Color32(30, 144, 255, 255),
            new Color32(144, 238, 144, 255),
        };

        #region Time
        /// <summary>
        /// A server time, seconds since 1970-01-01 UTC, as local time.
        /// </summary>
        public static DateTime GetDateTimeByInt64From1970(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }

        public static DateTime GetDateTimeByInt32From1970(int seconds)
        {
            return GetDateTimeByInt64From1970(seconds);
        }

        public static DateTime GetDateTimeByUnsignedInt32From1970(uint seconds)
        {
            return GetDateTimeByInt64From1970(seconds);
        }

        public static DateTime ConvertSecondToDateTime(uint seconds)
        {
            return GetDateTimeByInt64From1970(seconds);
        }

        /// <summary>
        /// A local (or UTC) time as a server time.
        /// </summary>
        public static uint ConvertDateTimeToSecond(DateTime time)
        {
            return (uint)new DateTimeOffset(time).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Splits a server time into the server time of the start of its local day and the seconds
        /// since then.
        /// </summary>
        public static void ParseUnixToDateWithSecond(uint unixTime, out uint date, out uint second)
        {
            date = ConvertDateTimeToSecond(GetDateTimeByUnsignedInt32From1970(unixTime).Date);
            second = unixTime - date;
        }
        #endregion

        #region Numbers and text
        public static uint Int2UInt(int value)
        {
            return unchecked((uint)value);
        }

        public static ushort Short2UShort(short value)
        {
            return unchecked((ushort)value);
        }

        /// <summary>
        /// Whether the text holds a Chinese (CJK unified ideograph) character.
        /// </summary>
        public static bool HasChinese(string text)
        {
            for (int i = 0; text != null && i < text.Length; ++i)
            {
                if (text[i] >= 0x4E00 && text[i] <= 0x9FFF)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsAlphabetOrNumStr(string text)
        {
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (!(c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9'))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The length of a text in character cells: a wide (CJK) character takes two.
        /// </summary>
        public static int GetTextCharCount(string text)
        {
            int count = 0;
            for (int i = 0; i < text.Length; ++i)
            {
                count += text[i] > 0xFF ? 2 : 1;
            }
            return count;
        }

        /// <summary>
        /// Splits "name_type" into its name and its number; without a number after the underscore
        /// the name is empty.
        /// </summary>
        public static void SplitStr(string src, out string str, out int type)
        {
            str = string.Empty;
            type = 0;
            string[] parts = src == null ? new string[0] : src.Split('_');
            if (parts.Length == 2 && int.TryParse(parts[1], out type))
            {
                str = parts[0];
            }
        }

        /// <summary>
        /// The charset of the client's text files.
        /// </summary>
        public static string GetCharsetType()
        {
            return "UTF-8";
        }

        public static Encoding GetCharsetEncoding()
        {
            return Encoding.GetEncoding(GetCharsetType());
        }

        /// <summary>
        /// The URL that WWW reads dir + file by: a local path gets the file:// scheme.
        /// </summary>
        public static string GetCorrectWWWDir(string dir, string file)
        {
            string path = dir + file;
            return path.Contains("://") ? path : "file://" + path;
        }
        #endregion

        #region Game rules
        /// <summary>
        /// The tips key of a currency's name.
        /// </summary>
        public static string GetMoneyName(Money_Type type)
        {
            switch (type)
            {
                case Money_Type.MB:
                    return "Goods_Mcoin";
                case Money_Type.GoldCoin:
                    return "Goods_Gold";
                case Money_Type.MBbind:
                    return "Goods_MbindCoin";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The mall atlas sprite of a currency.
        /// </summary>
        public static string GetMallCoinSpriteName(Money_Type type)
        {
            switch (type)
            {
                case Money_Type.MB:
                    return "shangcheng_M";
                case Money_Type.GoldCoin:
                    return "shangcheng_quan";
                case Money_Type.MBbind:
                    return "shangcheng_M_bd";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Whether a cloth slot may be left empty: all but the body parts every role starts with
        /// (hair, face, top, hands, trousers, shoes and skin).
        /// </summary>
        public static bool InUnequipType(ItemCloth_Type type)
        {
            switch (type)
            {
                case ItemCloth_Type.ItemCloth_Type_Hair:
                case ItemCloth_Type.ItemCloth_Type_Face:
                case ItemCloth_Type.ItemCloth_Type_Body:
                case ItemCloth_Type.ItemCloth_Type_Gloves:
                case ItemCloth_Type.ItemCloth_Type_Leg:
                case ItemCloth_Type.ItemCloth_Type_Feet:
                case ItemCloth_Type.ItemCloth_Type_Skin:
                    return false;
                default:
                    return true;
            }
        }

        // Gene ids are grouped by thousands and hundreds (EGeneID): 10xx exp, 7xxx the special
        // room and chat privileges, 9xxx the couple's.
        public static bool IsExpGene(ushort geneId)
        {
            return geneId / 100 == (ushort)EGeneID.AddExpRate / 100;
        }

        public static bool IsSpecialGene(ushort geneId)
        {
            return geneId / 1000 == (ushort)EGeneID.RoomColor / 1000;
        }

        public static bool IsMarryGene(ushort geneId)
        {
            return geneId / 1000 == (ushort)EGeneID.CoupleHurt / 1000;
        }

        /// <summary>
        /// The effect level of a run of Perfect rounds: one level a round, up to Lv5.
        /// </summary>
        public static ContinuousBeatBonus CalcuPerfectBonus(int perfectCount)
        {
            if (perfectCount <= 0)
            {
                return ContinuousBeatBonus.None;
            }
            return (ContinuousBeatBonus)Math.Min(perfectCount, (int)ContinuousBeatBonus.Lv5);
        }

        /// <summary>
        /// The same mode in the other band: a basic mode's super mode and back; a mode with no
        /// counterpart stays.
        /// </summary>
        public static SongMode GetSongMode(SongMode mode)
        {
            if (mode > SongMode.None && mode < SongMode.BasicMax && Enum.IsDefined(typeof(SongMode), mode + 10))
            {
                return mode + 10;
            }
            if (mode > SongMode.BasicMax && mode < SongMode.Super_Max)
            {
                return mode - 10;
            }
            return mode;
        }

        public static Color GetColor(eChatTextColor color)
        {
            return (int)color < s_ChatTextColors.Length ? s_ChatTextColors[(int)color] : s_ChatTextColors[0];
        }

        public static bool IsiPhoneOfficial()
        {
            return CommonValue.PhoneOS == Phone_OS.Ios && CommonValue.IOSVersionCB() == Version_IOS_Type.Official;
        }
        #endregion

        #region Engine objects
        /// <summary>
        /// Puts the object (and, when recursive, everything under it) on a layer; with a source
        /// layer, only the objects now on that layer move.
        /// </summary>
        public static void SetLayer(this GameObject go, GameLayer layer, bool recursive = true, GameLayer srcLayer = GameLayer.NONE)
        {
            if (srcLayer == GameLayer.NONE || go.layer == (int)srcLayer)
            {
                go.layer = (int)layer;
            }
            if (recursive)
            {
                Transform trans = go.transform;
                for (int i = 0; i < trans.childCount; ++i)
                {
                    SetLayer(trans.GetChild(i).gameObject, layer, true, srcLayer);
                }
            }
        }

        /// <summary>
        /// Moves the transform to the point given in the local space of another.
        /// </summary>
        public static void SetTransOffset(this Transform trans, Transform parent, Vector3 offset)
        {
            trans.position = parent.TransformPoint(offset);
        }

        /// <summary>
        /// The scale that shows a texture at its pixel size.
        /// </summary>
        public static Vector3 GetTextureScale(this Texture texture)
        {
            return new Vector3(texture.width, texture.height, 1f);
        }

        /// <summary>
        /// The scale of the root the object hangs under (the UI root for widgets), which particles
        /// do not inherit.
        /// </summary>
        public static Vector3 GetRootScale(GameObject go)
        {
            return go.transform.root.localScale;
        }

        public static Transform GetRootGameObject(Transform trans)
        {
            return trans.root;
        }

        /// <summary>
        /// The width of the filter's mesh; none when there is no mesh.
        /// </summary>
        public static float GetMeshFilterWidth(MeshFilter filter)
        {
            return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds.size.x : 0f;
        }
        #endregion

        #region Collections
        public static void ForEach<T>(this IEnumerable<T> list, Callback<T> action)
        {
            if (list == null)
            {
                return;
            }
            foreach (T item in list)
            {
                action(item);
            }
        }

        public static TValue GetValue<TKey, TValue>(Dictionary<TKey, TValue> dic, TKey key)
        {
            TValue value;
            return dic != null && dic.TryGetValue(key, out value) ? value : default(TValue);
        }

        public static T GetValue<T>(T[] array, int index)
        {
            return array != null && index >= 0 && index < array.Length ? array[index] : default(T);
        }

        /// <summary>
        /// A dictionary of the items by the keys and values taken from each; a later item with the
        /// same key wins.
        /// </summary>
        public static Dictionary<TKey, TValue> BuildDictory<T, TKey, TValue>(IEnumerable<T> list, CallbackReturn<TKey, T> getKey, CallbackReturn<TValue, T> getValue)
        {
            Dictionary<TKey, TValue> dic = new Dictionary<TKey, TValue>();
            ForEach(list, (T item) => { dic[getKey(item)] = getValue(item); });
            return dic;
        }

        /// <summary>
        /// Runs the tasks in order until one reports it has set the value.
        /// </summary>
        public static void DoTaskList<T>(ref T value, params DoTask<T>[] tasks)
        {
            for (int i = 0; i < tasks.Length; ++i)
            {
                if (tasks[i](ref value))
                {
                    return;
                }
            }
        }
        #endregion
    }
}
