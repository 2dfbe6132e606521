/*
 * LoadToDic reads a ushort count followed by that many key/value pairs, using caller-supplied
 * delegates for both the keys and the values. ReadByte and ReadUInt are small readers that fit
 * those delegates and return 0 when the stream is unavailable.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;


namespace PrideLor.Client.Data
{
    public class XQDataLoadHelper
    {
        /// <summary>
        /// 大部分静态字典从文件中读取数据原型相同，整理出这个方法
        /// </summary>
        /// <typeparam name="TKey">字典key类型</typeparam>
        /// <typeparam name="TValue">字典值类型</typeparam>
        /// <param name="outputDic">输出的字典对象</param>
        /// <param name="xqFile">源文件流对象</param>
        /// <param name="keyLoader">字典key加载方法</param>
        /// <param name="valueLoader">字典值加载方法</param>
        /// <param name="needClear">是否需要对字典进行清空</param>
        public static bool LoadToDic<TKey, TValue>(ref Dictionary<TKey, TValue> outputDic,
            XQFileStream xqFile,
            CallbackReturn<TKey, XQFileStream> keyLoader,
            CallbackReturn<TValue, XQFileStream> valueLoader,
            bool needClear)
        {
            // The dictionary is created or cleared before the stream and loader checks. A call
            // that returns false can therefore still leave outputDic new or emptied.
            bool ret = false;
            if (null == outputDic)
            {
                outputDic = new Dictionary<TKey, TValue>();
            }
            else if (needClear)
            {
                outputDic.Clear();
            }

            if ((null == xqFile) || !xqFile.IsOpen())
            {
                return ret;
            }

            if ((null == keyLoader) || (null == valueLoader))
            {
                return ret;
            }

            TKey temKey = default(TKey);
            TValue temVaule = default(TValue);
            ushort count = xqFile.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                temKey = keyLoader(xqFile);
                // The value is read even when the key is a duplicate, which keeps the stream
                // aligned with the next pair.
                temVaule = valueLoader(xqFile);
                // The first occurrence wins. With keys 5, 7, 5, the dictionary ends with keys 5
                // and 7, and key 5 holds the first value.
                if (outputDic.ContainsKey(temKey))
                {
                    // 不允许重复ID的数据，有重复ID跳过不读取
                    continue;
                }

                outputDic.Add(temKey, temVaule);
            }
            ret = true;

            return ret;
        }

        /// <summary>
        /// 用于直接读取byte
        /// </summary>
        public static byte ReadByte(XQFileStream xqFile)
        {
            return ((null == xqFile) || (!xqFile.IsOpen())) ?
                (byte)0 :
                xqFile.ReadByte();
        }

        /// <summary>
        /// 用于直接读取UInt
        /// </summary>
        public static uint ReadUInt(XQFileStream xqFile)
        {
            return ((null == xqFile) || (!xqFile.IsOpen())) ?
                0 :
                xqFile.ReadUInt();
        }
    }
}
