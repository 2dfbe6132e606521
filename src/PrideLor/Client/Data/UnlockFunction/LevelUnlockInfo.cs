/*
 * Reads one level's unlock data: the level number, then a ushort-counted list of function IDs,
 * then a ushort-counted list of descriptions, each prefixed by its own ushort length.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.UnlockFunction
{
    public class LevelUnlockInfo : IStaticDataBase, IXQFileLoadable
    {
        public ushort                  m_Level;
        public List<UInt32>            m_FunctionID = new List<uint>();
        public List<string>            m_Describe = new List<string>();

        #region IStaticDataBase

        /// <summary>
        /// The level itself is the static-data key, widened from ushort to uint.
        /// </summary>
        public uint ID { get { return m_Level; } }
        #endregion

        #region IXQFileLoadable

        /// <summary>
        /// Appends to both lists without clearing them, so calling Load twice on one instance
        /// accumulates entries.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            {
                m_Level = file.ReadUShort();
                // 读取功能ID列表
                ushort _Count = file.ReadUShort();
                for (int i = 0; i < _Count; ++i)
                {
                    uint _FunctionID = file.ReadUInt();
                    m_FunctionID.Add(_FunctionID);
                }

                // 读取功能描述列表
                _Count = file.ReadUShort();
                ushort _Length = 0;
                string _Describe = null;
                for (int i = 0; i < _Count; i++)
                {
                    _Length = file.ReadUShort();
                    file.ReadString2(ref _Describe, _Length);
                    m_Describe.Add(_Describe);
                }
            }
            return true;
        }

        #endregion
    }
}
