// Stand-in for NGUI's UISpriteAnimation: plays, on its object's sprite, the atlas sprites whose
// names start with namePrefix, in name order, framesPerSecond a second, looping or once.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    private bool m_Playing = true;
    private float m_Delta;
    private int m_Index;

    public bool isPlaying
    {
        get { return m_Playing; }
    }

    public void Reset()
    {
        m_Playing = true;
        m_Delta = 0f;
        m_Index = 0;
        Show();
    }

    private void Update()
    {
        if (!m_Playing || framesPerSecond <= 0)
        {
            return;
        }
        m_Delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (m_Delta >= rate && m_Playing)
        {
            m_Delta -= rate;
            int count = Frames().Count;
            if (m_Index + 1 < count || loop)
            {
                m_Index = count == 0 ? 0 : (m_Index + 1) % count;
                Show();
            }
            else
            {
                m_Playing = false;
            }
        }
    }

    private List<string> Frames()
    {
        List<string> names = new List<string>();
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && sprite.atlas != null)
        {
            foreach (UIAtlas.Sprite s in sprite.atlas.spriteList)
            {
                if (s.name.StartsWith(namePrefix))
                {
                    names.Add(s.name);
                }
            }
        }
        // This stub rebuilds the list on every call and sorts it in ordinal order, while NGUI's
        // UISpriteAnimation caches its list and sorts it with the default, culture-aware string
        // comparison, which can put some names in a different order.
        names.Sort(string.CompareOrdinal);
        return names;
    }

    private void Show()
    {
        List<string> frames = Frames();
        if (m_Index < frames.Count)
        {
            GetComponent<UISprite>().spriteName = frames[m_Index];
        }
    }
}
