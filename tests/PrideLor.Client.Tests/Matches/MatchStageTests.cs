using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Matches
{
    public class MatchStageTests
    {
        // The stage's common part: BPM, offset, ball speed, dance and match times.
        private static NetWriteBuffer Stage(float bpm, float offset, float kSpeed, float danceTime, float matchTime)
        {
            NetWriteBuffer stage = new NetWriteBuffer();
            foreach (float f in new[] { bpm, offset, kSpeed, danceTime, matchTime })
            {
                stage.PutFloat(f);
            }
            return stage;
        }

        // The room's match window is shown with the prepare message's stage bytes (UIMgr.LoadMatch)
        // and its match plays them: the time left counts down from the stage's match time, and the
        // match ends there, not before.
        [Fact]
        public void TheMatchWindowPlaysItsStageUntilTheStagesMatchTime()
        {
            TestWindows.Install();
            float bpm = RoomData.PlaySongBPM;
            try
            {
                NetWriteBuffer stage = Stage(120f, 4f, 1f, 4f, 10f);
                stage.PutUShort(1);
                stage.PutByte(1);
                stage.PutByte((byte)RainbowBallType.Red);
                stage.PutUShort(0);
                IEnumerator load = UIMgr.LoadMatch(stage.ToArray());
                while (load.MoveNext())
                {
                    Engine.Tick(0.01f);
                }
                Engine.Tick(0f);
                Transform window = UIMgr.GetUIWnd(UIFlag.ui_rainbow).transform;
                RainbowMatch match = window.GetComponentInChildren<RainbowMatch>();
                UILabel seconds = window.Find("m_MatchBase/m_TopInfo/m_LabelSec").GetComponent<UILabel>();
                Assert.Equal("10", seconds.text);
                Engine.Tick(9.5f);
                Assert.Equal("01", seconds.text);
                Assert.True(match.MatchOpen);
                Engine.Tick(1f);
                Assert.Equal("00", seconds.text);
                Assert.False(match.MatchOpen);
            }
            finally
            {
                RoomData.PlaySongBPM = bpm;
                TestWindows.PutAway();
            }
        }

        // The stage reader: the BPM becomes the room's song BPM; a round is empty when no slot holds
        // a ball (None and Max are none); rounds and show times come in order; a stage read again
        // replaces the one before; the audition's rounds are numbered from 1.
        [Fact]
        public void StageBytesGiveTheTimesTheBpmAndTheRoundsInOrder()
        {
            float bpm = RoomData.PlaySongBPM;
            try
            {
                NetWriteBuffer stage = Stage(100f, 8f, 2f, 6f, 30f);
                stage.PutUShort(2);
                stage.PutByte(2);
                stage.PutByte((byte)RainbowBallType.None);
                stage.PutByte((byte)RainbowBallType.Max);
                stage.PutByte(1);
                stage.PutByte((byte)RainbowBallType.RB);
                stage.PutUShort(1);
                stage.PutUShort(3);
                stage.PutUShort(4);
                CRainbowStageInfo info = new CRainbowStageInfo();
                info.Load(stage.ToArray());
                info.Load(stage.ToArray());
                Assert.Equal(100f, RoomData.PlaySongBPM);
                Assert.Equal(2.4f, info.RoundTime, 3);
                Assert.Equal(new[] { 8f, 2f, 6f, 30f }, new[] { info.mOffset, info.mKSpeed, info.mDanceTime, info.mMatchTime });
                Assert.Equal(2, info.RoundInfoList.Count);
                Assert.True(info.RoundInfoList[0].m_bAllEmpty);
                Assert.Equal(2, info.RoundInfoList[0].BallList.Count);
                Assert.False(info.RoundInfoList[1].m_bAllEmpty);
                Assert.Equal(RainbowBallType.RB, info.RoundInfoList[1].BallList[0]);
                Assert.Single(info.ShowTimeList);
                Assert.Equal(3, info.ShowTimeList[0].BeginTime);
                Assert.Equal(4, info.ShowTimeList[0].EndTime);

                stage = Stage(100f, 8f, 1f, 6f, 30f);
                stage.PutUShort(2);
                stage.PutByte(0);
                stage.PutByte(1);
                stage.PutByte((byte)AuditionBallType.Left);
                stage.PutUShort(0);
                AuditionStageInfo audition = new AuditionStageInfo();
                audition.Load(stage.ToArray());
                Assert.True(audition.GetRoundInfoByIndex(1).m_bAllEmpty);
                Assert.Equal(AuditionBallType.Left, audition.GetRoundInfoByIndex(2).BallList[0].m_BallType);
                Assert.Null(audition.GetRoundInfoByIndex(3));
            }
            finally
            {
                RoomData.PlaySongBPM = bpm;
            }
        }
    }
}
