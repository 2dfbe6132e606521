/*
 * A reusable confirm box that holds one set of callbacks at a time, either the plain pair or the
 * pair with payloads, plus an owner to notify. Both Show methods clear the old set before storing
 * the new one, and each button handler copies its callbacks, hides the box, then runs them.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The magic array's confirm box: a text, OK and cancel, and a "don't ask again" checkbox whose
/// choice goes back to the owner through its SetNeedShowTips.
/// </summary>
public class MagicArray_TipsControl : MonoBehaviour
{
    [SerializeField] private UILabel m_Content;
    [SerializeField] private UICheckbox m_NoMoreTips;

    /// <summary>
    /// Only one callback style is filled per showing, and the other pair stays null, so the click
    /// handlers run whichever is non-null.
    /// </summary>
    private Callback m_OkNoData;
    private Callback m_CancelNoData;
    private Callback<object> m_OkWithData;
    private Callback<object> m_CancelWithData;
    private object m_OkData;
    private object m_CancelData;
    private GameObject m_Owner;

    public void ShowTipBoxNoData(string tips, Callback ok, Callback cancel, GameObject owner)
    {
        ClearTipBox();
        m_Content.text = tips;
        m_OkNoData = ok;
        m_CancelNoData = cancel;
        m_Owner = owner;
    }

    public void ShowTipBoxWithData(string tips, Callback<object> ok, object okData, Callback<object> cancel, object cancelData, GameObject owner)
    {
        ClearTipBox();
        m_Content.text = tips;
        m_OkWithData = ok;
        m_OkData = okData;
        m_CancelWithData = cancel;
        m_CancelData = cancelData;
        m_Owner = owner;
    }

    public void ClearTipBox()
    {
        m_OkNoData = null;
        m_CancelNoData = null;
        m_OkWithData = null;
        m_CancelWithData = null;
        m_OkData = null;
        m_CancelData = null;
        m_Owner = null;
    }

    void OnClickOK()
    {
        if (m_Owner != null)
        {
            // A checked box means stop asking, so the owner gets false, and an unchecked box sends
            // true. An owner without SetNeedShowTips raises no error.
            m_Owner.SendMessage("SetNeedShowTips", !m_NoMoreTips.isChecked, SendMessageOptions.DontRequireReceiver);
        }
        // Copied into locals before Close clears the fields, so a callback that reopens the box
        // with new callbacks keeps them.
        Callback ok = m_OkNoData;
        Callback<object> okWithData = m_OkWithData;
        object data = m_OkData;
        Close();
        if (ok != null)
        {
            ok();
        }
        if (okWithData != null)
        {
            okWithData(data);
        }
    }

    /// <summary>
    /// Cancel never reports the checkbox to the owner. The choice is sent only on OK.
    /// </summary>
    void OnClickCancel()
    {
        Callback cancel = m_CancelNoData;
        Callback<object> cancelWithData = m_CancelWithData;
        object data = m_CancelData;
        Close();
        if (cancel != null)
        {
            cancel();
        }
        if (cancelWithData != null)
        {
            cancelWithData(data);
        }
    }

    private void Close()
    {
        ClearTipBox();
        gameObject.SetActive(false);
    }
}
