/*
 * Keeps three helper transforms under the player's body that follow the root bone every frame. One
 * sits at the bone's ground position, one also copies the bone's turn, and one sits lower and
 * faces the scene camera. AwakeEx creates and parents them and must run before Update does any
 * work. OnDestroy removes them because they live under the body rather than under this object. The
 * camera is fetched lazily from the current scene camera or replaced by a photo-mode camera
 * through SwitchCamera, and its transform is cached separately.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;

public class PlayerPivot : MonoBehaviour
{
	// The target的骨骼
    private Transform m_rootBoneTrans = null;

    public Transform PivotFixed { get { return m_PivotFixed; } }
    public Transform PivotBoneRotate { get { return m_PivotBoneRotate; } }
    public Transform PivotLookCamera { get { return m_PivotLookCamera; } }

    /// <summary>
    /// On first access, or after being cleared, takes the current scene camera and caches its
    /// transform as well.
    /// </summary>
    Camera SceneCamera { 
        get 
        {
            if (mSceneCamera == null)
            {
                mSceneCamera = CommonLogicData.CurrentSceneCamera;
                if (mSceneCamera != null)
                {
                    mSceneCameraTrans = mSceneCamera.transform;
                }
            }
            return mSceneCamera; 
        }
        set { mSceneCamera = value; }
    }

    public void SetTargetCamera(Camera ca)
    {
        mSceneCamera = ca;
        mSceneCameraTrans = ca.transform;
    }
    
    public void SwitchCamera(bool isSwitch)
    {
        if (isSwitch)
        {
            // Looks up the camera by name at camera_parent/photo_mode/cam. If it is not found, the
            // previous camera stays.
            GameObject goParent = GameObject.Find("camera_parent");
            Transform cameraTrans = goParent.transform.FindChild("photo_mode/cam");
            if (cameraTrans != null)
            {
                Camera camera = cameraTrans.GetComponent<Camera>();
                if (camera != null)
                {
                    SceneCamera = camera;
                }
            }

        }
        else
        {
            // Clearing makes the next access fetch the current scene camera again.
            SceneCamera = null;
        }
        // Cleared in both cases so SceneCameraTrans re-reads the transform of whichever camera is
        // now active.
        mSceneCameraTrans = null;
    }    

    public Transform SceneCameraTrans
    {
        get
        {
            if (mSceneCameraTrans == null && SceneCamera != null)
            {
                mSceneCameraTrans = SceneCamera.transform;
            }
            return mSceneCameraTrans;
        }
        set { mSceneCameraTrans = value; }
    }

    public void AwakeEx(Transform bodyTrans, GameLayer playerLayer, Transform rootBoneTrans)
    {
        mTrans = transform;

        GameObject go = new GameObject("PivotFixed");
        m_PivotFixed = go.transform;

        go = new GameObject("PivotBoneRotate");
        m_PivotBoneRotate = go.transform;

        go = new GameObject("PivotLookCamera");
        m_PivotLookCamera = go.transform;

        m_PivotFixed.parent = bodyTrans;
        m_PivotFixed.localPosition = Vector3.zero;
        m_PivotFixed.localScale = Vector3.one;
        CommonFunc.SetLayer(m_PivotFixed.gameObject, playerLayer, true, GameLayer.Player);

        m_PivotBoneRotate.parent = bodyTrans;
        m_PivotBoneRotate.localPosition = Vector3.zero;
        m_PivotBoneRotate.localScale = Vector3.one;
        // Starts aligned with the root bone's world rotation until the per-frame update takes
        // over.
        m_PivotBoneRotate.rotation = rootBoneTrans.rotation;

        m_rootBoneTrans = rootBoneTrans;
        CommonFunc.SetLayer(m_PivotBoneRotate.gameObject, playerLayer, true, GameLayer.Player);

        m_PivotLookCamera.parent = bodyTrans;
        m_PivotLookCamera.localPosition = Vector3.zero;
        m_PivotLookCamera.localScale = Vector3.one;

        m_bIsControl = false;

        // Camera facing is on by default, and SetNeetUpdate can turn it off.
        m_bNeedRotate = true;

        _UpdatePosition();
    }

    public void SetNeetUpdate(bool need)
    {
        m_bNeedRotate = need;
    }

    void Update()
    {
        _UpdatePosition();
    }

    void OnDestroy()
    {
        if (m_PivotFixed != null)
        {
            UnityEngine.Object.Destroy(m_PivotFixed.gameObject);
        }

        if (m_PivotBoneRotate != null)
        {
            UnityEngine.Object.Destroy(m_PivotBoneRotate.gameObject);
        }

        if (m_PivotLookCamera != null)
        {
            UnityEngine.Object.Destroy(m_PivotLookCamera.gameObject);
        }
    }

    void _UpdatePosition()
    {
        // Does nothing until AwakeEx has supplied a root bone and a camera is available.
        if (m_rootBoneTrans != null && SceneCamera != null)
        {

            // 限制y坐标为0.0
            mTempPosition = m_PivotFixed.localPosition;
            mTempPosition.y = 0.0f;
            m_PivotFixed.localPosition = mTempPosition;

            // 更新固定位置
            mTempFixedPos = m_PivotFixed.position;
            mTempFixedPos.x = m_rootBoneTrans.position.x;
            mTempFixedPos.z = m_rootBoneTrans.position.z;
            m_PivotFixed.position = mTempFixedPos;
            m_PivotBoneRotate.position = mTempFixedPos;

            // 如果转身，则更新转身位置
            mTempAngle = m_PivotBoneRotate.localEulerAngles;
            mTempAngle.y = m_rootBoneTrans.localEulerAngles.y;
            // Only the y and z angles follow the bone; the pivot keeps its own x angle.
            mTempAngle.z = m_rootBoneTrans.localEulerAngles.z;
            m_PivotBoneRotate.localRotation = Quaternion.Euler(mTempAngle);

            // 更新朝向摄像头位置
            mTempCamPos = SceneCameraTrans.position;
            // The camera point is moved to the fixed pivot's height before LookAt uses it.
            mTempCamPos.y = mTempFixedPos.y;

            mTempPivotPos = mTempFixedPos;
            // The offset scales with the owner's x scale. With the root bone at y 1.0, scale 1
            // gives 0.2 and scale 0.5 gives 0.6.
            mTempPivotPos.y = m_rootBoneTrans.position.y - 0.8f * mTrans.localScale.x;

            m_PivotLookCamera.position = mTempPivotPos;

            // With an orthographic camera the pivot keeps its parent's rotation instead of turning
            // toward the camera.
            if (mSceneCamera.orthographic)
            {
                m_PivotLookCamera.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                if (m_bNeedRotate)
                {
                    m_PivotLookCamera.LookAt(mTempCamPos);
                }
            }
        }
    }

    Transform m_PivotFixed;

    Transform m_PivotBoneRotate;

    public Transform m_PivotLookCamera;

    Camera mSceneCamera = null;

    Transform mTrans = null;

    Transform mSceneCameraTrans = null;

    Vector3 mTempPosition = Vector3.zero;

    Vector3 mTempFixedPos = Vector3.zero;

    Vector3 mTempCamPos = Vector3.zero;

    Vector3 mTempAngle = Vector3.zero;

    Vector3 mTempPivotPos = Vector3.zero;

    public bool m_bIsControl;

    bool m_bNeedRotate = false;
}
