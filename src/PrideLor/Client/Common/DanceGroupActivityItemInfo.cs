/*
 * A value-type record holding a DanceGroupActivityType and two strings; it is copied on
 * assignment.
 */
using UnityEngine;
using PrideLor;

namespace PrideLor.Client.Common
{
    public struct DanceGroupActivityItemInfo
    {
        public DanceGroupActivityType m_nType;
        public string m_StrTime;
        public string m_StrInfo;
    }
}
