using UnityEngine;

/// <summary>
/// The component of the show stage scene that hands its cameras, camera shots, FSMs and player
/// prefabs to the scene logic. Its fields are set in the scene.
/// </summary>
public class CatWalkSceneBehaviour : MonoBehaviour
{
    public Camera MainCamera;
    public TweenCameraGroup[] CamerAniIn;
    public TweenCameraGroup[] CamerAniOut;
    public Transform TransCameraMain;
    public Transform TransCameraLeft;
    public Transform TransCameraRight;
    public PlayMakerFSM FsmLeftCatWalk;
    public PlayMakerFSM FsmRightCatWalk;
    public Transform TransHide;
    public GameObject ObjBoy;
    public GameObject ObjGirl;
    public CameraAniPack AniPackCameraFirstRound;
    public TweenMaterialColor[] TweenMatColor;
    public CameraAniPack[] AniPackCameraMove;
    public CameraAniPack[] AniPackCameraLeftPose;
    public CameraAniPack[] AniPackCameraRightPose;
}
