using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Scene
{
    public class SceneTests
    {
        // A viewport slide from x 1 to 0 over half a second is halfway after a quarter second,
        // then ends exactly on 0 and stops playing.
        [Fact]
        public void TheViewportSlidesOverItsTimeAndEndsOnItsTarget()
        {
            TweenCameraViewRectMoveNode node = new TweenCameraViewRectMoveNode();
            Reflect.Set(node, "m_nFrom", 1f);
            Reflect.Set(node, "m_nTo", 0f);
            Reflect.Set(node, "m_nTime", 0.5f);
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            node.InitNode(camera);

            node.Play();
            Assert.Equal(1f, camera.rect.x);
            Engine.Tick(0.25f);
            node.DoUpdate();
            Assert.Equal(0.5f, camera.rect.x, 3);
            Assert.True(node.IsPlayering);
            Engine.Tick(0.4f);
            node.DoUpdate();
            Assert.Equal(0f, camera.rect.x);
            Assert.False(node.IsPlayering);
            Object.Destroy(camera.gameObject);
        }
    }
}
