/*
 * Wraps a model's Animation component, adding one when the object has none, and forwards adding
 * clips, destroying them and cross-fades to it.
 */
using UnityEngine;

/// <summary>
/// One model's animation: the Animation component of its object, with the clips added to it.
/// </summary>
public class AnimationCell
{
    private Animation m_Animation;

    public AnimationCell(GameObject target)
    {
        m_Animation = target.GetComponent<Animation>();
        if (m_Animation == null)
        {
            m_Animation = target.AddComponent<Animation>();
        }
    }

    public void AddClip(AnimationClip clip, string name, WrapMode wrapMode, int layer, float weight)
    {
        // Resolves to AnimationExtension's AddClip, which sets the state's wrap mode, layer and
        // weight and adds nothing for a null clip.
        m_Animation.AddClip(clip, name, wrapMode, layer, weight);
    }

    public AnimationClip GetClip(string name)
    {
        return m_Animation.GetClip(name);
    }

    public void DestroyClip(string name)
    {
        // AnimationExtension's DestroyClip removes the clip from the component before destroying
        // it.
        m_Animation.DestroyClip(name);
    }

    public void Rewind()
    {
        m_Animation.Rewind();
    }

    public void CrossFade(string name)
    {
        m_Animation.CrossFade(name);
    }

    public void CrossFadeQueued(string name, float fadeLength, QueueMode queue, PlayMode mode)
    {
        m_Animation.CrossFadeQueued(name, fadeLength, queue, mode);
    }
}
