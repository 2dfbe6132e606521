using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class PlayerAmusementStyleTests
    {
        // The park's style taken on again as an interaction ends (one whose missing clips end it
        // in the frame it starts, as InteractInfo switches the styles) gives the player its walk
        // again, so the walk to a later accepted interaction can end.
        [Fact]
        public void TheParksStyleTakenOnAgainWalksAgain()
        {
            PlayerBase player = new GameObject("nina").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleID = 2001 };
            try
            {
                player.CurrentStyle = PlayerStyleType.Amusement;
                Assert.True(player.MovementMotor != null);
                player.CurrentStyle = PlayerStyleType.None;
                player.CurrentStyle = PlayerStyleType.Interaction;
                player.CurrentStyle = PlayerStyleType.Amusement;
                Engine.Tick(0.03f);
                Assert.True(player.MovementMotor != null);
            }
            finally
            {
                Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}
