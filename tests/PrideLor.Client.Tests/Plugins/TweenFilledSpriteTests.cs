/*
 * Checks that TweenFilledSprite.Begin moves a filled sprite's fill amount over time and then
 * finishes. Here it goes from the sprite's starting fill of 1 to 0.25 over one second. Engine.Run
 * advances frames so the test can check the halfway value, the end value, the single onFinished
 * call and the disabled tween.
 */
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Plugins
{
    [Collection("Engine")]
    public class TweenFilledSpriteTests
    {
        [Fact]
        public void FillMovesOverTheFramesThenTheTweenFinishes()
        {
            GameObject go = new GameObject("Bar");
            UISprite sprite = go.AddComponent<UISprite>();
            sprite.type = UISprite.Type.Filled;
            TweenFilledSprite tween = TweenFilledSprite.Begin(go, 1f, 0.25f);
            int finished = 0;
            tween.onFinished = t => finished++;

            Engine.Run(5, 0.1f);
            // Five frames of 0.1 s are half of the one-second duration: 1 + (0.25 − 1) × 0.5 =
            // 0.625, compared to three decimal places.
            Assert.Equal(0.625f, sprite.fillAmount, 3);
            Assert.Equal(0, finished);

            // Six more frames bring the total to 1.1 s, past the duration, so the fill rests
            // exactly at 0.25, onFinished runs once and the tween disables itself.
            Engine.Run(6, 0.1f);
            Assert.Equal(0.25f, sprite.fillAmount);
            Assert.Equal(1, finished);
            Assert.False(tween.enabled);
            Object.Destroy(go);
        }
    }
}
