using System.Collections;
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads what the client needs, in its stages: the version tip and the resources needed before
    /// login (the tips table, then the dance mode, cloth effect, pose, share, music, title, buff,
    /// handbook, wedding ring, LW star, star show, star show fan, shining jewelry, amusement, head
    /// border, big emoji, transform, chat motion, studio and vehicle tables, read from the shipped
    /// StaticData folder), then the UI and the client's own resources, and the common UI's pieces.
    /// UI art is engine assets, which are not here.
    /// </summary>
    public class ClientResourcesMgr
    {
        private const string TIPS_FILE = "systemtips.txt";
        private const string MODEL_FILE = "modelinfo.txt";
        private const string CLOTH_EFFECT_FILE = "clotheffect.txt";
        private const string POSE_FILE = "pose.bytes";
        private const string SHARE_FILE = "sharecontent.txt";
        private const string MUSIC_FILE = "musicinfo.txt";
        private const string TITLE_FILE = "title.bytes";
        private const string BUFF_FILE = "buff.txt";
        private const string HANDBOOK_FILE = "handbook.txt";
        private const string WEDDING_RING_FILE = "weddingring.txt";
        private const string LWSTAR_FILE = "lwstar.txt";
        private const string STAR_SHOW_FILE = "starshow.bytes";
        private const string STAR_SHOW_FAN_FILE = "starshowfan.bytes";
        private const string SHINING_JEWELRY_FILE = "shiningjewelry.bytes";
        private const string AMUSEMENT_FILE = "amusement.txt";
        private const string HEAD_BORDER_FILE = "headborder.txt";
        private const string BIG_EMOJI_FILE = "bigemoji.txt";
        private const string TRANSFORM_FILE = "transform.bytes";
        private const string CHAT_MOTION_FILE = "chatmotion.bytes";
        private const string STUDIO_FILE = "studio.bytes";
        private const string VEHICLE_FILE = "vehicle.bytes";
        private const string COMMON_UI_DIR = "CommonUI/";

        private static bool s_bTipsLoaded;
        private static bool s_bAlreadyInitRequiredRes;

        public static bool AlreadyInitRequiredRes
        {
            get { return s_bAlreadyInitRequiredRes; }
        }

        private static string StaticDataDir
        {
            get { return Application.streamingAssetsPath + "/StaticData/"; }
        }

        /// <summary>
        /// The loaders start from nothing loaded; photos are kept in the client's image folder; the
        /// extra textures and the effects are read from the Extra and Effect folders, the client's
        /// copy before the shipped one.
        /// </summary>
        public static void InitGameLoader()
        {
            s_bTipsLoaded = false;
            s_bAlreadyInitRequiredRes = false;
            PrideLor.Client.Loader.PhotoLoader.InitPhotoLoader(PrideLor.Client.Common.CommonValue.ImageDir, PrideLor.Client.Common.CommonValue.ImageWWWDir);
            PrideLor.Client.Loader.ExtraLoader.InitExtraLoader(PrideLor.Client.Common.CommonValue.ExtraDir, PrideLor.Client.Common.CommonFunc.GetCorrectWWWDir(PrideLor.Client.Common.CommonValue.ExtraDir, string.Empty), PrideLor.Client.Common.CommonValue.InExtraDir, PrideLor.Client.Common.CommonFunc.GetCorrectWWWDir(PrideLor.Client.Common.CommonValue.InExtraDir, string.Empty), PrideLor.Client.Common.CommonValue.NetExtraDir);
            PrideLor.Client.Loader.EffectLoader.InitEffectLoader(PrideLor.Client.Common.CommonValue.EffectDir, PrideLor.Client.Common.CommonFunc.GetCorrectWWWDir(PrideLor.Client.Common.CommonValue.EffectDir, string.Empty), PrideLor.Client.Common.CommonValue.InEffectDir, PrideLor.Client.Common.CommonFunc.GetCorrectWWWDir(PrideLor.Client.Common.CommonValue.InEffectDir, string.Empty), PrideLor.Client.Common.CommonValue.NetEffectDir);
        }

        private static IEnumerator LoadTips()
        {
            if (s_bTipsLoaded)
            {
                yield break;
            }
            string dir = StaticDataDir;
            IEnumerator itor = new SystemTipsLoader().Load(dir, dir, dir, dir, string.Empty, TIPS_FILE);
            while (itor.MoveNext())
            {
                yield return null;
            }
            s_bTipsLoaded = true;
        }

        /// <summary>
        /// The version line is in the tips table.
        /// </summary>
        public static IEnumerator LoadVersionTip()
        {
            return LoadTips();
        }

        public static IEnumerator LoadRequiredResource()
        {
            IEnumerator itor = LoadTips();
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (!s_bAlreadyInitRequiredRes)
            {
                string dir = StaticDataDir;
                TxtDataLoader[] loaders =
                {
                    new CModelInfoLoader(), new ClothEffectLoader(), new PoseInfoLoader(), new ShareContentLoader(), new CMusicInfoLoader(),
                    new TitleInfoLoader(), new BuffInfoLoader(), new HandbookInfoLoader(), new WeddingRingLoader(), new LWStarDataLoader(),
                    new StarShowDataLoader(), new StarShowFanDataLoader(), new ShiningJewelryDataLoader(),
                    new AmusementInfoLoader(), new HeadBorderLoader(), new BigEmojiLoader(),
                    new TransformInfoLoader(),
                    new ChatMotionLoader(), new StudioDataLoader(), new VehicleInfoLoader(),
                };
                string[] files =
                {
                    MODEL_FILE, CLOTH_EFFECT_FILE, POSE_FILE, SHARE_FILE, MUSIC_FILE,
                    TITLE_FILE, BUFF_FILE, HANDBOOK_FILE, WEDDING_RING_FILE, LWSTAR_FILE,
                    STAR_SHOW_FILE, STAR_SHOW_FAN_FILE, SHINING_JEWELRY_FILE,
                    AMUSEMENT_FILE, HEAD_BORDER_FILE, BIG_EMOJI_FILE,
                    TRANSFORM_FILE,
                    CHAT_MOTION_FILE, STUDIO_FILE, VEHICLE_FILE,
                };
                for (int i = 0; i < loaders.Length; i++)
                {
                    itor = loaders[i].Load(dir, dir, dir, dir, string.Empty, files[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            s_bAlreadyInitRequiredRes = true;
        }

        public static IEnumerator LoadClientResource()
        {
            return LoadRequiredResource();
        }

        public static IEnumerator LoadUIResource()
        {
            yield break;
        }

        /// <summary>
        /// The common UI's pieces (CommonUI), each the prefab under CommonUI/ named by its field.
        /// </summary>
        public static IEnumerator LoadCommonUI()
        {
            CommonUI.PlayerTitle = LoadCommonUIPiece<PlayerTitle>("PlayerTitle");
            CommonUI.ChildTitle = LoadCommonUIPiece<ChildTitle>("ChildTitle");
            CommonUI.AtlasCommonUIPic = LoadCommonUIPiece<UIAtlas>("AtlasCommonUIPic");
            yield break;
        }

        private static T LoadCommonUIPiece<T>(string name) where T : Component
        {
            GameObject prefab = Resources.Load(COMMON_UI_DIR + name, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("ClientResourcesMgr: no common UI piece " + name);
                return null;
            }
            return prefab.GetComponent<T>();
        }
    }
}
