/// <summary>
/// The alpha tween a toast fades out with: NGUI's TweenAlpha under the project's own name.
/// </summary>
public class TweenAlphaEx : TweenAlpha
{
}
