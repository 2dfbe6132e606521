/*
 * Shows and reports the photo wall's visibility limit through three checkboxes for self, friend
 * and all. RefreshUI pushes the current Limit onto its matching checkbox, and the check handlers
 * update Limit and notify Del_chooseLimit, which PhotoWallUI_edit wires to its own forwarder.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using System;
using UnityEngine;

internal class PhotoWallUI_limits : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_checkBoxSelf;

    [SerializeField]
    private UICheckboxExtern m_checkBoxFriend;

    [SerializeField]
    private UICheckboxExtern m_checkBoxAll;

    public System.Action<EPhotoWallLimit> Del_chooseLimit { get; set; }

    public EPhotoWallLimit Limit { get; set; }

    public void RefreshUI()
    {
        UICheckboxExtern component = null;
        // A Limit value outside the three cases leaves component null, so no checkbox is changed.
        switch (this.Limit)
        {
            case EPhotoWallLimit.eSelf:
                component = this.m_checkBoxSelf;
                break;

            case EPhotoWallLimit.eFriend:
                component = this.m_checkBoxFriend;
                break;

            case EPhotoWallLimit.eAll:
                component = this.m_checkBoxAll;
                break;
        }
        if (null != component)
        {
            component.CheckedInstantly = true;
        }
    }

    private void OnUIMsg_checkBox_self(bool check)
    {
        // Uncheck messages and re-checking the current value are ignored, so the callback fires
        // only on a real change: with Limit at eFriend, checking All sets eAll and calls back
        // once, while a false for Friend does nothing.
        if (check && this.Limit != EPhotoWallLimit.eSelf)
        {
            this.Limit = EPhotoWallLimit.eSelf;
            if (this.Del_chooseLimit != null)
            {
                this.Del_chooseLimit(this.Limit);
            }
        }
    }

    private void OnUIMsg_checkBox_friend(bool check)
    {
        if (check && this.Limit != EPhotoWallLimit.eFriend)
        {
            this.Limit = EPhotoWallLimit.eFriend;
            if (this.Del_chooseLimit != null)
            {
                this.Del_chooseLimit(this.Limit);
            }
        }
    }

    private void OnUIMsg_checkBox_all(bool check)
    {
        if (check && this.Limit != EPhotoWallLimit.eAll)
        {
            this.Limit = EPhotoWallLimit.eAll;
            if (this.Del_chooseLimit != null)
            {
                this.Del_chooseLimit(this.Limit);
            }
        }
    }
}
