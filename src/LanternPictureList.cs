/*
 * Auto-scrolling prize carousel. InitPictureList stores the picture infos, sizes the spot row and
 * fills the draggable grid starting from the first picture. When there is more than one picture
 * and no move is running, Update advances the index every m_nMoveInterval whole seconds. It then
 * springs the panel one cell further or, on wrapping to 0, rebuilds the grid at its start.
 * FinishMove clears the moving flag and checks the matching spot. Texture names seen while filling
 * are kept so ClearPictureList can release them.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;
using PrideLor.Client.Loader;

/// <summary>
/// 功能说明：
/// 摩法星愿抽奖界面
/// </summary>
public class LanternPictureList : MonoBehaviour
{
    [SerializeField]
    private LanternPictureSpotList m_SpotList;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UIDraggableGrid m_DragGrid;

    private SpringPanel m_SpringPanel;

    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    // 每张图片滚动一次的间隔时间
    [SerializeField]
    private int m_nMoveInterval = 5;
    // 当前显示的图片序号
    private int m_nPictureIndex = 0;
    // 是否正在滚动
    private bool m_bIsMoving = false;
    // 每次滚动后的累积时间
    private float m_nMoveDuration = 0;

    // 奖品图片列表
    private List<LanternPictureInfo> m_ListPictureInfos = new List<LanternPictureInfo>();
    // 列表中的图片名
    private List<string> m_ListIconNames = new List<string>(); 

    public void InitPictureList(List<LanternPictureInfo> picNameList)
    {
        this.gameObject.SetActive(true);
        m_ListPictureInfos = picNameList;
        m_SpotList.InitPicSpotList(picNameList.Count);

        // A spring left from a previous list is disabled and dropped before the grid restarts.
        if (m_SpringPanel != null)
        {
            m_SpringPanel.enabled = false;
            m_SpringPanel = null;
        }

        // 重新开始显示第1张图片
        m_nPictureIndex = 0;
        this.RefreshPictureList();
    }

    public void ReinitPictureList()
    {
        m_nPictureIndex = 0;
        this.RefreshPictureList();
    }

    public void ClearPictureList()
    {
        this.gameObject.SetActive(false);
        // Releases each recorded name once with no callback, then forgets the names.
        int iconNum = m_ListIconNames.Count;
        for (int i = 0; i < iconNum; ++i)
        {
            IconLoader.ReleaseTexture(m_ListIconNames[i], null);
        }
        m_ListIconNames.Clear();
    }
    
    private void Awake()
    {
        // The grid gets its offset and a reference to this list once, before any filling.
        m_DragGrid.InitOffset(m_VectShifting);
        m_DragGrid.AttachData(this);
    }

    private void Update()
    {

        if(m_ListPictureInfos.Count > 1 && !m_bIsMoving)
        {
            m_nMoveDuration += Time.deltaTime;
            // 切换下一张图片
            if (m_nMoveDuration != 0 && (int)m_nMoveDuration == m_nMoveInterval)
            {
                m_nMoveDuration = 0;

                if(m_nPictureIndex < m_ListPictureInfos.Count - 1)
                {
                    m_nPictureIndex++;
                }
                else
	            {
                    // 重新开始滚动
                    m_nPictureIndex = 0;
	            }
                MovePicture(m_nPictureIndex);
            }
        }
    }

    /// 刷新图片列表
    private void RefreshPictureList()
    {
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        int count = m_ListPictureInfos.Count;
        for (int i = 0; i < count; ++i)
        {
            LanternPictureInfo info = m_ListPictureInfos[i];
            if (info != null)
            {
                m_DragGrid.AddData(info);
                // Each name is recorded once until ClearPictureList empties the list.
                if (!m_ListIconNames.Contains(info.m_PictureSpriteName))
                {
                    m_ListIconNames.Add(info.m_PictureSpriteName);
                }
            }
            else
            {
                Debug.LogError("LanternPictureList RefreshPictureList failed.LanternPictureInfo can not be null.");
            }
        }

        m_DragGrid.RefreshGrid();
        // FinishMove is called directly after a rebuild, so the wrap to index 0 ends its move
        // immediately.
        this.FinishMove();
    }

    // 切换下一张图片
    private void MovePicture(int index)
    {
        m_bIsMoving = true;
        // 0表示从下一组图片开始滚动
        if (index == 0)
        {
            this.RefreshPictureList();
        }
        else
        {
            // 计算偏移量
            Vector3 vectTo = new Vector3(-(m_DragGrid.CellWidth * index), 0 , 0 );
            m_SpringPanel = SpringPanel.Begin(m_DragPanel.gameObject, vectTo, 10f);
            m_SpringPanel.onFinished = new SpringPanel.OnFinished(this.FinishMove);
        }
        
    }

    private void FinishMove()
    {
        m_bIsMoving = false;
        m_SpotList.CheckSpot(m_nPictureIndex);
    }
}
