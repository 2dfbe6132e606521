using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.ObjectPosition
{
    /// <summary>
    /// Places for the models the screens show, each apart from the others and from the scene: a
    /// model takes a free place and gives it back when it goes.
    /// </summary>
    public class ObjectPositionData
    {
        private const float POSITION_STEP = 100f;

        public static Vector3 DefaultPositon = new Vector3(10000f, 0f, 0f);

        private static List<Vector3> s_FreePositions = new List<Vector3>();
        private static List<Vector3> s_UsedPositions = new List<Vector3>();

        public static void InitObjectPosition()
        {
            ClearPositionData();
        }

        public static void ClearPositionData()
        {
            s_FreePositions.Clear();
            s_UsedPositions.Clear();
        }

        public static Vector3 RegistModelPosition()
        {
            Vector3 pos;
            if (s_FreePositions.Count > 0)
            {
                pos = s_FreePositions[0];
                s_FreePositions.RemoveAt(0);
            }
            else
            {
                pos = DefaultPositon + new Vector3(POSITION_STEP * (s_UsedPositions.Count + 1), 0f, 0f);
            }
            s_UsedPositions.Add(pos);
            return pos;
        }

        /// <summary>
        /// A place that was not taken is left alone. Returns where a model without a place
        /// stands, DefaultPositon.
        /// </summary>
        public static Vector3 UnRegistModelPosition(Vector3 pos)
        {
            if (s_UsedPositions.Remove(pos))
            {
                s_FreePositions.Add(pos);
            }
            return DefaultPositon;
        }
    }
}
