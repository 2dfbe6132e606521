/*
 * Exposes a mesh renderer assigned in the Inspector through a read-only property.
 */
using UnityEngine;
public class CStudioOperation : MonoBehaviour
{
        [SerializeField]
        private MeshRenderer m_SceneRenderer;
        public MeshRenderer SceneRenderer
        {
            get
            {
               return m_SceneRenderer;
            }
        }
}
