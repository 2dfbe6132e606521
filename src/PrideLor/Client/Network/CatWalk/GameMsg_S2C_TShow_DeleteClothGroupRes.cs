namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// The result of deleting outfit groups; the cloth setting window rebuilds its slots on success.
    /// </summary>
    public class GameMsg_S2C_TShow_DeleteClothGroupRes : GameMsgBase
    {
        public ETShowDeleteClothGroupRes m_eResult;

        public GameMsg_S2C_TShow_DeleteClothGroupRes()
            : base(GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_eResult = (ETShowDeleteClothGroupRes)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_DeleteClothGroupRes();
        }
    }
}
