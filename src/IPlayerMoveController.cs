/*
 * Abstract Unity component that player movement controllers derive from, declaring how move
 * syncing is stopped and which scene move applies.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using UnityEngine;

public abstract class IPlayerMoveController : MonoBehaviour
{
    public abstract void SetSyncMoveInfo(bool stop);

    public abstract void SetSceneId(SceneMove sceneID);
}
