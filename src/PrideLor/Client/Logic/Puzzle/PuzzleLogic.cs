/*
 * Two replies keep PuzzleData current. The sync reply replaces the whole event, and the fill reply
 * updates one piece of one puzzle in place.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;

namespace PrideLor.Client.Logic.Puzzle
{
    /// <summary>
    /// Keeps PuzzleData in step with the puzzle event and with each piece filled in.
    /// </summary>
    public class PuzzleLogic : BaseLogic
    {
        public PuzzleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static PuzzleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new PuzzleLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncPuzzleData, OnSyncPuzzleData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleSuc, OnFillPuzzleSuc);
        }

        private void OnSyncPuzzleData(GameMsgBase msg)
        {
            GameMsg_S2C_SyncPuzzleData res = msg as GameMsg_S2C_SyncPuzzleData;
            if (res != null)
            {
                PuzzleData.m_HelpTitle = res.m_HelpTitle;
                PuzzleData.m_HelpContent = res.m_HelpContent;
                // The message's list is stored as is, not copied. The event counts as open exactly
                // when the list holds at least one puzzle, so an empty list marks it closed.
                PuzzleData.m_PuzzleList = res.m_PuzzleList;
                PuzzleData.m_PuzzleOpen = res.m_PuzzleList.Count > 0;
            }
        }

        /// <summary>
        /// A piece state of '0' is a covered piece; a completion time above 0 means the puzzle is
        /// done.
        /// </summary>
        private void OnFillPuzzleSuc(GameMsgBase msg)
        {
            GameMsg_S2C_FillPuzzleSuc res = msg as GameMsg_S2C_FillPuzzleSuc;
            if (res != null)
            {
                // An unknown puzzle ID is ignored.
                PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(res.m_PuzzleID);
                if (info != null)
                {
                    // The bounds check drops out-of-range indexes. With 9 pieces, index 9 changes
                    // no piece, but the completion time below is still applied.
                    if (res.m_PieceIndex >= 0 && res.m_PieceIndex < info.m_PieceState.Count)
                    {
                        info.m_PieceState[res.m_PieceIndex] = (byte)'1';
                    }
                    if (res.m_CompleteTime > 0)
                    {
                        // A time of 0 leaves the stored completion time unchanged.
                        info.m_CompleteTime = res.m_CompleteTime;
                    }
                }
            }
        }
    }
}
