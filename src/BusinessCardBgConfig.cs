/*
 * Inspector-set holder of one background's atlas and label effect color; the color defaults to
 * white.
 */
using UnityEngine;

public class BusinessCardBgConfig : MonoBehaviour {

    [SerializeField]
    private UIAtlas m_Atlas;
    public UIAtlas Atlas {
        get {
            return m_Atlas;
        }
    }

    [SerializeField]
    private Color m_EffectColor = Color.white;
    public Color EffectColor {
        get {
            return m_EffectColor;
        }
    }
}
