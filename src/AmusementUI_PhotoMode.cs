/*
 * Switches the amusement scene into and out of photo mode. Show toggles this panel, its camera and
 * the scene's photo mode. On entry it hides the configured objects and remembers their active
 * states. On exit it restores those states. A title toggle switches the photo camera's culling
 * mask between the original mask and one without the player title layer. Init must run first for
 * the title toggle to have any effect, since it captures the camera and both masks.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using UnityEngine;

public class AmusementUI_PhotoMode : MonoBehaviour
{
    #region
    [SerializeField]
    private UIToggleEx m_ShowTitle;

    [SerializeField]
    private GameObject[] m_GoHides;

    [SerializeField]
    private Camera m_CameraCtrl;

    [SerializeField]
    private AmusementPhotoModeCamCtrl m_SpringCameraCtrl;
    #endregion region

    #region var
    /// <summary>
    /// 场景脚本
    /// </summary>
    private AmusementScene m_CurScene;

    /// <summary>
    /// The scene is looked up lazily and cached once found. While no amusement scene exists, every
    /// access retries the lookup.
    /// </summary>
    private AmusementScene CurScene
    {
        get
        {
            if (null == m_CurScene)
            {
                SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;

                if (null != sceneBehaviour)
                {
                    m_CurScene = sceneBehaviour.CurScene as AmusementScene;
                }
            }

            return m_CurScene;
        }
    }

    private Dictionary<GameObject, bool> m_GoDic;

    private Camera m_PhotoModeCamera;

    /// <summary>
    /// 不渲染玩家称号的相机遮罩配置
    /// </summary>
    private int m_HideMask;

    /// <summary>
    /// 默认相机遮罩配置
    /// </summary>
    private int m_OriMask;
    #endregion

    #region public
    public void Init()
    {
        AmusementScene curScene = CurScene;
        if (null == curScene || null == m_SpringCameraCtrl)
        {
            return;
        }

        // By convention element 0 and element 1 are passed to the spring camera control, and
        // element 1 also supplies the photo camera.
        Transform[] TransArr = curScene.PhotoModeTrasnArr;

        //约定好
        if (null == TransArr || TransArr.Length < 2)
        {
            return;
        }

        // InitTrans is called before element 1 is null-checked, so it can receive a null second
        // transform.
        m_SpringCameraCtrl.InitTrans(TransArr[0], TransArr[1]);

        //如果不存在 返回
        if (null == TransArr[1])
        {
            return;
        }

        //初始化称号策略的相机配置
        m_PhotoModeCamera = TransArr[1].camera;
        if (null != m_PhotoModeCamera)
        {
            m_OriMask = m_PhotoModeCamera.cullingMask;
            // Clears only the Player_Title layer bit. For a layer numbered n, bit 1<<n is removed
            // and every other layer keeps rendering.
            m_HideMask = m_OriMask & ~(1 << (int)GameLayer.Player_Title); 
        }
    }

    #region 显示状态接口
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);

        if (null != m_CameraCtrl)
        {
            m_CameraCtrl.gameObject.SetActive(isShow);
        }

        //这个接口外部也有调用，但不进入界面则不产生任何作用
        if (null != CurScene)
        {
            CurScene.ShowPhotoMode(isShow);
        }

        if (isShow)
        {
            //Hide other object
            GameObject hideObj = null;

            // The dictionary is reused across entries and cleared, so only the states from the
            // latest entry are restored.
            if (null == m_GoDic)
            {
                m_GoDic = new Dictionary<GameObject, bool>();
            }
            else
            {
                m_GoDic.Clear();
            }

            for (int i = 0; i < m_GoHides.Length; ++i)
            {
                if (isShow)
                {
                    hideObj = m_GoHides[i];

                    // Null entries and duplicates are skipped, so each object's state is saved
                    // once, before it is hidden.
                    if (null != hideObj && !m_GoDic.ContainsKey(hideObj))
                    {
                        m_GoDic.Add(hideObj, hideObj.activeSelf);

                        hideObj.SetActive(false);
                    }
                }
            }

            if (null != m_ShowTitle)
            {
                // The toggle starts in the shown state and calls ShowPlayerTitle whenever it
                // changes.
                m_ShowTitle.Init(true, new Callback<bool>(ShowPlayerTitle));
            }
        }
        else
        {
            //Show other Object
            if (null != m_GoDic && m_GoDic.Count > 0)
            {
                foreach (var item in m_GoDic.Keys)
                {
                    if (null != item)
                    {
                        item.SetActive(m_GoDic[item]);
                    }
                }

                m_GoDic.Clear();
            }

            // Leaving photo mode always restores the original mask, whatever the toggle was set
            // to.
            ShowPlayerTitle(true);
        }
    }
    #endregion

    #endregion

    #region 私有方法
    /// <summary>
    /// 显示或隐藏角色称号
    /// </summary>
    /// <param name="bShow">true表示显示 false表示隐藏</param>
    private void ShowPlayerTitle(bool bShow)
    {
        if (null != m_PhotoModeCamera)
        {
            // Does nothing until Init has found a photo camera.
            m_PhotoModeCamera.cullingMask = bShow ? m_OriMask : m_HideMask;
        }
    } 
    #endregion
}
