/*
 * Applies a background look to a set of sprites and labels. ReplaceBg records the chosen config
 * and notifies OnBgChange, then copies the config's atlas to each non-null sprite in m_ChangeAtlas
 * and its effect color to each non-null label in m_ChangeEffectColor. A null config falls back to
 * m_Default for the visuals, while BgConfig and the callback still receive null.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class BusinessCardBgChange : MonoBehaviour {
    [SerializeField]
    private BusinessCardBgConfig m_Default;
    [SerializeField]
    private UISprite[] m_ChangeAtlas;
    [SerializeField]
    private UILabel[] m_ChangeEffectColor;

    public BusinessCardBgConfig BgConfig {
        get;
        private set;
    }

    public Callback<BusinessCardBgConfig> OnBgChange {
        get;
        set;
    }

    /// <summary>
    /// Static helper that ignores a null component, so callers need not check it first.
    /// </summary>
    public static void ChangeBg(BusinessCardBgChange change, BusinessCardBgConfig bg) {
        if (null != change) {
            change.ReplaceBg(bg);
        }
    }

    public void ReplaceBg(BusinessCardBgConfig bg) {
        BgConfig = bg;

        if (null != OnBgChange) {
            OnBgChange(bg);
        }

        if (null != bg) {
            SetAtlas(bg.Atlas);
            SetOutLineColor(bg.EffectColor);
        } else if (null != m_Default) {
            SetAtlas(m_Default.Atlas);
            SetOutLineColor(m_Default.EffectColor);
        }
    }

    private void SetAtlas(UIAtlas atlas) {
        CommonFunc.ForEach(m_ChangeAtlas, (UISprite spr) => {
            if (null != spr) {
                spr.atlas = atlas;
            }
        });
    }

    private void SetOutLineColor(Color color) {
        CommonFunc.ForEach(m_ChangeEffectColor, (UILabel label) => {
            if (null != label) {
                label.effectColor = color;
            }
        });
    }
}
