/*
 * Curtain manager that reacts to the "DOWNROLERES_START" and "DOWNROLERES_END" messenger events
 * for one role ID, and adds its own camera that renders only the Curtain layer on top of the
 * player's UI role camera. After the base class loads the prefab, OnPrepreEx builds the curtain
 * and a hidden camera. OnStartEx shows that camera, aligns it with the role camera and moves the
 * curtain to the player. OnAniEnd hides the curtain and camera once the show flag is cleared.
 * ChangePlayer and OnHideEx destroy the camera, and the next start recreates it.
 */
using System;

using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using Object = UnityEngine.Object;

public class PlayerCurtainMgr : PlayerCurtainMgrBase
{
    /// <summary>
    /// Camera owned by this manager, built in CreateRoleCamera and destroyed in ChangePlayer or
    /// OnHideEx; null means it must be created again.
    /// </summary>
    private Camera mCamera;
    
    public override string StartMessengerDef 
    { 
        get 
        {
            return "DOWNROLERES_START";
        } 
    }

    public override string EndMessengerDef 
    { 
        get 
        {
            return "DOWNROLERES_END";
        } 
    }

    public override bool EnableCollider 
    { 
        get 
        {
            return true;
        } 
    }

    /// <summary>
    /// Switches to another player and drops the previous player's camera, curtain instance and
    /// prefab reference. Because mCurPrefabName is cleared, PrepareCurtain has to run again before
    /// InitCurtainGo can find a prefab.
    /// </summary>
    public void ChangePlayer(PlayerBase player)
    {
        mPlayer = player;
        if(mCamera != null)
            Object.Destroy(mCamera.gameObject);
        mCamera = null;
        if (mCurtain != null)
            Object.Destroy(mCurtain);
        mCurtain = null;

        ReleaseCurtain();
    }

    public override void OnAniEnd()
    {
        // Acts only after OnEnd has cleared the flag; if a new start arrived in the meantime, the
        // curtain stays up.
        if (!mInShowCurtain)
        {
            SetPlayerPartState(mPlayer, true);
            if (mPlayer != null)
            {
                mPlayer.PlayTransitionAni();
            }
            StopCurtainAni();
            SetCurtainState(false);
            mCamera.gameObject.SetActive(false);
        }
    }

    protected override void OnHideEx()
    {
        if(mCamera != null)
            Object.Destroy(mCamera.gameObject);
        mCamera = null;
    }

    /// <summary>
    /// Runs at the end of PrepareCurtain. The curtain is instantiated first because
    /// CreateRoleCamera builds nothing while mCurtain is null. The curtain stays hidden until a
    /// start event, and the controller gets the new camera as its look-at target.
    /// </summary>
    protected override void OnPrepreEx()
    {
        InitCurtainGo();
        SetCurtainState(false);
        CreateRoleCamera();
        if (mCurtainCtrl != null && mCamera != null)
        {
            mCurtainCtrl.SetLookAtTarget(mCamera.transform);
        }
    }

    protected override bool CheckMessenger(object param)
    {
        // The messenger payload is unboxed as a uint role ID, so only events for this player's own
        // role pass.
        uint roleID = (uint)param;
        return mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.RoleID == roleID;
    }

    /// <summary>
    /// Copies the role camera and sets depth one higher, so a source depth of 2 gives 3 and the
    /// curtain draws after the role view. The cullingMask limits it to the Curtain layer. A
    /// 0.35-intensity directional light, parented to the camera, lights only that layer and follows
    /// the camera. The camera is registered as a UI camera and left inactive; nothing is built
    /// without a source camera and a curtain instance.
    /// </summary>
    private void CreateRoleCamera()
    {
        Camera srcCamera = RoleCameara();
        if (srcCamera != null && mCurtain != null)
        {
            GameObject camObj = new GameObject("Curtain_Camera");
            mCamera = camObj.AddComponent<Camera>();
            mCamera.CopyFrom(srcCamera);
            mCamera.depth = srcCamera.camera.depth + 1;
            mCamera.cullingMask = 1 << (int)GameLayer.Curtain;
            
            GameObject lightObj = new GameObject("UI_LIGHT");
            Light light = lightObj.AddComponent<Light>();
            light.type = LightType.Directional;
            light.color = Color.white;
            light.intensity = 0.35f;
            light.renderMode = LightRenderMode.ForcePixel;
            light.cullingMask = 1 << (int)GameLayer.Curtain;
            light.transform.parent = mCamera.transform;
            light.transform.localRotation = Quaternion.Euler(13.7f, 327.7f, 334.3f);
            
            if (CommonLogicData.UnityLogic != null)
                CommonLogicData.UnityLogic.AddUICamera(camObj);
            mCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the Camera on the player's UIRoleCamera object, or null when there is no player or
    /// the role camera fails Unity's object truth test.
    /// </summary>
    private Camera RoleCameara()
    {
        Camera srcCamera = null;
        if (mPlayer != null && mPlayer.UIRoleCamera)
        {
            srcCamera = mPlayer.UIRoleCamera.camera;
        }

        return srcCamera;
    }
    /// <summary>
    /// Called from OnStart before the curtain is shown. Recreates the camera if it was destroyed,
    /// then copies the role camera's current position and rotation so the curtain view matches it
    /// on every start. Does nothing when there is no role camera.
    /// </summary>
    protected override void OnStartEx()
    {
        Camera srcCamera = RoleCameara();
        if (srcCamera != null)
        {
            if (mCamera == null)
                CreateRoleCamera();

            if(mCamera != null)
            {
              mCamera.gameObject.SetActive(true);
              Vector3 srcPos = srcCamera.transform.position;
              mCamera.transform.position = srcPos;
              Quaternion rotation = srcCamera.transform.rotation;
              mCamera.transform.rotation = rotation;

            mCurtain.transform.position = mPlayer.transform.position;
            }
        }
    }
}
