/*
 * Plays a swing animation on a UI object and shows or hides a tip label. Awake picks the clip name
 * from m_SwingType and records the affected object's local position and rotation. PlaySwingAni and
 * StopSwingAni restore that pose before starting and after stopping, so each swing starts from the
 * same place.
 */
using UnityEngine;
using System;

/// <summary>
/// UI物体翻动动画控制
/// </summary>
public class SwingAnimation_Control : MonoBehaviour {

    /// <summary>
    /// 动画效果物体
    /// </summary>
    [SerializeField]
    private GameObject m_AffectObject;
    /// <summary>
    /// 动画组件
    /// </summary>
    [SerializeField]
    private Animation m_SwingAnimation;

    /// <summary>
    /// 动画提示物体
    /// </summary>
    [SerializeField]
    private GameObject m_TipNumObject;
    /// <summary>
    /// 提示内容
    /// </summary>
    [SerializeField]
    private UILabel m_TipNumLabel;

    [SerializeField]
    private SwingAnimationType m_SwingType;

    [Serializable]
    private enum SwingAnimationType : byte
    {
        SwingLeft = 0,
        SwingRight = 1,
    }

    private string mCurAniClipName = string.Empty;
    private Vector3 mOriAffectPos = Vector3.zero;
    private Quaternion mOriAffectRot = Quaternion.identity;

    void Awake() {
        InitAnimationInfo();
    }
    
    public void PlaySwingAni() {
        ResetAffect();

        // A call made while a clip is playing leaves it running instead of restarting it.
        if (m_SwingAnimation && !m_SwingAnimation.isPlaying) {
            if (string.IsNullOrEmpty(mCurAniClipName)) {
                // The clip name stays empty when Awake found no Animation or affected object, so
                // initialisation is retried here.
                InitAnimationInfo();
            }
            m_SwingAnimation.Play(mCurAniClipName);
        }
    }

    public void StopSwingAni() {
        if (m_SwingAnimation) {
            m_SwingAnimation.Stop();
        }

        ResetAffect();
    }

    public void ShowTipLabel(string tip) {
        // Both the tip object and its label must be assigned; otherwise the call does nothing.
        if (m_TipNumObject != null && m_TipNumLabel != null) {
            m_TipNumObject.SetActive(true);
            m_TipNumLabel.text = tip;
        }
    }

    public void HideTipLabel() {
        if (m_TipNumObject != null && m_TipNumLabel != null) {
            m_TipNumObject.SetActive(false);
            m_TipNumLabel.text = string.Empty;
        }
    }

    private void ResetAffect() {
        // An empty clip name means no pose has been recorded yet, so the default zero position and
        // identity rotation are not applied.
        if (m_AffectObject != null && !string.IsNullOrEmpty(mCurAniClipName)) {
            m_AffectObject.transform.localRotation = mOriAffectRot;
            m_AffectObject.transform.localPosition = mOriAffectPos;
        }
    }

    private void InitAnimationInfo() {
        if (m_SwingAnimation && m_AffectObject != null) {
            // SwingRight uses its own clip; SwingLeft and any other value use the left clip.
            switch (this.m_SwingType) {
                case SwingAnimationType.SwingRight:
                    this.mCurAniClipName = "a_huodongdonghua";
                    break;
                case SwingAnimationType.SwingLeft:
                default:
                    this.mCurAniClipName = "a_fulidonghua";
                    break;
            }
            mOriAffectPos = m_AffectObject.transform.localPosition;
            mOriAffectRot = m_AffectObject.transform.localRotation;
        } else {
            Debug.LogError("SwingAnimation_Control init data error, Animation can not be null.");
        }
    }



}
