/*
 * Enables or disables mall sub-menu buttons according to whether their category has goods.
 * MallButtonEnable takes a category factory and a count callback through Init, and RefreshTab
 * passes its GetStatus to SubMenuUIControl. That control calls GetStatus for every byte key in its
 * serialized dictionary and sets the matching button's isEnabled. A category is enabled only when
 * the callback returns a count above zero for its goods types.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MallButtonEnable
{
    [SerializeField]
    private SubMenuUIControl mSubMenuUICtrl;
    private List<byte> m_Type;
    private CallbackReturn<List<byte>> m_CacheType;
    private MallUICategoryInfoFactory mMallUICategoryInfoFactory;
    private CallbackReturn<int, GoodsType[]> mDataHandler;
    /// <summary>
    /// Fills m_Type from m_CacheType on first read and then keeps it; it returns null while neither
    /// is set.
    /// </summary>
    private List<byte> MallUICategoryTypes
    {
        get
        {
            if (m_Type == null && m_CacheType != null)
            {
                m_Type = m_CacheType();
            }
            return m_Type;
        }
    }

    public void Init(MallUICategoryInfoFactory mallUICategoryInfoFactory, CallbackReturn<int, GoodsType[]> dataHandler)
    {
        mMallUICategoryInfoFactory = mallUICategoryInfoFactory;
        mDataHandler = dataHandler;
    }

    /// <summary>
    /// Init must come first; otherwise GetStatus logs an error and every button is disabled.
    /// </summary>
    public void RefreshTab()
    {
        if (this.mSubMenuUICtrl != null)
        {
            this.mSubMenuUICtrl.InitData(GetStatus);
        }
    }

    /// <summary>
    /// The byte key is cast to MallUICategory. A missing factory or unknown category logs an error
    /// and returns false, and a missing count callback returns false without a log.
    /// </summary>
    private bool GetStatus(byte type)
    {
        bool result = false;
        if (this.mMallUICategoryInfoFactory != null)
        {
            IMallUICategoryInfo uiInfo = this.mMallUICategoryInfoFactory.GetMallUICategoryInfo((MallUICategory)type);
            if (uiInfo != null)
            {
                if (this.mDataHandler != null)
                {
                    result = this.mDataHandler(uiInfo.GoodsTypes) > 0;
                }
            }
            else
            {
                Debug.LogError("MallButtonEnable.uiInfo is null");
            }
        }
        else
        {
            Debug.LogError("MallButtonEnable.mMallUICategoryInfoFactory is null");
        }

        return result;
    }
}
/// <summary>
/// 为子类菜单设置是否可以点击话的脚本
/// </summary>
public class SubMenuUIControl : MonoBehaviour
{
    [Serializable]
    private class TypeColliderKVP : SerializableKVP<byte, UIImageButton> { }

    [Serializable]
    private class TypeColliderDic : SerializableDictionary<byte, UIImageButton, TypeColliderKVP> { }

    [SerializeField]
    private SubMenuUIControl.TypeColliderDic mTypeColliderDic;

    public void InitData(CallbackReturn<bool, byte> getStatusCb)
    {
        if (getStatusCb != null)
        {
            // With a null callback, no button state changes.
            foreach (KeyValuePair<byte, UIImageButton> kv in mTypeColliderDic.KVDic)
            {
                SetStatus(kv.Key, getStatusCb(kv.Key));
            }
        }
    }

    private void SetStatus(byte status, bool isEnable)
    {
        // A key mapped to no button is skipped.
        if (mTypeColliderDic[status] != null)
        {
            mTypeColliderDic[status].isEnabled = isEnable;
        }
    }




}
