/*
 * Ties a vehicle ID to its main GameObject, a resource name that defaults to empty, and a
 * VehicleCollisionType.
 */
using UnityEngine;
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class VehicleElem
            {
                public UInt32 m_nVehicleID;
                public GameObject m_GoVehicleMain;
                public String m_strResourceName = string.Empty;
                public VehicleCollisionType m_CollisonType;
            }
        }
    }
}
