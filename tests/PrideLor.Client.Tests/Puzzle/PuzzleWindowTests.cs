/*
 * Opens the puzzle window on one two-piece puzzle. It checks that a cover is shown only for the
 * unfilled piece and that tapping that cover sends a fill request, which is read off a Loopback
 * wire. The window is given a main player with an empty item store. finally removes that player
 * and empties the puzzle list.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Puzzle
{
    public class PuzzleWindowTests : PlaceholderWindowTestBase
    {
        // The puzzle shows its pieces still covered, and a piece's tap asks to fill it.
        [Fact]
        public void APiecesTapAsksToFillThatPiece()
        {
            PuzzleInfo puzzle = new PuzzleInfo { m_PuzzleID = 3, m_TextureName = "puzzle3" };
            puzzle.m_NormalItem = new RewardItemElem { m_nItemID = 7, m_nCount = 1 };
            puzzle.m_SpecialItem = new RewardItemElem { m_nItemID = 8, m_nCount = 0 };
            // Piece 0 is '1' (filled), so its cover is hidden; piece 1 is '0', so its cover is
            // shown and can be tapped.
            puzzle.m_PieceState = new List<byte> { (byte)'1', (byte)'0' };
            PuzzleData.m_PuzzleList = new List<PuzzleInfo> { puzzle };
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            CommonLogicData.MainPlayer = player;
            try
            {
                using (Loopback wire = new Loopback())
                {
                    UIWnd wnd = TestWindows.Show<PuzzleUI_Control>(UIFlag.ui_puzzle, null);
                    // Five short ticks let the window build its puzzle items before they are read.
                    for (int i = 0; i < 5; i++)
                    {
                        Engine.Tick(0.03f);
                    }
                    PuzzleUI_PuzzleItem item = wnd.GetComponentInChildren<PuzzleUI_PuzzleItem>();
                    Assert.False(item.transform.Find("m_Pieces[0]").gameObject.activeSelf);
                    GameObject piece = item.transform.Find("m_Pieces[1]").gameObject;
                    Assert.True(piece.activeSelf);
                    piece.SendMessage("OnClick");
                    // The fill request carries puzzle ID 3, the tapped piece index 1 and a false
                    // flag.
                    NetReadBuffer fill = wire.Next(GameMsgType.MSG_C2S_FillPuzzle);
                    Assert.Equal(3, fill.GetInt());
                    Assert.Equal(1, fill.GetInt());
                    Assert.False(fill.GetBool());
                }
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                // Reset to an empty list, not null, as the next test's starting state.
                PuzzleData.m_PuzzleList = new List<PuzzleInfo>();
            }
        }
    }
}
