/*
 * Unity scene contracts. A scene is entered through a coroutine and later released, a camera hides
 * and restores layers in its mask, and an event item ties a byte ID to a GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Anim = UnityEngine.Animation;

namespace PrideLor.Client.Common
{
    public interface IScene
    {
        /// <summary>
        /// Returns an IEnumerator, so callers can run scene entry as a Unity coroutine.
        /// </summary>
        IEnumerator IEPlayerEnterScene(bool bNewStyle);
        void OnReleaseScene();
    }

    public interface ISceneCamera
    {
        Camera TargetCamera
        {
            get;
        }
        Anim CameraAni
        {
            get;
        }
        Transform Trans
        {
            get;
        }

        void HideMask(GameLayer layer);
        void RevertMask(GameLayer layer);
    }

    public interface ISceneEventItem
    {
        byte EventID{get;}
        GameObject Go{get;}
    }
}
