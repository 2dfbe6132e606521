/*
 * Runs two PlayMaker actions on NGUI widgets inside a two-state FSM built by MakeFsm. The OnClick
 * event moves the FSM from Idle to Act, where the action runs, and the Finished event returns it
 * to Idle. A one-shot action therefore ends back in Idle within the same SendEvent call. An
 * every-frame action keeps Act active and reapplies its value in each late update. The "Engine"
 * collection keeps these tests from running alongside other engine tests.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Plugins
{
    [Collection("Engine")]
    public class PlayMakerActionTests
    {
        /// <summary>
        /// Act's only way out is the Finished event, so whether the FSM returns to Idle shows
        /// whether the action finished.
        /// </summary>
        private static PlayMakerFSM MakeFsm(GameObject go, FsmStateAction action)
        {
            PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
            FsmState idle = new FsmState("Idle");
            idle.Transitions["OnClick"] = "Act";
            FsmState act = new FsmState("Act");
            act.Actions.Add(action);
            act.Transitions[Fsm.FinishedEvent] = "Idle";
            fsm.Fsm.States.Add(idle);
            fsm.Fsm.States.Add(act);
            fsm.Fsm.StartState = "Idle";
            return fsm;
        }

        [Fact]
        public void SetLabelTextRunsWhenTheEventEntersItsState()
        {
            GameObject go = new GameObject("Label");
            UILabel label = go.AddComponent<UILabel>();
            // FsmOwnerDefault makes the action target the FSM's own GameObject, which is the
            // label's.
            SetLabelText action = new SetLabelText { gameObject = new FsmOwnerDefault() };
            PlayMakerFSM fsm = MakeFsm(go, action);
            // The action is bound to the named variable rather than a fixed string, so the value
            // set on the next line reaches it when it runs.
            action.text = fsm.FsmVariables.GetFsmString("caption");
            fsm.FsmVariables.GetFsmString("caption").Value = "Hello";
            // This tick starts the FSM in Idle; the still-empty label shows the action has not run
            // before the event.
            Engine.Tick(0.02f);
            Assert.Equal("", label.text);

            fsm.SendEvent("OnClick");

            Assert.Equal("Hello", label.text);
            // The one-shot action finished during SendEvent, so Finished has already taken the FSM
            // back to Idle.
            Assert.Equal("Idle", fsm.Fsm.ActiveState.Name);
            Object.Destroy(go);
        }

        [Fact]
        public void SetWidgetAlphaEveryFrameFollowsTheVariableInLateUpdate()
        {
            GameObject go = new GameObject("Sprite");
            UISprite sprite = go.AddComponent<UISprite>();
            SetWidgetAlpha action = new SetWidgetAlpha
            {
                gameObject = new FsmOwnerDefault(),
                colorAlpha = 0.5f,
                everyFrame = new FsmBool { Value = true },
                lateUpdate = new FsmBool { Value = true },
            };
            PlayMakerFSM fsm = MakeFsm(go, action);
            Engine.Tick(0.02f);
            fsm.SendEvent("OnClick");
            // Right after the event the alpha is still 1, because lateUpdate defers the change to
            // the frame's late update.
            Assert.Equal(1f, sprite.alpha);

            Engine.Tick(0.02f);
            Assert.Equal(0.5f, sprite.alpha);
            // The action keeps the FsmFloat it was given, so changing its value here is picked up
            // on the next late update.
            action.colorAlpha.Value = 0.25f;
            Engine.Tick(0.02f);

            Assert.Equal(0.25f, sprite.alpha);
            // An every-frame action never finishes, so the FSM stays in Act.
            Assert.Equal("Act", fsm.Fsm.ActiveState.Name);
            Object.Destroy(go);
        }
    }
}
