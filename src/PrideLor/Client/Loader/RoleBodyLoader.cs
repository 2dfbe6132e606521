using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// One dressable part of a player, loaded as the child's parts are (ChildRoleLoader: shared
    /// skin plus model under the same resource name), and kept under the cloth slot it fills.
    /// </summary>
    public class RoleBodyLoader : ChildRoleLoader
    {
        private ItemCloth_Type m_ClothType;

        public RoleBodyLoader(string strFileName, ItemCloth_Type clothType)
            : base(strFileName, ChildItemType.TypeMax, string.Empty)
        {
            m_ClothType = clothType;
        }

        public ItemCloth_Type ClothType
        {
            get { return m_ClothType; }
        }
    }
}
