using System.Collections.Generic;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// The effects that go with the actions a model plays: the effect name by action name, as a
    /// transformed model's action list gives them.
    /// </summary>
    public static class EffectData
    {
        private static Dictionary<string, string> s_ActionEffects = new Dictionary<string, string>();

        public static void AddEffect(string actionName, string effectName)
        {
            s_ActionEffects[actionName] = effectName;
        }
    }
}
