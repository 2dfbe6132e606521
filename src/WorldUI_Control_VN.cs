/*
 * A Unity component whose invite-friend click handler formats a tip text stamped with the current
 * time, logs it and sends an invite message to the platform.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class WorldUI_Control_VN : MonoBehaviour {
    private void Start() {
    }

    public void InitData() {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos)) {
        }
    }

    private void OnClick_InviteFriend() {
        // The second argument is the local time as a Windows file time, counted in 100-nanosecond
        // ticks since 1601.
        string tipsContent = SystemTips.GetTipsContent("LB_WORLD_InviteFriend_URL", new[] {
            string.Empty,
            DateTime.Now.ToFileTime().ToString()
        });
        Debug.Log("OnClick_InviteFriend" + tipsContent);
        PCommonLogic.SendPlatformMessage(PEventMessage.InviteFriend);
    }
}
