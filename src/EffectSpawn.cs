using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// Puts an effect, named by its resource, on a transform: a copy of the effect prefab hangs under
/// it on the given layer. A name with no prefab spawns nothing.
/// </summary>
public class EffectSpawn
{
    private static EffectSpawn s_Instance = new EffectSpawn();

    public static EffectSpawn Instance
    {
        get { return s_Instance; }
    }

    public GameObject Spawn(string effectName, Transform parent, GameLayer layer)
    {
        if (string.IsNullOrEmpty(effectName) || parent == null)
        {
            return null;
        }

        GameObject prefab = Resources.Load(effectName) as GameObject;
        if (prefab == null)
        {
            return null;
        }

        GameObject effect = Object.Instantiate(prefab) as GameObject;
        effect.transform.parent = parent;
        effect.transform.localPosition = Vector3.zero;
        effect.SetLayer(layer);
        return effect;
    }
}
