/*
 * Decodes a picture's sprite name and then its atlas name. The sprite is read first, although the
 * atlas field is declared first.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternPictureInfo
    {
        public String m_PictureAtlasName = string.Empty;
        public String m_PictureSpriteName = string.Empty;
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PictureSpriteName = DataIn.GetPerfixString();
            m_PictureAtlasName = DataIn.GetPerfixString();
        }
    }
}
