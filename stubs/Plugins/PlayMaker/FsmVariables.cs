// Stand-in for PlayMaker's FsmVariables (HutongGames.PlayMaker): an FSM's named variables. Get
// gives the variable of that name, made on first use; Find gives null where there is none.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private readonly Dictionary<string, NamedVariable> m_Variables = new Dictionary<string, NamedVariable>();

        public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
        public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
        public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
        public FsmVector3 GetFsmVector3(string name) { return Get<FsmVector3>(name); }
        public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }

        public FsmBool FindFsmBool(string name) { return Find<FsmBool>(name); }
        public FsmInt FindFsmInt(string name) { return Find<FsmInt>(name); }
        public FsmFloat FindFsmFloat(string name) { return Find<FsmFloat>(name); }

        private T Get<T>(string name) where T : NamedVariable, new()
        {
            T variable = Find<T>(name);
            if (variable == null)
            {
                variable = new T();
                variable.Name = name;
                // One table serves every type here, so getting a name under another type replaces
                // the earlier variable; PlayMaker keeps a separate list for each variable type.
                m_Variables[name] = variable;
            }
            return variable;
        }

        private T Find<T>(string name) where T : NamedVariable
        {
            NamedVariable variable;
            m_Variables.TryGetValue(name, out variable);
            return variable as T;
        }
    }
}
