/*
 * Loads one child part of a role by running a skin stage and then a model stage, and reports
 * success when either stage produced something. The skin stage uses a ChildSkinLoader shared by
 * resource name; the model stage uses a ModelLoader. Callers either step LoadBodySync from their
 * own coroutine, or call LoadBodyAsync, which adds a DownLoadCoroutine component to a persistent
 * holder object and reports through the callback. After loading, GetMainGameObject instantiates
 * the skin once and caches it, and GetExtraGameObject reads the model stage's object and particle
 * map. Release stops the coroutine, destroys the cached instances and drops both loader
 * references.
 */
using PrideLor.Client.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PrideLor.Client.Loader
{
    public class ChildRoleLoader
    {
        private string m_ChildPath = string.Empty;
        private ChildItemType m_ChildItemType = ChildItemType.TypeMax;
        /// <summary>
        /// Component added by GetDownLoadCoroutine to the shared holder object; this loader has at
        /// most one, and Release removes it.
        /// </summary>
        private DownLoadCoroutine m_roleBodyloaderCoroutine;
        private ChildSkinLoader m_SkinLoader;
        private ModelLoader m_ModelLoader;
        private string m_ResuceName;
        private bool m_isNetLoad;
        /// <summary>
        /// Maps each particle system of the instantiated skin to its emission rate at
        /// instantiation; filled together with m_SMRs by GetMainGameObject.
        /// </summary>
        private Dictionary<ParticleSystem, float> m_clothParticleEffect;
        private Dictionary<ParticleSystem, float> m_extraParticleEffect;
        private List<GameObject> m_SMRs;//皮膚網格器
        private Callback<ChildRoleLoader, bool> m_callBackDownLoadFinish;

        public ChildRoleLoader(string strFileName, ChildItemType childType
            , string childPath)
        {
            m_ResuceName = strFileName;
            m_ChildItemType = childType;
            m_ChildPath = childPath;
            // Decided once at construction and only exposed through IsNetLoad; LoadBody does not
            // read it, and the skin loader repeats the same check itself.
            m_isNetLoad = WWWDownLoaderConfig.CheckResNeedUpdate(m_ResuceName);
        }

        public ChildItemType ChildItemType
        {
            get
            {
                return m_ChildItemType;
            }
        }

        public string ResuceName
        {
            get
            {
                return m_ResuceName;
            }
        }

        public bool IsNetLoad
        {
            get
            {
                return m_isNetLoad;
            }
        }

        /// <summary>
        /// Null until LoadBody has created the skin loader. The list belongs to the skin loader,
        /// which is shared by resource name, so every ChildRoleLoader of the same resource sees the
        /// same list.
        /// </summary>
        public List<object> GetBoneNames
        {
            get
            {
                if (m_SkinLoader != null && m_SkinLoader != null)
                {
                    return m_SkinLoader.BoneNames;
                }
                return null;
            }
        }

        public List<GameObject> GetMainGameObject
        {
            get
            {
                // Instantiates only on the first read after loading and caches the result, so
                // later reads return the same objects. Index 0 is the object list and index 1 the
                // particle map, following ChildSkinLoader.GetMainGameObject.
                if (m_SMRs == null && m_SkinLoader != null)
                {
                    var MainGameObject = m_SkinLoader.GetMainGameObject;
                    m_SMRs = (List<GameObject>)MainGameObject[0];
                    m_clothParticleEffect = (Dictionary<ParticleSystem, float>)MainGameObject[1];
                }
                return m_SMRs;
            }
        }

        public Dictionary<ParticleSystem, float> GetClothParticleEffect
        {
            get
            {
                return m_clothParticleEffect;
            }
        }

        public GameObject GetExtraGameObject
        {
            get
            {
                // Requires LoadBody to have run, because m_ModelLoader is created only there. Each
                // read also replaces m_extraParticleEffect with the model's current particle map.
                var model = m_ModelLoader.TotalModel;
                GameObject extraModel = (GameObject)model[0];
                m_extraParticleEffect = (Dictionary<ParticleSystem, float>)model[1];
                return extraModel;
            }
        }

        public static ChildRoleLoader GetChildBodyLoader(string strFileName, ChildItemType childType,
            string childPath)
        {
            ChildRoleLoader childBodyLoader
                = new ChildRoleLoader(strFileName, childType, childPath);

            return childBodyLoader;
        }

        /// <summary>
        /// The coroutine is stopped first so that LoadBody cannot resume and invoke the callback or
        /// touch the loaders after they are released. The skin loader's Release only lowers its
        /// shared reference count, so its bundle stays loaded while other holders of the same
        /// resource remain.
        /// </summary>
        public void Release()
        {
            ReleaseDownLoadCoroutine();
            m_callBackDownLoadFinish = null;
            m_clothParticleEffect = null;
            if (m_SMRs != null)
            {
                foreach (GameObject obj in m_SMRs)
                {
                    UnityEngine.Object.Destroy(obj);
                }
                m_SMRs.Clear();
                m_SMRs = null;
            }
            if (m_SkinLoader != null)
            {
                m_SkinLoader.Release();
                m_SkinLoader = null;
            }
            if (m_ModelLoader != null)
            {
                m_ModelLoader.Release();
                m_ModelLoader = null;
            }
        }

        private void ReleaseDownLoadCoroutine()
        {
            if (m_roleBodyloaderCoroutine != null)
            {
                // Stopping before destroying keeps the coroutine from resuming. Only this
                // component is destroyed; the shared holder GameObject stays.
                m_roleBodyloaderCoroutine.StopAllCoroutines();
                GameObject.Destroy(m_roleBodyloaderCoroutine);
                m_roleBodyloaderCoroutine = null;
            }
        }

        /// <summary>
        /// Will not start coroutine
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadBodySync()
        {
            // Advances LoadBody with MoveNext and yields null at each step, so the caller's
            // coroutine drives it. The callback fires only if LoadBodyAsync set one earlier.
            IEnumerator itor = LoadBody();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private IEnumerator LoadBody()
        {
            // The overall result is the OR of both stages. For example, if the skin fails and the
            // model loads, the callback still receives true.
            bool isSkinLoadSuc = false, isModelLoadSuc = false;
            IEnumerator itor = null;
            if (m_SkinLoader == null)
            {
                // Returns an instance shared per file name and adds one to its reference count.
                // Keeping m_SkinLoader across calls avoids taking a second reference on a repeat
                // load.
                m_SkinLoader = ChildSkinLoader.GetkinnedMeshRendererLoader(m_ResuceName, m_ChildPath);
            }
            if (m_SkinLoader != null)
            {
                // LoadMeshRenderer keeps one iterator per skin loader. A later caller on an
                // already finished shared loader ends at once instead of loading again.
                itor = m_SkinLoader.LoadMeshRenderer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
                isSkinLoadSuc = m_SkinLoader.IsLoadSuc;

            }
            if (m_ModelLoader == null)
            {
                m_ModelLoader = ModelLoader.GetModelLoader(m_ResuceName, m_ChildPath);

            }
            if (m_ModelLoader != null)
            {
                itor = m_ModelLoader.LoadModel();
                while (itor.MoveNext())
                {
                    yield return null;
                }
                isModelLoadSuc = m_ModelLoader.IsLoadSuc;

            }
            // Reached once, after both stages have run, from inside the same coroutine.
            if (m_callBackDownLoadFinish != null)
            {
                m_callBackDownLoadFinish.Invoke(this, isSkinLoadSuc || isModelLoadSuc);
            }
        }
        public void LoadBodyAsync(Callback<ChildRoleLoader, bool> callBack)
        {
            // GetDownLoadCoroutine returns null while this loader already owns a host component. A
            // second call before Release therefore neither starts a load nor replaces the
            // callback.
            DownLoadCoroutine downLoadCoroutine = GetDownLoadCoroutine();
            if (downLoadCoroutine != null)
            {
                m_callBackDownLoadFinish = callBack;
                downLoadCoroutine.StartCoroutine(LoadBody());
            }
        }

        public Dictionary<ParticleSystem, float> GetExtraParticleEffect
        {
            get
            {
                return m_extraParticleEffect;
            }
        }

        /// <summary>
        /// Static, so one holder object is shared by all ChildRoleLoaders. It is parented under
        /// LoaderCoroutineGroup and survives scene loads, and each loader adds its own component to
        /// it.
        /// </summary>
        private static GameObject m_roleBodyLoadCoroutineObj = null;
        private DownLoadCoroutine GetDownLoadCoroutine()
        {
            if (m_roleBodyLoadCoroutineObj == null)
            {
                // Reuses an existing group object found by name, so holders created elsewhere
                // share the same parent.
                GameObject roleBodyLoadCoroutineObj = GameObject.Find("LoaderCoroutineGroup");
                if (roleBodyLoadCoroutineObj == null)
                {
                    roleBodyLoadCoroutineObj = new GameObject("LoaderCoroutineGroup");
                    GameObject.DontDestroyOnLoad(roleBodyLoadCoroutineObj);
                }
                m_roleBodyLoadCoroutineObj = new GameObject("RoleBodyLoadCoroutine");
                m_roleBodyLoadCoroutineObj.transform.parent = roleBodyLoadCoroutineObj.transform;
                GameObject.DontDestroyOnLoad(m_roleBodyLoadCoroutineObj);
            }
            if (m_roleBodyloaderCoroutine == null)
            {
                m_roleBodyloaderCoroutine = m_roleBodyLoadCoroutineObj.AddComponent<DownLoadCoroutine>();
                return m_roleBodyloaderCoroutine;
            }
            return null;
        }
    }

}
