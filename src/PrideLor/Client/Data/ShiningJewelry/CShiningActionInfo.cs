/*
 * Holds one record that ties a bound item id to an action name and its effect name, and Load fills
 * it from a binary data stream.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.ShiningJewelry
{
    public class CShiningActionInfo : IStaticDataBase, IXQFileLoadable
    {
        private uint m_nBindItemId = 0;

        private string m_strActionName = "";

        private string m_strActionEffect = "";

        public uint ID
        {
            get 
            {
                return m_nBindItemId; 
            }
        }

        public string ActionName
        {
            get 
            {
                return m_strActionName; 
            }
        }

        public string ActionEffect
        {
            get 
            {
                return m_strActionEffect; 
            }
        }

        /// <summary>
        /// Reads a uint and then two strings in that fixed order, so the field order must match the
        /// file layout; it returns false without reading anything when the stream is null or not
        /// open.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                m_nBindItemId = file.ReadUInt();
                m_strActionName = file.ReadString();
                m_strActionEffect = file.ReadString();                

                return true;
            }

            return false;
        }
    }
}
