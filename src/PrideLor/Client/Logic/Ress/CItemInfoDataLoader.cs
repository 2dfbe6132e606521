using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Reads item rows into the item table: a uint count, then per row uint type, strings name,
    /// intro, icon, atlas, animation and resource, the three type bytes, byte sex, int matune and
    /// uint fashion value, in CItemInfo's order.
    /// </summary>
    public class CItemInfoDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            AddDataFromBuffer(bytes);
        }

        /// <summary>
        /// Adds the rows to those the table has (the extra items the server sends).
        /// </summary>
        public void AddDataFromBuffer(byte[] bytes)
        {
            CItemInfoManager itemMgr = StaticData.ItemDataMgr;
            if (itemMgr == null || bytes == null)
            {
                return;
            }
            XQFileStream stream = new XQFileStream();
            stream.Open(bytes);
            uint count = stream.ReadUInt();
            for (uint i = 0; i < count; i++)
            {
                CItemInfo info = new CItemInfo();
                info.m_nType = stream.ReadUInt();
                info.m_strName = stream.ReadString();
                info.m_strIntro = stream.ReadString();
                info.m_strIcon = stream.ReadString();
                info.m_strAtlas = stream.ReadString();
                info.m_strAnimation = stream.ReadString();
                info.m_strResource = stream.ReadString();
                for (int j = 0; j < info.m_anType.Length; j++)
                {
                    info.m_anType[j] = stream.ReadByte();
                }
                info.m_SexNeed = (Sex_Type)stream.ReadByte();
                info.m_nMatune = stream.ReadInt();
                info.m_Fashion = stream.ReadUInt();
                itemMgr.AddItemInfo(info);
            }
            stream.Close();
        }
    }
}
