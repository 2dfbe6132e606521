/*
 * Reads the player's costume state as three bools in fixed order: collect, then like, then
 * dislike. Each is read on its own with no branching, and a new instance from CreateMsg holds all
 * three false until doDecode runs.
 */
namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// The player's own state of a handbook costume: collected, liked, disliked.
    /// </summary>
    public class GameMsg_S2C_RequestCostumePersonalInfo : GameMsgBase
    {
        public bool mCollect;
        public bool mLike;
        public bool mDislike;

        public GameMsg_S2C_RequestCostumePersonalInfo()
            : base(GameMsgType.MSG_S2C_RequestCostumePersonalInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mCollect = DataIn.GetBool();
            mLike = DataIn.GetBool();
            mDislike = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCostumePersonalInfo();
        }
    }
}
