// Stand-in for NGUI's TweenAlpha: tweens the alpha of its object's widget (or else its panel)
// from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                return widget.alpha;
            }
            UIPanel panel = GetComponent<UIPanel>();
            return panel != null ? panel.alpha : 0f;
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            UIPanel panel = GetComponent<UIPanel>();
            if (widget != null)
            {
                widget.alpha = value;
            }
            else if (panel != null)
            {
                panel.alpha = value;
            }
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        // A duration of zero or less gives no immediate jump here; NGUI's TweenAlpha.Begin samples
        // the end value and disables the tween in that case.
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }
}
