/*
 * Saves the outfit currently worn. doEncode writes a 16-bit count, then each ClothGroupItemInfo in
 * list order through that item's own DoEncode.
 */
using PrideLor.Client.Network.Item;
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 保存已装扮的服装 MSG_C2S_StarShow_SaveCloth
    /// </summary>
    public class GameMsg_C2S_StarShow_SaveCloth : GameMsgBase
    {
        public List<ClothGroupItemInfo> m_Cloth;

        public GameMsg_C2S_StarShow_SaveCloth()
            : base(GameMsgType.MSG_C2S_StarShow_SaveCloth)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null list sends count 0. Above 65535 items the cast wraps; for example, 65537
            // becomes 1, and only that many entries are written.
            ushort count = 0;
            if (null != m_Cloth)
            {
                count = (ushort)m_Cloth.Count;
            }
            DataOut.PutUShort(count);
            ClothGroupItemInfo temp = null;
            for (ushort i = 0; i < count; ++i)
            {
                temp = m_Cloth[i];
                // A null slot is encoded as a default item, so the count written above still
                // matches the entries that follow.
                if (null == temp)
                {
                    temp = new ClothGroupItemInfo();
                }
                temp.DoEncode(DataOut);
            }
            return true;
        }

        private bool IsNull(ClothGroupItemInfo obj)
        {
            return null == obj;
        }
    }
}
