/*
 * Creates a single panel from a prefab the first time Show is called. It parents the panel under a
 * set transform, using the configured local position and the prefab's scale and rotation. On every
 * Show it hands the panel the controller and the data, then makes it visible. The instance is kept
 * in m_Ctrl and reused. IsCurUI lets a caller pick the manager whose UI flag matches, and Destroy
 * removes the instance's game object.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;

[Serializable]
public class ItemBagPickOtherMgr 
{
    [SerializeField]
    UIFlag              m_UIFrom = UIFlag.no_ui;

    [SerializeField]
    ItemBagPickOtherBase m_CtrlPrefab = null;

    [SerializeField]
    Transform           m_TransParent = null;

    [SerializeField]
    Vector3             m_LocalPos = Vector3.zero;

    ItemBagPickOtherBase m_Ctrl;

    public ItemBagPickOtherBase OtherBase
    {
        get { return m_Ctrl; }
    }

    public bool IsCurUI(UIFlag uiFrom)
    {
        return uiFrom == m_UIFrom;
    }

    public void Show(object data,ItemBagPickCtrl ctrl)
    {
        if (m_Ctrl == null)
        {
            GameObject newObj = null;
            if (m_CtrlPrefab != null)
            {
                newObj = UnityEngine.Object.Instantiate(m_CtrlPrefab.gameObject) as GameObject;
                if (newObj != null)
                {
                    // The new object stays inactive while it is parented and placed, so it only
                    // appears when Show activates it after OnShow.
                    newObj.SetActive(false);
                    m_Ctrl = newObj.GetComponent<ItemBagPickOtherBase>();
                    if (m_Ctrl != null)
                    {
                        m_Ctrl.transform.parent = m_TransParent;
                        m_Ctrl.transform.localPosition = m_LocalPos;
                        m_Ctrl.transform.localScale = m_CtrlPrefab.transform.localScale;
                        m_Ctrl.transform.localRotation = m_CtrlPrefab.transform.localRotation;
                        GlobalFunc.SetFont(newObj);
                    }else
                    {
                        // A prefab copy without an ItemBagPickOtherBase component is destroyed at
                        // once and m_Ctrl stays null, so the next Show instantiates again.
                        GameObject.DestroyImmediate(newObj);
                    }
                }
            }
            
        }

        if (m_Ctrl != null)
        {
            // MainCtrl is set before OnShow so the panel can reach the controller while it fills
            // itself from data; activation comes last.
            m_Ctrl.MainCtrl = ctrl;
            m_Ctrl.OnShow(data);
            m_Ctrl.gameObject.SetActive(true);
        }
    }

    public void Destroy()
    {
        if (m_Ctrl != null)
        {
            m_Ctrl.gameObject.SetActive(false);
            GameObject.DestroyImmediate(m_Ctrl.gameObject);
        }
    }
}
