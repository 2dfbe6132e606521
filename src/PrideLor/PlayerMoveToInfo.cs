/*
 * Holds a position and a direction, both freely settable and starting at the zero vector.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class PlayerMoveToInfo
            {
                Vector3 m_Direction = Vector3.zero;
                Vector3 m_Pos = Vector3.zero;

                public Vector3 Pos
                {
                    get { return m_Pos; }
                    set { m_Pos = value; }
                }

                public Vector3 Direction
                {
                    get { return m_Direction; }
                    set { m_Direction = value; }
                }

                /// <summary>
                /// Ignores y, so a straight up or down direction such as (0, 1, 0) counts as empty;
                /// the comparison is exact, so a tiny nonzero x or z does not count.
                /// </summary>
                public bool IsDirctionXZEmpty
                {
                    get
                    {
                        return m_Direction.x == 0f && m_Direction.z == 0f;
                    }
                }
            }
        }
    }
}
