using UnityEngine;

namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// A point of a scene where an item can be picked up: the scene, the point, the model shown
    /// and where.
    /// </summary>
    public class AmusementPickUpItemInfo
    {
        public int ID;
        public int m_PointID;
        public uint m_ModelID;
        public Vector3 Pos;
    }
}
