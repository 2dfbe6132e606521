/*
 * Holds a function type number, a description, an icon name and a target position; only the
 * position has an initializer, the origin.
 */
using UnityEngine;

using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 解锁功能展示信息
            /// </summary>
            public class UnlockShowInfo
            {
                public UInt32 m_FunctionType;
                public string m_Description;
                public string m_IconNmae;
                public Vector3 m_TergetPos = Vector3.zero;
            }
        }
    }
}
