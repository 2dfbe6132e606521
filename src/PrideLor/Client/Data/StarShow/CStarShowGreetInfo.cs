/*
 * Holds one greeting row: a byte id, an action name, an expression id, a voice name and a greeting
 * text, read in that order from an XQFileStream.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowGreetInfo : IStaticDataBase, IXQFileLoadable
    {
        private byte m_Id;
        private string m_StrAction;
        private uint m_nExpressionId;
        private string m_StrVoice;
        private string m_StrGreet;

        public CStarShowGreetInfo()
            : base()
        { }

        public string Action
        {
            get { return m_StrAction; }
        }

        public string Voice
        {
            get { return m_StrVoice; }
        }

        public uint ExpressionId
        {
            get { return m_nExpressionId; }
        }

        public string Greet
        {
            get { return m_StrGreet; }
        }

        public uint ID
        {
            // The byte id is widened to uint, so IDs range from 0 to 255.
            get { return m_Id; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // Field order must match the file: byte, string, uint, string, string.
                this.m_Id = file.ReadByte();
                this.m_StrAction = file.ReadString();
                this.m_nExpressionId = file.ReadUInt();
                this.m_StrVoice = file.ReadString();
                this.m_StrGreet = file.ReadString();

                return true;
            }

            return false;
        }
    }

}
