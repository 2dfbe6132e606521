/*
 * Parses a colon-separated icon string once, in the constructor, into an icon kind and the atlas
 * and sprite names, which callers then read through read-only properties.
 */
namespace PrideLor.Client.Common
{
    //图标的使用方式
    public class BuffIcon
    {
        //数据格式[0:AtlasName:SpriteName]0代表Sprite类型，后面是图集名字，图标名字

        //[1:iconName]1代表单张图片
        public BuffIcon(string iconStr)
        {
            // Null or empty input picks ItemIcon and leaves both names null.
            if (string.IsNullOrEmpty(iconStr))
            {
                m_eBuffIconType = EBuffIconType.ItemIcon;
            }
            else
            {
                string[] splits = iconStr.Split(':');
                byte type;
                // If the first field is not a byte, the kind stays at its enum default and both
                // names stay null.
                if (byte.TryParse(splits[0], out type))
                {
                    m_eBuffIconType = (EBuffIconType)type;
                    if (m_eBuffIconType == EBuffIconType.Sprite)
                    {
                        // Sprite strings carry three fields (kind, atlas, sprite), so both names
                        // come from fixed positions. Kinds not handled below keep null names.
                        m_strAtlasName = splits[1];
                        m_strSpriteName = splits[2];
                    }
                    else if (m_eBuffIconType == EBuffIconType.IconTexture)
                    {
                        m_strSpriteName = splits[1];
                    }
                    else if (m_eBuffIconType == EBuffIconType.ExtraTexture)
                    {
                        m_strSpriteName = splits[1];
                    }
                }
            }
        }

        public EBuffIconType BuffIconType { get { return m_eBuffIconType; } }
        public string AtlasName { get { return m_strAtlasName; } }
        public string SpriteName { get { return m_strSpriteName; } }

        #region private feild
        private string m_strAtlasName;
        private string m_strSpriteName;
        private EBuffIconType m_eBuffIconType;
        #endregion
    }
}
