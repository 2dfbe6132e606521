/*
 * Reaches through private fields by reflection, from the effect loader's static instance to its
 * asset loader's dictionary, so tests can see which effects are held.
 */
using System.Collections;
using System.Reflection;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Tests.Support
{
    public static class HeldEffects
    {
        /// <summary>The effects that the effect loader holds loaded, by name.</summary>
        public static IDictionary All()
        {
            // The field is static, so the target passed is null.
            object effects = typeof(EffectLoader).GetField("s_EffectLoader", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object loader = typeof(EffectLoader).GetField("m_EffectLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effects);
            // m_Assets is declared on AssetLoader, so the field is looked up there.
            return (IDictionary)typeof(AssetLoader).GetField("m_Assets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader);
        }
    }
}
