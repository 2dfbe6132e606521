/*
 * Reads a single action name string per row from an XQFileStream.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowAgentActionInfo : IStaticDataBase, IXQFileLoadable
    {
        private string m_StrActionName;
        public CStarShowAgentActionInfo()
            : base()
        {
        }

        public uint ID
        {
            // A constant, so every row reports ID 1 whatever the data says.
            get { return 1; }
        }

        public string ActionName
        {
            get { return m_StrActionName; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                m_StrActionName = file.ReadString();
                return true;
            }
            return false;
        }

    }

}
