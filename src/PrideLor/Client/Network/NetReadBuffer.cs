using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Reads a message body in the byte order NetWriteBuffer writes: little-endian. Strings and byte
    /// runs carry their length in front, arrays, lists and dictionaries a ushort count. A read past
    /// the end throws EndOfStreamException, which stops the decode.
    /// </summary>
    public class NetReadBuffer
    {
        private byte[] m_Data;
        private int m_nPos;
        private int m_nEnd;

        public NetReadBuffer(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        public NetReadBuffer(byte[] data, int offset, int count)
        {
            m_Data = data;
            m_nPos = offset;
            m_nEnd = offset + count;
        }

        private int Take(int size)
        {
            if (size < 0 || m_nEnd - m_nPos < size)
            {
                throw new EndOfStreamException("NetReadBuffer: read of " + size + " bytes past the end");
            }
            int pos = m_nPos;
            m_nPos += size;
            return pos;
        }

        public byte GetByte()
        {
            return m_Data[Take(1)];
        }

        public bool GetBool()
        {
            return GetByte() != 0;
        }

        public short GetShort()
        {
            return BitConverter.ToInt16(m_Data, Take(2));
        }

        public ushort GetUShort()
        {
            return BitConverter.ToUInt16(m_Data, Take(2));
        }

        public int GetInt()
        {
            return BitConverter.ToInt32(m_Data, Take(4));
        }

        public uint GetUInt()
        {
            return BitConverter.ToUInt32(m_Data, Take(4));
        }

        public Int64 GetInt64()
        {
            return BitConverter.ToInt64(m_Data, Take(8));
        }

        public float GetFloat()
        {
            return BitConverter.ToSingle(m_Data, Take(4));
        }

        /// <summary>
        /// A ushort byte count, then that many UTF-8 bytes; a count of 0 gives "".
        /// </summary>
        public string GetPerfixString()
        {
            int len = GetUShort();
            return Encoding.UTF8.GetString(m_Data, Take(len), len);
        }

        /// <summary>
        /// UTF-8 bytes up to a terminating zero byte, which is consumed.
        /// </summary>
        public string GetUTF8String()
        {
            int start = m_nPos;
            while (GetByte() != 0)
            {
            }
            return Encoding.UTF8.GetString(m_Data, start, m_nPos - start - 1);
        }

        /// <summary>
        /// A uint byte count, then the bytes; a count of 0 gives null (no block sent).
        /// </summary>
        public byte[] GetFixLenBytes()
        {
            int len = (int)GetUInt();
            if (len == 0)
            {
                return null;
            }
            byte[] bytes = new byte[len];
            Buffer.BlockCopy(m_Data, Take(len), bytes, 0, len);
            return bytes;
        }

        public T GetIDoDecode<T>() where T : IDoDecode, new()
        {
            T item = new T();
            item.doDecode(this);
            return item;
        }

        public T[] GetArray<T>() where T : IDoDecode, new()
        {
            return GetArray<T>(GetIDoDecode<T>);
        }

        public T[] GetArray<T>(CallbackReturn<T, NetReadBuffer> getItem)
        {
            T[] items = new T[GetUShort()];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = getItem(this);
            }
            return items;
        }

        public List<T> GetList<T>() where T : IDoDecode, new()
        {
            return new List<T>(GetArray<T>());
        }

        public List<T> GetList<T>(CallbackReturn<T, NetReadBuffer> getItem)
        {
            return new List<T>(GetArray<T>(getItem));
        }

        public Dictionary<K, V> GetDictionary<K, V>(CallbackReturn<K, NetReadBuffer> getKey, CallbackReturn<V, NetReadBuffer> getValue)
        {
            int count = GetUShort();
            Dictionary<K, V> dic = new Dictionary<K, V>();
            for (int i = 0; i < count; i++)
            {
                K key = getKey(this);
                dic[key] = getValue(this);
            }
            return dic;
        }

        private static T GetIDoDecode<T>(NetReadBuffer buffer) where T : IDoDecode, new()
        {
            return buffer.GetIDoDecode<T>();
        }

        // Readers for GetArray, GetList and GetDictionary, e.g. GetList<int>(NetReadBuffer.GetInt).
        public static int GetInt(NetReadBuffer buffer)
        {
            return buffer.GetInt();
        }

        public static uint GetUInt(NetReadBuffer buffer)
        {
            return buffer.GetUInt();
        }

        public static bool GetBool(NetReadBuffer buffer)
        {
            return buffer.GetBool();
        }
    }
}
