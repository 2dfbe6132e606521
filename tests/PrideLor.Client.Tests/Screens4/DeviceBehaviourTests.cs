using System.Reflection;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Screens4
{
    public class DeviceBehaviourTests
    {
        // On a love device a couple (relation 1) or a player showing their love (2) plays the couple
        // animation; a partner of any other relation plays the normal one.
        [Fact]
        public void CouplePartnersPlayTheCoupleAnimation()
        {
            GameObject go = new GameObject("Device");
            PlayerExpressLoveOnDeviceBehaviour device = go.AddComponent<PlayerExpressLoveOnDeviceBehaviour>();
            typeof(PlayerExpressLoveOnDeviceBehaviour).GetField("m_BoyCoupleAniName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "couple");
            typeof(PlayerExpressLoveOnDeviceBehaviour).GetField("m_BoyNormalAniName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "normal");

            Assert.Equal("couple", device.GetBoyCoupleAnimation(1));
            Assert.Equal("couple", device.GetBoyCoupleAnimation(2));
            Assert.Equal("normal", device.GetBoyCoupleAnimation(0));
        }
    }
}
