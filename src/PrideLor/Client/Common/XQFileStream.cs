/*
 * Reads a byte buffer one value after another from a single cursor, so callers must read fields in
 * the order they are stored. Each read first checks with _Has that enough bytes remain, then reads
 * at the cursor and advances it by the size read. A failed read does not move the cursor: with 3
 * bytes left a ReadInt fails, but a ReadByte right after still gets the next byte. The ref forms
 * report success; the value-returning forms hide it and give 0.
 */
using System;
using System.Text;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Reads a static data table from a byte buffer: little-endian numbers, and strings as UTF-8
    /// bytes, either of a given length or after a ushort length (ReadString2 reads the same way as
    /// ReadString). A read past the end gives 0 (or an empty string) and leaves a ref target as it
    /// was.
    /// </summary>
    public class XQFileStream
    {
        private byte[] m_Buffer = null;
        private int m_nPos = 0;

        public bool Open(byte[] bytes)
        {
            m_Buffer = bytes;
            m_nPos = 0;
            // Open(null) returns false, and every read then fails until a real buffer is opened.
            return m_Buffer != null;
        }

        public bool IsOpen()
        {
            return m_Buffer != null;
        }

        public void Close()
        {
            // After Close, IsOpen is false and every read fails.
            m_Buffer = null;
            m_nPos = 0;
        }

        private bool _Has(int size)
        {
            // Example: a 10-byte buffer with the cursor at 8 allows 2 more bytes but not 4. A
            // negative size is refused.
            return m_Buffer != null && size >= 0 && m_nPos + size <= m_Buffer.Length;
        }

        public bool ReadByte(ref byte value)
        {
            if (!_Has(1))
                return false;
            value = m_Buffer[m_nPos++];
            return true;
        }

        public byte ReadByte()
        {
            // Returns 0 past the end, which cannot be told apart from a stored 0.
            byte value = 0;
            ReadByte(ref value);
            return value;
        }

        public bool ReadBool(ref bool value)
        {
            byte b = 0;
            if (!ReadByte(ref b))
                return false;
            // Any nonzero byte reads as true, not only 1.
            value = b != 0;
            return true;
        }

        public bool ReadShort(ref short value)
        {
            if (!_Has(2))
                return false;
            value = BitConverter.ToInt16(m_Buffer, m_nPos);
            m_nPos += 2;
            return true;
        }

        public short ReadShort()
        {
            short value = 0;
            ReadShort(ref value);
            return value;
        }

        public bool ReadUShort(ref ushort value)
        {
            if (!_Has(2))
                return false;
            value = BitConverter.ToUInt16(m_Buffer, m_nPos);
            m_nPos += 2;
            return true;
        }

        public ushort ReadUShort()
        {
            ushort value = 0;
            ReadUShort(ref value);
            return value;
        }

        public bool ReadInt(ref int value)
        {
            if (!_Has(4))
                return false;
            value = BitConverter.ToInt32(m_Buffer, m_nPos);
            m_nPos += 4;
            return true;
        }

        public int ReadInt()
        {
            int value = 0;
            ReadInt(ref value);
            return value;
        }

        public bool ReadUInt(ref uint value)
        {
            if (!_Has(4))
                return false;
            value = BitConverter.ToUInt32(m_Buffer, m_nPos);
            m_nPos += 4;
            return true;
        }

        public uint ReadUInt()
        {
            uint value = 0;
            ReadUInt(ref value);
            return value;
        }

        public bool ReadString(ref string value, int length)
        {
            if (!_Has(length))
                return false;
            // A length of 0 succeeds on an open buffer and gives an empty string.
            value = Encoding.UTF8.GetString(m_Buffer, m_nPos, length);
            m_nPos += length;
            return true;
        }

        public bool ReadString2(ref string value, int length)
        {
            return ReadString(ref value, length);
        }

        public string ReadString()
        {
            string value = string.Empty;
            // A failed length read gives length 0 and so an empty string. A length of 3 followed
            // by the bytes of "abc" gives "abc" and moves the cursor 5 bytes. If the prefix reads
            // but the text is cut short, the empty string is returned and the cursor stays just
            // after the prefix.
            ReadString(ref value, ReadUShort());
            return value;
        }

        /// <summary>
        /// Two floats, x then y.
        /// </summary>
        public Vector2 ReadVector2()
        {
            // Needs 8 bytes; otherwise it returns the zero vector without moving the cursor.
            if (!_Has(8))
                return Vector2.zero;
            Vector2 value = new Vector2(BitConverter.ToSingle(m_Buffer, m_nPos), BitConverter.ToSingle(m_Buffer, m_nPos + 4));
            m_nPos += 8;
            return value;
        }
    }
}
