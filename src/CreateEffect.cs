using UnityEngine;
using PrideLor.Client.Loader;

/// <summary>
/// An effect made under its parent by name (a VIP title's light): Create loads and places it,
/// Release takes it away and gives the effect back to the loader.
/// </summary>
public class CreateEffect : MonoBehaviour
{
    [SerializeField]
    private Transform m_Parent = null;

    private string m_EffectName;
    private GameObject m_Effect;

    public Transform Parent
    {
        get { return m_Parent != null ? m_Parent : transform; }
    }

    public void Create(string effectName)
    {
        Release();
        if (string.IsNullOrEmpty(effectName))
        {
            return;
        }
        m_EffectName = effectName;
        GameObject source = EffectLoader.GetEffectSource(effectName);
        if (source != null)
        {
            m_Effect = (GameObject)Instantiate(source);
            m_Effect.transform.parent = Parent;
            m_Effect.transform.localPosition = Vector3.zero;
        }
    }

    public void Release()
    {
        if (m_Effect != null)
        {
            Destroy(m_Effect);
            m_Effect = null;
        }
        if (!string.IsNullOrEmpty(m_EffectName))
        {
            EffectLoader.ReleaseEffect(m_EffectName, null);
            m_EffectName = null;
        }
    }
}
