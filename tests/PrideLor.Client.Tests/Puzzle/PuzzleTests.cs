/*
 * Checks how PuzzleLogic's fill-success handler, registered on the base class's observer, updates
 * the matching puzzle in PuzzleData. Piece states are the characters '0' and '1', one per piece. A
 * non-zero completion time in the message marks the puzzle finished. FillPiece writes the message
 * as the puzzle ID, piece index and completion time.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Puzzle
{
    public class PuzzleTests : ObserverTestBase
    {
        [Fact]
        public void FilledPieceOpensAndACompletionTimeFinishesThePuzzle()
        {
            PuzzleLogic.CreateLogic(m_Observer).RegistNetMessage();
            PuzzleInfo puzzle = new PuzzleInfo();
            puzzle.m_PuzzleID = 5;
            puzzle.m_PieceState = new List<byte> { (byte)'0', (byte)'0' };
            PuzzleData.m_PuzzleList = new List<PuzzleInfo> { puzzle };

            // Filling piece 1 with time 0 turns only index 1 to '1' and leaves the completion time
            // at 0.
            FillPiece(5, 1, 0);
            Assert.Equal(new List<byte> { (byte)'0', (byte)'1' }, puzzle.m_PieceState);
            Assert.Equal(0, puzzle.m_CompleteTime);

            // The last covered piece arrives with time 1234, which is stored as the puzzle's
            // completion time.
            FillPiece(5, 0, 1234);
            Assert.Equal((byte)'1', puzzle.m_PieceState[0]);
            Assert.Equal(1234, puzzle.m_CompleteTime);
        }

        /// <summary>
        /// Builds and delivers a fill-success body of three ints in the order the handler reads
        /// them.
        /// </summary>
        private void FillPiece(int puzzleID, int pieceIndex, int completeTime)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(puzzleID);
            body.PutInt(pieceIndex);
            body.PutInt(completeTime);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FillPuzzleSuc, body);
        }
    }
}
