/*
 * Plays a one-item material colour tween on a shader-less material and samples the red channel
 * part way through. The item and the tween are set up by reflection rather than through the
 * inspector.
 */
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Plugins
{
    [Collection("Engine")]
    public class TweenMaterialColorTests
    {
        // A red channel set to go from 0 to 255 in 1 s is half way after 0.5 s.
        [Fact]
        public void TheColourTakesItsSetTime()
        {
            GameObject go = new GameObject("Stage");
            TweenMaterialColor tween = go.AddComponent<TweenMaterialColor>();
            Material material = new Material((Shader)null);
            TweenMaterialColorItem red = new TweenMaterialColorItem();
            Reflect.Set(red, "m_Type", TweenColorType.R);
            Reflect.Set(red, "m_nTo", 255f);
            Reflect.Set(red, "m_nTime", 1f);
            Reflect.Set(tween, "m_material", material);
            Reflect.Set(tween, "m_strColorName", "_Color");
            Reflect.Set(tween, "m_TweenMatColorItem", new TweenMaterialColorItem[] { red });

            tween.Play();
            // Five ticks of 0.1 s give 0.5 s of the 1 s tween. Half of 255 is 127.5, which reads
            // back as 0.5 in Unity's 0 to 1 colour range.
            Engine.Run(5, 0.1f);

            Assert.Equal(0.5f, material.GetColor("_Color").r, 3);
            Object.Destroy(go);
        }
    }
}
