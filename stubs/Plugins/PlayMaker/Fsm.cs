// Stand-in for PlayMaker's Fsm (HutongGames.PlayMaker): the state machine a PlayMakerFSM runs.
// Its states, actions and transitions are the data the editor would have saved; an event moves
// it along a transition of the active state, and a state whose actions have all finished sends
// FINISHED. It is serialized with its component, so a copy of a prefab runs a copy of its states.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";

        public string Name = "FSM";
        public GameObject GameObject;
        public string StartState;
        public readonly List<FsmState> States = new List<FsmState>();
        public readonly FsmVariables Variables = new FsmVariables();

        public FsmState ActiveState { get; private set; }

        public void Start()
        {
            SwitchState(StartState);
        }

        public void Stop()
        {
            SwitchState(null);
        }

        public void Event(string eventName)
        {
            string to;
            // Only the active state's own transitions are looked up here, unlike PlayMaker, whose
            // Fsm also checks its global transitions; an event that the active state has no
            // transition for is dropped.
            if (ActiveState != null && eventName != null && ActiveState.Transitions.TryGetValue(eventName, out to))
            {
                SwitchState(to);
            }
        }

        public FsmBool GetFsmBool(string name)
        {
            return Variables.GetFsmBool(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return Variables.GetFsmInt(name);
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null)
            {
                return null;
            }
            return ownerDefault.GameObject == null ? GameObject : ownerDefault.GameObject.Value;
        }

        internal void Update()
        {
            Run(false);
        }

        internal void LateUpdate()
        {
            Run(true);
        }

        private void Run(bool late)
        {
            FsmState state = ActiveState;
            if (state == null)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (!action.Finished && ActiveState == state)
                {
                    if (late)
                    {
                        action.OnLateUpdate();
                    }
                    else
                    {
                        action.OnUpdate();
                    }
                }
            }
            CheckFinished(state);
        }

        private void SwitchState(string name)
        {
            FsmState state = States.Find(s => s.Name == name);
            ActiveState = state;
            if (state == null)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                action.Fsm = this;
                action.Finished = false;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (ActiveState != state)
                {
                    return;
                }
                action.OnEnter();
            }
            CheckFinished(state);
        }

        private void CheckFinished(FsmState state)
        {
            if (ActiveState == state && state.Actions.TrueForAll(a => a.Finished))
            {
                Event(FinishedEvent);
            }
        }
    }
}
