/*
 * Exposes a building index byte that is set in the inspector and cannot be changed in code.
 */
using UnityEngine;

public class LanternBuildingBehaviour : MonoBehaviour
{
    [SerializeField]
    byte               m_BuildingIndex;  //副本建筑编号
    
    public byte BuildingIndex
    {
        get { return m_BuildingIndex; }
    }		
}
