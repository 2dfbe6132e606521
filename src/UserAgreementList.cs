/*
 * Fills a draggable grid with the agreement text lines from UserAgreementControl.ContentStr. Awake
 * gives the grid its offset, the control and the panel, and records which panel axes are scaled.
 * InitAgreementItem resets the grid and panel fully before refilling, while AddAgreementItem only
 * replaces the data.
 */
using UnityEngine;
using System.Collections.Generic;
public class UserAgreementList : MonoBehaviour {

    [SerializeField] 
    private UIDraggableGrid m_DraggableGrid;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    [SerializeField] 
    private Vector3 m_Shifting = Vector3.zero;

    [SerializeField] 
    private UserAgreementControl m_AgreementCtrl;

    private Vector3 mScale = Vector3.zero;

    public bool mHasInit = false;

	// Use this for initialization
	void Awake () 
	{
        this.m_DraggableGrid.InitOffset(this.m_Shifting);
        this.m_DraggableGrid.AttachData(this.m_AgreementCtrl);
        this.m_DraggableGrid.AttachData(this.m_DraggablePanel);
        // Each axis becomes 0 if the panel's scale on it is about zero, else 1, e.g. scale (0.002,
        // 0) gives (1, 0).
        this.mScale.x = Mathf.Approximately(this.m_DraggablePanel.scale.x, 0) ? 0 : 1;
        this.mScale.y = Mathf.Approximately(this.m_DraggablePanel.scale.y, 0) ? 0 : 1;
	}

    public void InitAgreementItem()
    {
        this.mHasInit = true;
        // Clearing and refreshing before the data is added removes stale entries and lets the
        // panel reset to its start; the second refresh shows the new data.
        this.m_DraggableGrid.ClearData();
        this.m_DraggableGrid.RefreshGrid();
        this.m_DraggablePanel.ResetPosition();

        this.AddAgreementListData();

        this.m_DraggableGrid.RefreshGrid();
    }

    public void AddAgreementItem()
    {
        // Does not refresh the grid or reset the panel position.
        this.m_DraggableGrid.ClearData();
        this.AddAgreementListData();
    }

    private void AddAgreementListData()
    {
        List<string> agreementDatas = this.m_AgreementCtrl.ContentStr;
        int dataCount = 0;

        // A null list leaves the grid empty.
        if (agreementDatas != null)
        {
            dataCount = agreementDatas.Count;

            for (int i = 0; i < dataCount; ++i)
            {
                this.m_DraggableGrid.AddData(agreementDatas[i]);
            }
        }
    }
}
