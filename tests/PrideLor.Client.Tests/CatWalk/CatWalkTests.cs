/*
 * Tests two cat-walk pieces outside any window. The first is the PK facial-expression control,
 * whose private fields are filled by reflection with a scene, cameras and a sprite prefab. That
 * control shows one emoticon and holds the next until the shown one's fade ends. The second is the
 * rank-list reply, which sets the player's group rank and the count of ranks.
 */
using System.Reflection;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.CatWalk
{
    public class CatWalkTests
    {
        // A player's emoticons show one at a time over the player: the next one clicked waits
        // until the shown one has faded.
        [Fact]
        public void EmoticonsQueueUntilTheShownOneFades()
        {
            // The main player's RoleID 7 matches the first player in the round info and is set as
            // the scene's mLeftPlayer.
            PlayerBase me = new GameObject("Me").AddComponent<PlayerBase>();
            me.RoleAttr = new PlayerAttr { RoleID = 7 };
            CommonLogicData.MainPlayer = me;
            // The round info names roles 7 and 8 as the two sides; ReleaseCatWalkBattleData in
            // finally clears it.
            CatWalkBattleData.InitRoundInfo(0, new CatWalkBattlePlayerInfo { m_nRoleID = 7 }, new CatWalkBattlePlayerInfo { m_nRoleID = 8 });
            try
            {
                CatWalkScene scene = new GameObject("Scene").AddComponent<CatWalkScene>();
                // Reflect.Set fills private fields of the scene and the control directly.
                Reflect.Set(scene, "mLeftPlayer", me);
                Reflect.Set(scene, "mMainCamera", new GameObject("Cam").AddComponent<Camera>());
                // The prefab sprite carries a TweenAlpha; shown emoticons are created as children
                // of the control.
                GameObject pic = new GameObject("Pic");
                UISprite sprite = pic.AddComponent<UISprite>();
                pic.AddComponent<TweenAlpha>();
                CatWalkPKUI_FacialExControl ctrl = new GameObject("FacialEx").AddComponent<CatWalkPKUI_FacialExControl>();
                Reflect.Set(ctrl, "m_CatWalkScene", scene);
                Reflect.Set(ctrl, "m_UICamera", new GameObject("UICam").AddComponent<Camera>());
                Reflect.Set(ctrl, "m_prePicFacialEx", sprite);

                // After two clicks there is one child, showing the first emoticon; the second
                // waits.
                ctrl.ClickFacialEx(1);
                ctrl.ClickFacialEx(2);
                UISprite shown = ctrl.transform.GetChild(0).GetComponent<UISprite>();
                Assert.Equal(1, ctrl.transform.childCount);
                Assert.Equal("titai_bq_01", shown.spriteName);

                // The private fade-finish handler is invoked with the child's own tween. It reuses
                // that child for the queued emoticon and keeps it active.
                typeof(CatWalkPKUI_FacialExControl).GetMethod("OnTweenAlphaFinish", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(ctrl, new object[] { shown.GetComponent<TweenAlpha>() });
                Assert.Equal("titai_bq_02", shown.spriteName);
                Assert.True(shown.gameObject.activeSelf);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                CatWalkBattleData.ReleaseCatWalkBattleData();
            }
        }

        [Fact]
        public void CatWalkRankReplyReachesTheRankData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            CatWalkLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // The checks show that 40 becomes MaxRankCount and 6 SelfGroupRank; the trailing zero
            // is an empty list.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(1);
            body.PutUInt(40);
            body.PutUInt(6);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_GetRankListRes, body);
            observer.Disable();
            // ReleaseRankData clears the static rank data for later tests.
            Assert.Equal(6u, CatWalkRankData.SelfGroupRank);
            Assert.Equal(40u, CatWalkRankData.MaxRankCount);
            CatWalkRankData.ReleaseRankData();
        }
    }
}
