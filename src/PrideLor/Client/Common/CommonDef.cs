using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The client's fixed names and values: config and table files, scenes, prefabs, frame rates,
    /// menus and colours.
    /// </summary>
    public static class CommonDef
    {
        // The version list of the resource configs, kept in the ClientVer and ServerVer folders.
        public const string SD_ASSETBUNDLE_CONFIGS_VERSION = "ResVersion.cfg";
        public static readonly string[] SD_ASSETBUNDLE_CONFIGS = new string[] { "AssetBundleConfig.cfg" };

        public const string RES_CLOTH_EXTENSION = ".clh";

        public const string s_USERAGREEMENT = "useragreement.txt";
        public const string s_STARSHOWRULE = "starshowrule.txt";

        public const string ROOMSCENENAME = "RoomScene";
        public const string FAIRY_ROOM_SCENE = "FairyRoomScene";
        public const string STAR_MENTOR_SCENE_NAME = "StarMentorScene";

        public const string LOADINGSTAGE_PREFAB_RES = "LoadingStage";
        public const string LEVELUP_PREFAB_RES = "LevelUp";

        // Vertical syncs a frame: every second one while idle in a scene, every one while dancing.
        public const int GAMESETTING_IDLE_VSYNC = 2;
        public const int GAMESETTING_PLAY_VSYNC = 1;

        // The single-rank and rank-range sprite names of the shared (gongyong) atlas.
        public static readonly string[] GONGYONG_RANK_PATTERN = new string[] { "gongyong_paiming_{0}", "gongyong_paiming_{0}_{1}" };

        public static readonly Color FRIEND_SIMPLE_ITEM_SELECT = new Color(1f, 0.8f, 0.4f, 1f);

        public static readonly RoomMenuType[] FullRoomMenu = new RoomMenuType[]
        {
            RoomMenuType.ViewCard, RoomMenuType.AddFriend, RoomMenuType.AddCouple, RoomMenuType.AddBlack, RoomMenuType.Chat,
            RoomMenuType.AddToDanceGroup, RoomMenuType.Interaction, RoomMenuType.SetHost, RoomMenuType.KickOut,
        };

        public static readonly ItemCloth_Type[] ALL_ITEM_CLOTH_TYPE = new ItemCloth_Type[]
        {
            ItemCloth_Type.ItemCloth_Type_Hair, ItemCloth_Type.ItemCloth_Type_Face, ItemCloth_Type.ItemCloth_Type_Body,
            ItemCloth_Type.ItemCloth_Type_Gloves, ItemCloth_Type.ItemCloth_Type_Leg, ItemCloth_Type.ItemCloth_Type_Cap,
            ItemCloth_Type.ItemCloth_Type_Facial_Content, ItemCloth_Type.ItemCloth_Type_Shoulders, ItemCloth_Type.ItemCloth_Type_Wing,
            ItemCloth_Type.ItemCloth_Type_LeftHand, ItemCloth_Type.ItemCloth_Type_RightHand, ItemCloth_Type.ItemCloth_Type_Wrist,
            ItemCloth_Type.ItemCloth_Type_Hip, ItemCloth_Type.ItemCloth_Type_Socks, ItemCloth_Type.ItemCloth_Type_Feet,
            ItemCloth_Type.ItemCloth_Type_Skin, ItemCloth_Type.ItemCloth_Type_Transform, ItemCloth_Type.ItemCloth_Type_Suit,
            ItemCloth_Type.ItemCloth_Type_TattooArm, ItemCloth_Type.ItemCloth_Type_TattooLeg, ItemCloth_Type.ItemCloth_Type_TattooBody,
            ItemCloth_Type.ItemCloth_Type_LegWear,
        };

        /// <summary>
        /// The day number followed by the word for day, on a line of its own when newLine is set.
        /// </summary>
        public static string GetDayStr(byte day, bool newLine, string dayWord)
        {
            return day + (newLine ? "\n" : string.Empty) + dayWord;
        }
    }
}
