/*
 * Gathers every static-data manager into one set of static fields, each exposed through a
 * read-only static property. The fields are private and never reassigned here, so every caller
 * shares the same manager instance for the life of the program. Whatever a manager loads is seen
 * through that shared instance. The field initializers create all managers together the first time
 * the type is used.
 */
using PrideLor.Client.Data.ActionEffect;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.Buff;
using PrideLor.Client.Data.CatWalk;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Child;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.Exp;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Lantern;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Data.PlayerMotion;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.RechargeRebate;
using PrideLor.Client.Data.ResData;
using PrideLor.Client.Data.RoleName;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.ShiningJewelry;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Data.UserAgreement;
using PrideLor.Client.Data.VIP;

namespace PrideLor.Client.Data
{
    /// <summary>
    /// All members are static, so code reaches the managers through the class name; an instance
    /// holds no state.
    /// </summary>
    public class StaticData
    {
        /// <summary>
        /// Has nothing to do, since no instance state exists.
        /// </summary>
        public StaticData()
        {
        }

        /// <summary>
        /// Static field initializers run in textual order before the class's first use, so any work
        /// done in these constructors happens at that moment, all at once.
        /// </summary>
        private static CItemInfoManager s_ItemInfoMgr = new CItemInfoManager();
        private static CSceneInfoManager s_SceneInfoMgr = new CSceneInfoManager();
        private static CModelInfoManager s_ModelInfoMgr = new CModelInfoManager();
        /// <summary>
        /// Two quest managers of different types are kept side by side and exposed separately as
        /// QuestMgr and QuestNewMgr.
        /// </summary>
        private static CQuestMan s_QuestMgr = new CQuestMan();
        private static QuestMan s_QuestNewMgr = new QuestMan();
        private static CEffectInfoMgr s_EffectMgr = new CEffectInfoMgr();
        private static ExpDataInfoMgr s_ExpMgr = new ExpDataInfoMgr();
        private static CChatMotionMgr s_ChatDataMgr = new CChatMotionMgr();
        private static WeddingRingDataMgr s_WeddingRingMgr = new WeddingRingDataMgr();
        private static WeddingRoomDataInfoMgr s_WeddingRoomMgr = new WeddingRoomDataInfoMgr();
        private static ActionEffectDataMgr s_ActtionEffectMgr = new ActionEffectDataMgr();
        private static AmusementDataInfoMgr s_AmusementRoomMgr = new AmusementDataInfoMgr();
        private static VIPRoomDataInfoMgr s_VIPRoomDataInfoMgr = new VIPRoomDataInfoMgr();
        private static LanternDataInfoMgr s_LanternMgr = new LanternDataInfoMgr();
        private static CoupleAnimationDataInfoMgr s_CoupleAnimationMgr = new CoupleAnimationDataInfoMgr();
        private static CTransformAniMgr s_TransAniMgr = new CTransformAniMgr();
        private static CRoleNameMgr s_RoleNameMgr = new CRoleNameMgr();
        private static CHandbookInfoMgr s_HandbookInfoMgr = new CHandbookInfoMgr();
        /// <summary>
        /// These names are resolved relative to the enclosing PrideLor.Client.Data namespace, so
        /// Vehicle, DanceGroup, Pose and Studio here mean its child namespaces.
        /// </summary>
        private static Vehicle.VehicleInfoMgr s_VehicleInfoMgr = new Vehicle.VehicleInfoMgr();
        private static DanceGroup.DanceGroupInfoMgr s_DanceGroupInfoMgr = new DanceGroup.DanceGroupInfoMgr();
        private static DanceGroup.FairyInfoMgr s_FairyInfoMgr = new DanceGroup.FairyInfoMgr();
        private static CatWalkDataInfoMgr s_CatWalkDataInfoMgr = new CatWalkDataInfoMgr();
        private static Pose.PoseInfoMgr s_PoseInfoMgr = new Pose.PoseInfoMgr();

        private static CTransfomrInfoMgr s_TransfomrInfoMgr = new CTransfomrInfoMgr();
        private static UserAgreementMgr s_UserAgreementMgr = new UserAgreementMgr();
        /// <summary>
        /// This manager's type is not the fan manager's; the two are separate instances behind
        /// separate properties.
        /// </summary>
        private static CStarShowDataMgr s_StarShowDataMgr = new CStarShowDataMgr();

        private static CTitleManager s_TitleDataMgr = new CTitleManager();

        private static CShiningJewelryDataMgr s_ShiningJewelryDataMgr = new CShiningJewelryDataMgr();

        private static CRechargeRebateMgr s_RechargeRebateMgr = new CRechargeRebateMgr();
        /// <summary>
        /// The fan manager's lookups throw or return null until its Load has succeeded on this
        /// shared instance.
        /// </summary>
        private static CStarShowFanDataMgr s_StarShowFanDataMgr = new CStarShowFanDataMgr();

        private static CResDataMgr s_ResDataMgr = new CResDataMgr();
        private static Studio.CStudioInfoManager s_StudioInfoMgr = new Studio.CStudioInfoManager();

        private static ChildDataMgr s_ChildDataMgr = new ChildDataMgr();
        private static CLWStarDataMgr s_LWStarDataMgr = new CLWStarDataMgr();

        private static CBuffDataMgr s_BuffDataMgr = new CBuffDataMgr();

        /// <summary>
        /// Fully qualified, because these namespaces are not imported by the using directives
        /// above.
        /// </summary>
        private static PrideLor.Client.Data.HeadBorder.CHeadBorderDataMgr s_HeadBorderDataMgr = new PrideLor.Client.Data.HeadBorder.CHeadBorderDataMgr();
        private static PrideLor.Client.Data.Couple.CWeddingDressDataMgr s_WeddingDressDataMgr = new PrideLor.Client.Data.Couple.CWeddingDressDataMgr();
        private static PrideLor.Client.Data.BigEmoji.CBigEmojiDataMgr s_BigEmojiDataMgr = new PrideLor.Client.Data.BigEmoji.CBigEmojiDataMgr();

        /// <summary>
        /// Each property only returns its field, so callers cannot replace a manager; they can only
        /// call methods on the shared one.
        /// </summary>
        public static CItemInfoManager ItemDataMgr { get { return s_ItemInfoMgr; } }
        public static CSceneInfoManager SceneDataMgr { get { return s_SceneInfoMgr; } }
        public static CModelInfoManager ModelDataMgr { get { return s_ModelInfoMgr; } }
        public static CQuestMan QuestMgr { get { return s_QuestMgr; } }
        public static QuestMan QuestNewMgr { get { return s_QuestNewMgr; } }
        public static CEffectInfoMgr EffectInfoMgr { get { return s_EffectMgr; } }
        public static ExpDataInfoMgr ExpDataMgr { get { return s_ExpMgr; } }
        public static CChatMotionMgr ChatDataMgr { get { return s_ChatDataMgr; } }
        public static WeddingRingDataMgr WeddingRingMgr { get { return s_WeddingRingMgr; } }
        public static WeddingRoomDataInfoMgr WeddingRoomMgr { get { return s_WeddingRoomMgr; } }
        public static ActionEffectDataMgr ActtionEffectMgr { get { return s_ActtionEffectMgr; } }
        public static AmusementDataInfoMgr AmusementMgr { get { return s_AmusementRoomMgr; } }
        public static VIPRoomDataInfoMgr VIPRoomMgr { get { return s_VIPRoomDataInfoMgr; } }
        public static LanternDataInfoMgr LanternMgr { get { return s_LanternMgr; } }
        public static CoupleAnimationDataInfoMgr CoupleAnimationMgr { get { return s_CoupleAnimationMgr; } }
        public static CTransformAniMgr TransformAniMgr { get { return s_TransAniMgr; } }
        public static CRoleNameMgr RoleNameMgr { get { return s_RoleNameMgr; } }
        public static CHandbookInfoMgr HandbookInfoMgr { get { return s_HandbookInfoMgr; } }
        public static Vehicle.VehicleInfoMgr VehicleMgr { get { return s_VehicleInfoMgr; } }
        public static DanceGroup.DanceGroupInfoMgr DanceGroupMgr { get { return s_DanceGroupInfoMgr; } }
        public static DanceGroup.FairyInfoMgr FairyMgr { get { return s_FairyInfoMgr; } }
        public static CTransfomrInfoMgr TransfomrInfoMgr { get { return s_TransfomrInfoMgr; } }
        public static CatWalkDataInfoMgr CatWalkMgr { get { return s_CatWalkDataInfoMgr; } }
        public static UserAgreementMgr AgreementMgr { get { return s_UserAgreementMgr; } }
        public static Pose.PoseInfoMgr PoseMgr { get { return s_PoseInfoMgr; } }
        /// <summary>
        /// StarShowDataMgr and StarShowFanDataMgr are distinct; fan action rows grouped by
        /// interaction type are reached through StarShowFanDataMgr.
        /// </summary>
        public static CStarShowDataMgr StarShowDataMgr { get { return s_StarShowDataMgr; } }
        public static CTitleManager TitleDataMgr { get { return s_TitleDataMgr; } }
        public static CShiningJewelryDataMgr ShiningJewelryDataMgr { get { return s_ShiningJewelryDataMgr; } }
        public static CRechargeRebateMgr ReChargeRebateMgr { get { return s_RechargeRebateMgr; } }
        /// <summary>
        /// Loading this instance once fills the groups for every caller, and a later Load clears
        /// and rebuilds them for all callers.
        /// </summary>
        public static CStarShowFanDataMgr StarShowFanDataMgr { get { return s_StarShowFanDataMgr; } }
        public static CResDataMgr ResDataMgr { get { return s_ResDataMgr; } }
        public static Studio.CStudioInfoManager StudioInfoMgr { get { return s_StudioInfoMgr; } }

        public static CLWStarDataMgr LWStarDataMgr { get { return s_LWStarDataMgr; } }

        public static CBuffDataMgr BuffDataMgr { get { return s_BuffDataMgr; } }

        /// <summary>
        /// The types here are written in full, matching the fully qualified field declarations.
        /// </summary>
        public static PrideLor.Client.Data.HeadBorder.CHeadBorderDataMgr HeadBorderMgr { get { return s_HeadBorderDataMgr; } }
        public static PrideLor.Client.Data.Couple.CWeddingDressDataMgr WeddingDressDataMgr { get { return s_WeddingDressDataMgr; } }
        public static PrideLor.Client.Data.BigEmoji.CBigEmojiDataMgr BigEmojiDataMgr { get { return s_BigEmojiDataMgr; } }

        /// <summary>
        /// Returns the same ChildDataMgr instance as every other access; the property and its type
        /// share a name, which C# allows.
        /// </summary>
        public static ChildDataMgr ChildDataMgr { get { return s_ChildDataMgr; } }
    }
}
