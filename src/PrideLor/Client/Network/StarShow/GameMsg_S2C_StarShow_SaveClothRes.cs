/*
 * Decodes the result of saving the worn outfit. The whole payload is one byte, cast without
 * validation to StarShowSaveClothRes and kept in m_nSaveClothRes.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 保存服装返回 MSG_S2C_StarShow_SaveClothRes
    /// </summary>
    public class GameMsg_S2C_StarShow_SaveClothRes : GameMsgBase
    {
        public StarShowSaveClothRes m_nSaveClothRes;

        public GameMsg_S2C_StarShow_SaveClothRes()
            : base(GameMsgType.MSG_S2C_StarShow_SaveClothRes)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSaveClothRes = (StarShowSaveClothRes)DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a new instance holding the enum's zero value until doDecode assigns the result.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SaveClothRes();
        }
    }

}
