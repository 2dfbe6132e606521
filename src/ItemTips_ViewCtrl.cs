/*
 * A tip bubble that can sit to the left or right of its target. SetLeftTips and SetRightTips set
 * the text, move the listed objects to the matching positions, turn the arrow, and leave the
 * bubble inactive and shrunk. ShowTips then pops it in with an iTween scale. HideTips shrinks it
 * and deactivates it through FinishHide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
public class ItemTips_ViewCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_GoTips;
    [SerializeField]
    private BoxCollider m_ColliderTips;
    [SerializeField]
    private UILabel m_LabelTips;
    [SerializeField]
    private UISprite m_SpriteArrow;

    [SerializeField]
    private List<GameObject> m_ListGameObject = new List<GameObject>();
    [SerializeField]
    private List<Vector3> m_ListLeftPos = new List<Vector3>();
    [SerializeField]
    private List<Vector3> m_ListRightPos = new List<Vector3>();

    //-------------------- 设置显示 ---------------------

    public void SetLeftTips(string tips)
    {
        InitTips(tips);

        for (int i = 0; i < m_ListGameObject.Count; ++i)
        {
            GameObject goItem = m_ListGameObject[i];
            if (goItem != null && i < m_ListLeftPos.Count)
            {
                goItem.transform.localPosition = m_ListLeftPos[i];
            }
        }

        // The left version keeps the arrow at zero rotation, and the right version turns it 180
        // degrees about Y to mirror it.
        m_SpriteArrow.transform.localEulerAngles = Vector3.zero;

        this.gameObject.SetActive(false);
    }

    public void SetRightTips(string tips)
    {
        InitTips(tips);

        for (int i = 0; i < m_ListGameObject.Count; ++i)
        {
            GameObject goItem = m_ListGameObject[i];
            if (goItem != null && i < m_ListRightPos.Count)
            {
                goItem.transform.localPosition = m_ListRightPos[i];
            }
        }

        m_SpriteArrow.cachedTransform.localEulerAngles = new Vector3(0.0f, -180.0f, 0.0f);

        this.gameObject.SetActive(false);
    }
    //-------------------- 显示 ---------------------
    public void ShowTips()
    {
        this.gameObject.SetActive(true);
        m_ColliderTips.enabled = true;

        // 开始动画
        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1.0f);
        Hashtable ht = new Hashtable();
        ht["time"] = 0.5f;
        ht["easetype"] = iTween.EaseType.easeOutBack;
        ht["x"] = 1f;
        ht["y"] = 1f;

        iTween.ScaleTo(m_GoTips, ht);
    }

    public void HideTips()
    {
        // The collider is switched off at the start of the hide, so the bubble stops taking clicks
        // while it shrinks.
        m_ColliderTips.enabled = false;

        // 开始动画
        Hashtable ht = new Hashtable();
        ht["time"] = 0.2f;
        ht["easetype"] = iTween.EaseType.linear;
        ht["x"] = 0.001f;
        ht["y"] = 0.001f;

        // iTween calls FinishHide by name on this object when the 0.2 second shrink ends, so
        // renaming that method breaks the deactivation.
        ht["oncomplete"] = "FinishHide";
        ht["oncompletetarget"] = this.gameObject;

        iTween.ScaleTo(m_GoTips, ht);

    }
    private void FinishHide()
    {
        this.gameObject.SetActive(false);
    }
    //-------------------- 工具 ---------------------

    private void InitTips(string tips)
    {
        m_LabelTips.text = tips;

        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1.0f);
        m_ColliderTips.enabled = false;
    }

 }
