// Stand-in for PlayMaker's FsmState (HutongGames.PlayMaker): one state of an FSM, with its
// actions and its transitions (event name to the name of the next state).
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmState
    {
        public string Name;
        public readonly List<FsmStateAction> Actions = new List<FsmStateAction>();
        public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();

        public FsmState(string name)
        {
            Name = name;
        }
    }
}
