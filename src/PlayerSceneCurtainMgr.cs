/*
 * Controls the curtain shown around another player during a scene performance. The scene supplies
 * a parent node and a look target through InitSceneCurtain, and that call must come before the
 * start hook, because OnInit reads both values. The start hook hides the player's title and builds
 * the curtain, hidden, under that parent. The animation-end hook restores the title, player parts
 * and transition animation, then tears the curtain down. CheckMessenger accepts a message only
 * when it names this player's role and that role is not the main player.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;

/// <summary>
/// 场景演出对话过程中的幕布的控制器，负责幕布的初始化、开关等
/// </summary>
public class PlayerSceneCurtainMgr : PlayerCurtainMgrBase {
    /// <summary>
    /// Node the curtain is reparented under in SetParentNode; when it is null the curtain keeps its
    /// current parent and transform.
    /// </summary>
    private Transform mParent;

    /// <summary>
    /// Target handed to the curtain controller's SetLookAtTarget during OnInit.
    /// </summary>
    private Transform mLookTarget;

    public override string StartMessengerDef {
        get {
            return "ROOM_ENTER_EQUIP";
        }
    }

    public override string EndMessengerDef {
        get {
            return "ROOM_QUIT_EQUIP";
        }
    }

    /// <summary>
    /// 初始化舞台片头幕布
    /// </summary>
    public void InitSceneCurtain(Transform parent, Transform lookTarget) {
        mParent = parent;
        mLookTarget = lookTarget;
    }

    public override void OnAniEnd() {
        // 如果片头幕布已经隐藏了，走正常逻辑
        if (!mInShowCurtain) {
            if (mPlayer != null) {
                mPlayer.ShowTitle(true);
            }
            mInShowCurtain = false;
            SetPlayerPartState(mPlayer, true);
            if (mPlayer != null) {
                mPlayer.PlayTransitionAni();
            }
            StopCurtainAni();
            SetCurtainState(false);
            ReleaseCurtainGo();
        }
    }

    protected override bool CheckMessenger(object param) {
        // param must be a boxed uint role ID; any other boxed type makes this cast throw.
        uint curPlayerRoleId = (uint)param;
        bool res = true;
        if (mPlayer != null && mPlayer.RoleAttr != null) {
            res &= mPlayer.RoleAttr.RoleID == curPlayerRoleId;
            // The main player's own ID is always rejected, even when it matches mPlayer.
            if (CommonLogicData.MainPlayerID == curPlayerRoleId) {
                res = false;
            }
        } else {
            res = false;
        }
        return res;
    }

    protected override void OnStartEx() {
        if (mPlayer != null) {
            mPlayer.ShowTitle(false);
            OnInit();
        }
    }

    protected override void OnHideEx() {
        if (mPlayer != null) {
            mPlayer.ShowTitle(true);
        }
    }

    private void OnInit() {
        InitCurtainGo();
        SetParentNode(mParent);

        if (mCurtainCtrl != null) {
            mCurtainCtrl.SetLookAtTarget(mLookTarget);
        }
        if (mCurtain != null) {
            // Curtain 作为场景中的场景道具，需要设置SkinnedMeshRenderer的useLightProbes为True，否则会受LightMap影响
            SkinnedMeshRenderer[] renderers = mCurtain.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < renderers.Length; ++i) {
                renderers[i].useLightProbes = true;
            }
        }
        // The curtain ends setup hidden, so building it does not by itself make it visible.
        SetCurtainState(false);
    }

    private void SetParentNode(Transform parent) {
        if (mCurtain != null && parent != null) {
            mCurtain.transform.parent = parent;
            // 男性帘子要大一点以便帘子能包得住
            Vector3 localScale = Vector3.one;
            if (mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy) {
                localScale *= 1.058f;
            }
            // Uniform scale is 1 for most roles and 1.058 on each axis for a boy; rotation and
            // position are then zeroed so the curtain sits on the parent's origin.
            mCurtain.transform.localScale = localScale;
            mCurtain.transform.localRotation = Quaternion.identity;
            mCurtain.transform.localPosition = Vector3.zero;
        }
    }
}
