using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The section view of the lantern book. It lists the zones of LanternData.m_InstanceZoneList as
/// LanternMainSectionItem entries, asks LanternControl for a zone that is clicked, anchors the
/// single-choose guide on the chosen zone, and on the main plot shows the buttons that turn the
/// camera to the direction left or right of the current one (directions 1 to 3).
/// </summary>
public class LanternSection : MonoBehaviour
{
    private const int MAX_CAMERA_DIR = 3;

    [SerializeField]
    private LanternControl m_Control;

    [SerializeField]
    private DraggablePanelImp m_ZoneList;

    [SerializeField]
    private GameObject m_GoLeftBtn;

    [SerializeField]
    private GameObject m_GoRightBtn;

    private bool m_IsMainPlot;
    private int m_CurCameraDir;

    public void InitSectionList(bool isMainPlot, LanternPictureList pictureList, int cameraDir)
    {
        m_IsMainPlot = isMainPlot;
        m_CurCameraDir = cameraDir;
        m_ZoneList.RefreshGrid(LanternData.m_InstanceZoneList, this);
        CheckLeftRightBtn();
    }

    public void ClearSectionList()
    {
        m_ZoneList.RefreshGrid(new System.Collections.Generic.List<object>(), this);
    }

    public void SetCurCameraDir(int dir)
    {
        m_CurCameraDir = dir;
    }

    public void CheckLeftRightBtn()
    {
        UIUtils.SetActive(m_GoLeftBtn, m_IsMainPlot && m_CurCameraDir > 1);
        UIUtils.SetActive(m_GoRightBtn, m_IsMainPlot && m_CurCameraDir < MAX_CAMERA_DIR);
    }

    public void OnClickZone(byte zone)
    {
        m_Control.RequestZoneInfo(zone);
    }

    public void AttachSingleChooseFirstGuide(Transform trans, Transform[] tlbr)
    {
        m_Control.AttachGuideTransform(LanternGuideSmallStep.SingleChooseFirst, trans, tlbr);
    }
}
