using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the model part of a dressable child item (its prefab under the child path) beside the
    /// skin that ChildSkinLoader loads.
    /// </summary>
    public class ModelLoader
    {
        private string m_ResuceName;
        private string m_ChildPath;
        private GameObject m_Prefab;
        private static List<ModelLoader> s_AllModel = new List<ModelLoader>();

        private ModelLoader(string strFileName, string childPath)
        {
            m_ResuceName = strFileName;
            m_ChildPath = childPath;
        }

        public static ModelLoader GetModelLoader(string strFileName, string childPath)
        {
            ModelLoader loader = new ModelLoader(strFileName, childPath);
            s_AllModel.Add(loader);
            return loader;
        }

        /// <summary>
        /// Releases every loader still held, as on quit.
        /// </summary>
        public static void ReleaseAllModel()
        {
            foreach (ModelLoader loader in s_AllModel.ToArray())
            {
                loader.Release();
            }
        }

        public IEnumerator LoadModel()
        {
            ResourceRequest request = Resources.LoadAsync(m_ChildPath + m_ResuceName.Replace(".clh", string.Empty));
            while (!request.isDone)
            {
                yield return null;
            }
            m_Prefab = request.asset as GameObject;
        }

        public bool IsLoadSuc
        {
            get { return m_Prefab != null; }
        }

        /// <summary>
        /// 0: a new instance of the model; 1: its particle systems with their emission rates.
        /// </summary>
        public object[] TotalModel
        {
            get
            {
                GameObject model = null;
                Dictionary<ParticleSystem, float> particles = new Dictionary<ParticleSystem, float>();
                if (m_Prefab != null)
                {
                    model = (GameObject)Object.Instantiate(m_Prefab);
                    foreach (ParticleSystem p in model.GetComponentsInChildren<ParticleSystem>(true))
                    {
                        particles.Add(p, p.emissionRate);
                    }
                }
                return new object[] { model, particles };
            }
        }

        public void Release()
        {
            s_AllModel.Remove(this);
            m_Prefab = null;
        }
    }
}
