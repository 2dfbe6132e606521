/*
 * Builds the scrollable mode popup once in Start and scrolls it so the current mode sits at the
 * dock. Start adds an all-modes entry with mode 0, then one entry per model from ModelDataMgr, all
 * modes for the FindRoom list and base modes otherwise, each linked to lobbyUI_DMatchApply.
 * OpenModeList may arrive before Start: it then saves the mode in m_StartMode and sets m_bIgnore,
 * so the first item does not overwrite it and Start docks that mode. The popup's finish events
 * switch m_SelfPanel on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DMatchModeList : MonoBehaviour
{
    private enum ModeListType : byte
    { None = 0, AutoMatch = 1, FindRoom = 2 }

    [SerializeField]
    private UIPanel m_ModePopupUI;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
	[SerializeField]
    private LobbyUI_DMatchApply lobbyUI_DMatchApply;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private UIPanel m_SelfPanel;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero; //最大舞种和最小舞种的偏移位置

    [SerializeField]
    private ModeListType m_ListType = ModeListType.None;

    private bool m_bStart = false;
    private bool m_bIgnore = false;
    private SongMode m_StartMode;

    private SongMode m_DockMode = SongMode.None;

    void Start()
    {
        m_bStart = true;

        if (m_ElemPreb != null && m_SimpleGrid != null)
        {
            AddModelItem(0, SystemTips.GetTipsContent("All_AllMode"), true);
            List<PrideLor.Client.Data.Model.CModelInfo> modeList = null;
            if (m_ListType == ModeListType.FindRoom)
                modeList = ModelDataMgr.GetModeList(SongModeType.All);
            else
                modeList = ModelDataMgr.GetModeList(SongModeType.Base);
            
            for (int i = 0; i < modeList.Count; i++)
            {
                // Skipping ID 0 leaves the all-modes entry as the only item with mode 0; the
                // AutoMatch list also drops ID 21.
                if (modeList[i].m_nModelID == 0)
                    continue;
                //新手房间去掉扣肉
                if (m_ListType == ModeListType.AutoMatch && modeList[i].m_nModelID == 21)
                    continue;

                AddModelItem(modeList[i].m_nModelID, modeList[i].m_strModelName, false);
            }

            RelocateMode(m_StartMode);
        }
    }

    private void AddModelItem(byte mode, string modeName, bool bFirst)
    {
        // The clone starts at the prefab's local position and rotation; AddItemToGrid then places
        // it in the grid with m_Shifting.
        GameObject go = (GameObject)Instantiate(m_ElemPreb,
                                    m_ElemPreb.transform.localPosition,
                                    m_ElemPreb.transform.localRotation);
        if (go != null)
        {
            LobbyUI_DMatchModeItem scriptsMatch = go.GetComponent<LobbyUI_DMatchModeItem>();
            if (scriptsMatch != null)
            {
                m_SimpleGrid.AddItemToGrid(go, m_Shifting);
                scriptsMatch.SetMode(mode, modeName);
                scriptsMatch.SetMatchApply(lobbyUI_DMatchApply);

                // The first item becomes the docked mode and, unless OpenModeList already asked
                // for one, also the start mode.
                if (bFirst)
                {
                    m_DockMode = scriptsMatch.Mode;
                    if(!m_bIgnore)
                        m_StartMode = m_DockMode;
                }
            }
            else
                Destroy(go);
        }
    }

    private void RelocateMode(SongMode mode)
    {
        // Nothing moves when the mode is already docked or no child carries it.
        if (m_DockMode != mode)
        {
            foreach (Transform eachChild in transform)
            {
                LobbyUI_DMatchModeItem childItem = eachChild.GetComponent<LobbyUI_DMatchModeItem>();
                if (childItem != null && childItem.Mode == mode)
                {
                    // 计算Item和Dock的差值
                    Vector3 localPos1 = m_ParentPanel.cachedTransform.InverseTransformPoint(eachChild.position);
                    Vector3 localPos2 = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
                    // Both positions are taken in the parent panel's space; an item at local y
                    // -120 with the dock at y 0 gives dockVec (0, 120, 0), moving the content up
                    // 120 before it is kept within the panel bounds.
                    Vector3 dockVec = localPos2 - localPos1;
                    m_ParentPanel.MoveRelative(dockVec, false);
                    m_ParentPanel.RestrictWithinBounds(true);
                    m_DockMode = mode;
                }
            }
        }
    }

    public void OpenModeList(SongMode mode)
    {
        m_ModePopupUI.gameObject.SetActive(true);
        // Before Start the items do not exist yet, so the request is saved instead of applied.
        if (m_bStart)
            RelocateMode(mode);
        else
        {
            m_bIgnore = true;
            m_StartMode = mode;
        }
    }

    private void OnTanchuFinishEvent()
    {
        SetPanelState(true);
    }

    private void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }

    public void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}
