using System;
using System.IO;
using System.Text;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Builds a message body in the layout NetReadBuffer reads: little-endian numbers, strings with
    /// a ushort byte count in front of their UTF-8 bytes, arrays with a ushort count.
    /// </summary>
    public class NetWriteBuffer
    {
        private MemoryStream m_Stream = new MemoryStream();

        public int Length
        {
            get { return (int)m_Stream.Length; }
        }

        public byte[] ToArray()
        {
            return m_Stream.ToArray();
        }

        private void Put(byte[] bytes)
        {
            m_Stream.Write(bytes, 0, bytes.Length);
        }

        public void PutByte(byte value)
        {
            m_Stream.WriteByte(value);
        }

        public void PutBool(bool value)
        {
            PutByte(value ? (byte)1 : (byte)0);
        }

        public void PutShort(short value)
        {
            Put(BitConverter.GetBytes(value));
        }

        public void PutUShort(ushort value)
        {
            Put(BitConverter.GetBytes(value));
        }

        public void PutInt(int value)
        {
            Put(BitConverter.GetBytes(value));
        }

        public void PutUInt(uint value)
        {
            Put(BitConverter.GetBytes(value));
        }

        public void PutInt64(Int64 value)
        {
            Put(BitConverter.GetBytes(value));
        }

        public void PutFloat(float value)
        {
            Put(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// A null string is written as "".
        /// </summary>
        public void PutString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            PutUShort((ushort)bytes.Length);
            Put(bytes);
        }

        public void PutArray(uint[] values)
        {
            PutUShort((ushort)values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                PutUInt(values[i]);
            }
        }
    }
}
