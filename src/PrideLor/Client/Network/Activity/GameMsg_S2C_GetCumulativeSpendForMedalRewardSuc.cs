/*
 * Server message whose body is one byte, stored in n_nLevel by doDecode; on a fresh instance from
 * CreateMsg the level is 0 until decoded.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The spend-for-medal reward level given.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc : GameMsgBase
    {
        public byte n_nLevel;

        public GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc()
            : base(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            n_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc();
        }
    }
}
