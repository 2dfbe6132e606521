/*
 * Captures a share photo of the player's role. Init stores the display camera, two world-space
 * corner points and an optional pose name, and must run before CaptureImage. CaptureImage starts
 * CaptureSharePhoto as a coroutine on the shared MainCoroutine runner. The coroutine may load and
 * cross-fade the pose onto the role body, waits for the end of the frame, then builds a temporary
 * orthographic camera and directional light that see only the player layer and passes the camera
 * list to CaptureCameraData. Afterwards it re-shows the UI role camera, removes the pose clip,
 * destroys the temporary objects, broadcasts PHOTOCAPTURE_SHOW_EFFECT and hands the result to the
 * end callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;


namespace PrideLor.Client.Logic.Share
{
    public class RoleCompoundData
    {
        /// <summary>
        /// Pose clip name. When it is empty, both the pose load before capture and the restore
        /// after it are skipped.
        /// </summary>
        private string m_CurRoleAniName = string.Empty;

        /// <summary>
        /// World-space corner projected through the show camera to place the role camera's
        /// viewport; paired with the bottom-right corner.
        /// </summary>
        private Vector3 m_RoleCamTL = Vector3.zero;

        private Vector3 m_RoleCamBR = Vector3.zero;

        /// <summary>
        /// Result of the latest capture, replaced on every run and also passed to the end callback.
        /// </summary>
        public CaptureCameraData m_CurrentCaptureData;

        /// <summary>
        /// Camera currently showing the role. It goes first in the capture list, and its projection
        /// sizes the role camera's rect, so CreateMainRoleCamera needs it to be set.
        /// </summary>
        private Camera m_ShowCamera;

        public RoleCompoundData() 
        {
            m_CurRoleAniName = string.Empty;
        }

        /// <summary>
        /// Must be called before CaptureImage; the stored values are read only when the coroutine
        /// runs.
        /// </summary>
        public void Init(Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, string aniName)
        {
            m_ShowCamera = showCamera;
            m_RoleCamTL = roleCamTopLeft;
            m_RoleCamBR = roleCamBottomRight;
            m_CurRoleAniName = aniName;
        }

        /// <summary>
        /// Returns at once. The photo is produced over later frames and delivered through endCB.
        /// </summary>
        public void CaptureImage(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB, ShareInfo info)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(CaptureSharePhoto(startCB, endCB, info));
        }

        private IEnumerator CaptureSharePhoto(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB, ShareInfo info)
        {
            if (startCB != null)
            {
                // The start callback gets null because no capture data exists yet.
                startCB(null);
            }
            List<Camera> cams = new List<Camera>();
            if (m_ShowCamera != null)
            {
                cams.Add(m_ShowCamera);
            }

            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                // Steps the loading iterator by hand, yielding one frame per step, so the pose
                // clip is loaded and already cross-fading before the capture frame.
                IEnumerator itor = AddMinaRoleAnimation(info);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Unity treats a plain value as a one-frame wait. WaitForEndOfFrame then makes the
            // capture run after that frame has rendered.
            yield return 1;

            yield return new WaitForEndOfFrame();

            //创建最终拍照摄像机
            Camera roleCamera = CreateMainRoleCamera(-3, m_ShowCamera, m_RoleCamTL, m_RoleCamBR, info);
            // The list now holds the show camera, if set, followed by the role camera created at
            // depth -3.
            cams.Add(roleCamera);

            // Hides the UI role camera only while the capture call runs; it is shown again right
            // after.
            if (info.UIRoleCamera != null)
            {
                info.UIRoleCamera.SetActive(false);
            }
            // Temporary light parented to the role camera, so its direction follows the camera.
            // Its culling mask limits it to the player layer, leaving the rest of the scene's
            // lighting unchanged.
            GameObject Playerlight = new GameObject("Player_UI_LIGHT");
            Light l = Playerlight.AddComponent<Light>();
            l.type = LightType.Directional;
            l.color = Color.white;
            l.intensity = 0.28f;
            l.renderMode = LightRenderMode.ForcePixel;
            l.cullingMask = (1 << (int)info.CurrentPlayerLayer);
            l.transform.parent = roleCamera.transform;
            // Boys keep the camera's own facing. Girls get the light tilted to 340 degrees on X,
            // which is 20 degrees the other way.
            if (info.IsBoy)
            {
                l.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            else
            {
                l.transform.localRotation = Quaternion.Euler(340f, 0f, 0f);
            }
            // Renders the camera list at full screen size in vertical orientation, and tags the
            // result with the Mall share UI.
            m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(cams, Screen.width, Screen.height, CaptureDataBase.TextureOrientation.Vertical);
            m_CurrentCaptureData.m_ShareUI = ShareUIFlag.Mall;

            if (info.UIRoleCamera != null)
            {
                info.UIRoleCamera.SetActive(true);
            }

            // The pose is undone only when one was applied, matching the load condition above.
            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {   
                RestoreMainRoleAnimation(info);
            }
            // The temporary camera and light exist only for this capture and are destroyed before
            // the callbacks run.
            if (roleCamera != null)
            {
                GameObject.Destroy(roleCamera.gameObject);
            }
            if (Playerlight != null)
            {
                GameObject.Destroy(Playerlight);
            }
            Messenger.Broadcast(LogicEvent.PHOTOCAPTURE_SHOW_EFFECT);
            if (endCB != null)
            {
                endCB(m_CurrentCaptureData);
            }
        }


        /// <summary>
        /// Returns null when info is null. Otherwise it creates a camera under the player transform
        /// that draws only the player layer.
        /// </summary>
        private Camera CreateMainRoleCamera(int cameraDepth, Camera showCamera, Vector3 topLeft, Vector3 bottomRight, ShareInfo info)
        {
            if (info == null)
            {
                Debug.LogWarning("Create role camera failed. NewPlayer can not be null.");
                return null;
            }

            GameObject newCameraObject = new GameObject();
            newCameraObject.name = "RenderRoleCamera";
            Transform cameraTransform = newCameraObject.transform;
            cameraTransform.parent = info.PlayerTran;
            // The camera sits 8 units out along the player's local Z, with small per-gender
            // offsets for height and side.
            if (info.IsBoy)
            {
                cameraTransform.localPosition = new Vector3(0.1f, 0.88f, 8f);
            }
            else
            {
                cameraTransform.localPosition = new Vector3(0.05f, 0.91f, 8f);
            }
            cameraTransform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, -90f));
            cameraTransform.localScale = Vector3.zero;
            //构建摄像机
            Camera newCamera = newCameraObject.AddComponent<Camera>();
            //在创建拍照摄像机时，根据TL,BR点对应计算摄像机rect, 在显示角色的摄像机视角没有任何缩放的情况下。(采用当前摄像机的投影计算获取)
            Vector3 topLeftScreen = showCamera.WorldToScreenPoint(topLeft);
            Vector3 bottomRightScreen = showCamera.WorldToScreenPoint(bottomRight);
            // Converts the projected corners to a normalized viewport rect. Screen y counts up
            // from the bottom, so the bottom-right corner gives the rect's y. Example: on a
            // 1000x800 screen, top-left (200,600) and bottom-right (600,200) give x 0.2, y 0.25,
            // width 0.4, height 0.5.
            Rect viewRect = new Rect((topLeftScreen.x / (float)Screen.width), (bottomRightScreen.y / (float)Screen.height), (bottomRightScreen.x - topLeftScreen.x) / Screen.width, (topLeftScreen.y - bottomRightScreen.y) / Screen.height);
            // The rect is assigned only when it differs from the default.
            if (viewRect != newCamera.rect)
            {
                newCamera.rect = viewRect;
            }
            // Clearing only depth keeps the colour already drawn by earlier cameras, so the role
            // renders over that image.
            newCamera.clearFlags = CameraClearFlags.Depth;
            newCamera.orthographic = true;
            newCamera.cullingMask = (1 << (int)info.CurrentPlayerLayer);
            // An orthographic size of 0.9 shows 1.8 world units vertically. The 4 to 20 clip range
            // brackets the 8-unit offset from the player.
            newCamera.orthographicSize = 0.9f;
            newCamera.depth = cameraDepth;
            newCamera.nearClipPlane = 4f;
            newCamera.farClipPlane = 20f;
            return newCamera;
        }


        /// <summary>
        /// Loads the pose clip and plays it once as "SharePose" on animation layer 2 with full
        /// weight. It adds an Animation component to the role body when one is missing. It always
        /// ends with one extra frame yield, even after logging a null info or empty name.
        /// </summary>
        private IEnumerator AddMinaRoleAnimation(ShareInfo info)
        {
            if (info != null)
            {
                if (!string.IsNullOrEmpty(m_CurRoleAniName))
                {
                    IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_CurRoleAniName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    AnimationClip clip = AnimationLoader.GetAnimationClip(m_CurRoleAniName);
                    if (clip != null)
                    {
                        Animation playerAni = info.RoleBody.animation;
                        if (playerAni == null)
                        {
                            playerAni = info.RoleBody.gameObject.AddComponent<Animation>();
                        }
                        playerAni.AddClip(clip, "SharePose");
                        playerAni["SharePose"].wrapMode = WrapMode.Once;
                        playerAni["SharePose"].layer = 2;
                        playerAni["SharePose"].weight = 1;
                        // Cross-fades in over 0.3 seconds and stops other clips on layer 2 only,
                        // so lower-layer animation keeps running underneath.
                        playerAni.CrossFade("SharePose", 0.3f, PlayMode.StopSameLayer);
                    }
                    else
                    {
                        Debug.LogWarning("Load share pose failed." + m_CurRoleAniName);
                    }
                }
                else
                {
                    Debug.LogWarning("Player share pose name is null.");
                }
            }
            else
            {
                Debug.LogError("Add role animation failed,Player can not be null.");
            }
            yield return null;
        }

        /// <summary>
        /// Reverses AddMinaRoleAnimation by stopping and removing "SharePose", then releases the
        /// clip through AnimationLoader to balance the earlier load. An Animation component added
        /// during the pose stays on the body.
        /// </summary>
        private void RestoreMainRoleAnimation(ShareInfo info)
        {
            if (info == null)
            {
                Debug.LogError("Restore role animation failed.Player can not be null.");
                return;
            }

            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                Animation playerAni = info.RoleBody.animation;
                if (playerAni != null)
                {
                    playerAni.Stop("SharePose");
                    DestroyClip(playerAni, "SharePose");
                }
                AnimationLoader.ReleaseSingleAnimation(m_CurRoleAniName);
            }
            else
            {
                Debug.LogWarning("Restore role pose failed.Pose name is null.");
            }
        }

        /// <summary>
        /// Removes the named clip from the component and destroys the clip object. Nothing happens
        /// if the component or clip is missing.
        /// </summary>
        private static void DestroyClip(Animation ani, string clipName)
        {
            if (ani != null)
            {
                AnimationClip clip = ani.GetClip(clipName);
                if (clip != null)
                {
                    ani.RemoveClip(clip);
                    GameObject.Destroy(clip);
                }
            }
        }
    }

    /// <summary>
    /// Inputs for a capture. CurrentPlayerLayer, which defaults to Player, sets the culling masks
    /// of the role camera and light. PlayerTran parents the camera, RoleBody receives the pose, and
    /// IsBoy picks the camera and light offsets.
    /// </summary>
    public class ShareInfo
    {
        public GameLayer CurrentPlayerLayer = GameLayer.Player;
        public Transform PlayerTran;
        public bool IsBoy;
        public GameObject UIRoleCamera;
        public GameObject RoleBody;
    }
}
