/*
 * Base class for UI panels. It holds a serialized ID, the root flag the panel belongs to, cached
 * GameObject and Transform lookups, and virtual init, refresh and hide hooks. The base hooks only
 * switch the object's active state, and subclasses override them for panel-specific work.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public class UIBaseBehavior : NetMonoBehaviour
    {

        /// <summary>
        /// Set in the Inspector and 0 by default; ID has no setter, so code cannot change it.
        /// </summary>
        [SerializeField]
        private int mID = 0;
        private GameObject mCachedGameObject = null;
        private Transform mTrans = null;

        public UIBaseBehavior()
        {

        }

        /// <summary>
        /// 面板的唯一标识，界面中可以有重复UI界面，以此区分
        /// </summary>
        public virtual int ID
        {
            get { return mID; }
        }

        /// <summary>
        /// ui所属的根对象
        /// </summary>
        public UIFlag BelongFlag { get; set; }

        protected GameObject CachedGameObject
        {
            get
            {
                // Looks up gameObject on first access and returns the stored reference afterwards.
                mCachedGameObject = mCachedGameObject ?? gameObject;
                return mCachedGameObject;
            }
        }

        public Transform cachedTransform
        {
            get
            {
                // Same lazy caching for the transform, filled on first read.
                if (mTrans == null)
                {
                    mTrans = transform;
                }
                return mTrans;
            }
        }

        /*********************************************** 常用生命周期函数 ***********************************************/

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void InitUI(object initData)
        {
            CachedGameObject.SetActive(true);
        }

        /// <summary>
        /// 从别的ui跳转到该ui界面
        /// </summary>
        public virtual void RefreshUI()
        {
            // Activates only when the object is inactive, so a panel that is already showing is
            // left untouched.
            if (!CachedGameObject.activeSelf)
            {
                CachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 兼容历史代码
        /// </summary>
        public virtual void HideUI()
        {
            CachedGameObject.SetActive(false);
        }

    }


}
