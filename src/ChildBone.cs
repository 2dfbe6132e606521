/*
 * Holds four public transform references and seven serialized vectors, and exposes the vectors
 * through read-only properties so other code can read them but not change them at runtime.
 */
using UnityEngine;

[ExecuteInEditMode]
    public class ChildBone : MonoBehaviour
    {
        public Transform m_LeftHandBone;
        public Transform m_RightHandBone;
        public Transform m_HeadWear;
        public Transform m_RootBone;

        /// <summary>
        /// These private vectors default to zero. Only the Inspector or serialized data can set
        /// them, because nothing in the class writes to them.
        /// </summary>
        [SerializeField]
        private Vector3 m_TitlePos=Vector3.zero;
        [SerializeField]
        private Vector3 m_LeftHandOffsetPos = Vector3.zero;
        [SerializeField]
        private Vector3 m_RightHandOffsetPos = Vector3.zero;
        /// <summary>
        /// The position and rotation offsets come in pairs for the left hand, the right hand and
        /// the head wear, matching the transform fields above.
        /// </summary>
        [SerializeField]
        private Vector3 m_LeftHandOffsetRot = Vector3.zero;
        [SerializeField]
        private Vector3 m_RightHandOffsetRot = Vector3.zero;
        [SerializeField]
        private Vector3 m_HeadWearOffsetPos = Vector3.zero;
        [SerializeField]
        private Vector3 m_HeadWearOffsetRot = Vector3.zero;

        public Vector3 TitlePos
        {
            get
            {
                return m_TitlePos;
            }
        }
        public Vector3 LeftHandOffsetPos
        {
            get
            {
                return m_LeftHandOffsetPos;
            }
        }

        public Vector3 RightHandOffsetPos
        {
            get
            {
                return m_RightHandOffsetPos;
            }
        }
        public Vector3 LeftHandOffsetRot
        {
            get
            {
                return m_LeftHandOffsetRot;
            }
        }

        public Vector3 RightHandOffsetRot
        {
            get
            {
                return m_RightHandOffsetRot;
            }
        }

        public Vector3 HeadWearOffsetPos
        {
            get
            {
                return m_HeadWearOffsetPos;
            }
        }
         public Vector3 HeadWearOffsetRot
        {
            get
            {
                return m_HeadWearOffsetRot;
            }
        }
    }
