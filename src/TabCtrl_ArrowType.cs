/*
 * Moves an arrow along one axis to line up with the selected tab. ResetArrowTo snaps it by index
 * at once. OnClickEvent animates it with iTween toward the clicked object, and OnAnimationEnd
 * snaps it onto that object's exact coordinate when the tween finishes.
 */
using System.Collections;
using UnityEngine;

public class TabCtrl_ArrowType : MonoBehaviour
{
    public enum Arrangement : byte
    {
        Horizontal = 0,
        Vertical = 1,
    }

    [SerializeField] 
    private Arrangement m_Arrangement;
    [SerializeField]
    private GameObject m_objArrow;
    [SerializeField]
    private float m_nSpeed;
    [SerializeField]
    private float m_nTime;
    [SerializeField]
    private GameObject[] m_tabObjs;

    /// <summary>
    /// The tab the arrow is heading to, read again by OnAnimationEnd.
    /// </summary>
    GameObject m_TargetObj;

    public void ResetArrowTo(int nIndex)
    {
        // An index past the end is only logged, and the arrow stays where it is.
        if (nIndex < m_tabObjs.Length)
        {
            m_TargetObj = m_tabObjs[nIndex];
            Vector3 pos = m_objArrow.transform.position;

            // Only the arranged axis changes; the other coordinates keep the arrow's current
            // values.
            switch (m_Arrangement)
            {
                case Arrangement.Horizontal:
                    m_objArrow.transform.position = new Vector3(m_TargetObj.transform.position.x, pos.y, pos.z);
                    break;
                case Arrangement.Vertical:
                    m_objArrow.transform.position = new Vector3(pos.x, m_TargetObj.transform.position.y, pos.z);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("TabCtrl_ArrowType ResetArrowTo :" + nIndex);
        }
    }

    public void OnClickEvent(GameObject obj)
    {
        m_TargetObj = obj;

        // Speed, time and the single target coordinate go to iTween.MoveTo; the other axes are not
        // set.
        Hashtable param = new Hashtable();
        param["speed"] = m_nSpeed;
        param["time"] = m_nTime;

        switch (m_Arrangement)
        {
            case Arrangement.Horizontal:
                param["x"] = obj.transform.position.x;
                break;
            case Arrangement.Vertical:
                param["y"] = obj.transform.position.y;
                break;
            default:
                break;
        }

        // Calls OnAnimationEnd on this object with the string "end" when the move finishes.
        param["oncomplete"] = "OnAnimationEnd";
        param["oncompleteparams"] = "end";
        param["oncompletetarget"] = this.gameObject;

        iTween.MoveTo(m_objArrow, param);
    }

    public void OnAnimationEnd(string f)
    {
        // Puts the arrow exactly on the target's coordinate along the arranged axis once the tween
        // is done.
        Vector3 pos = m_objArrow.transform.position;
        switch (m_Arrangement)
        {
            case Arrangement.Horizontal:
                m_objArrow.transform.position = new Vector3(m_TargetObj.transform.position.x, pos.y, pos.z);
                break;
            case Arrangement.Vertical:
                m_objArrow.transform.position = new Vector3(pos.x, m_TargetObj.transform.position.y, pos.z);
                break;
            default:
                break;
        }
    }
}
