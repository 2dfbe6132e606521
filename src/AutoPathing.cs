/*
 * Shows a text label by activating its own GameObject in SetContent, and hides the whole view by
 * deactivating it.
 */
using UnityEngine;

public class AutoPathing : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ContentLabel;
    [SerializeField]
    private BoxCollider m_Blocking;


    public void SetContent(string des)
    {
        gameObject.SetActive(true);
        m_ContentLabel.text = des;
    }
    public void HideUIView()
    {
        gameObject.SetActive(false);
    }
}
