/*
 * Drives the horizontal strip of puzzles. It fills the grid from PuzzleData and tracks which
 * puzzle is centred. It moves the panel with a spring and updates the labels and arrow buttons for
 * that puzzle. Success replies arrive through OpenPiece and FinishPuzzle. For the puzzle on
 * screen, FinishPuzzle plays a particle effect, and Update later calls the reward callback. A box
 * collider blocks input while the panel moves or the effect plays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Puzzle;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Reward;

/// <summary>
/// list
/// </summary>
public class PuzzleUI_PuzzleList : MonoBehaviour
{
    [SerializeField]
    private PuzzleUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_Panel;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    [SerializeField]
    private UIDraggableGrid m_Grid;
    [SerializeField]
    private UIImageButton m_BtnLeft; //隐藏左边图标
    [SerializeField]
    private UIImageButton m_BtnRight; //隐藏右边图标
    [SerializeField]
    private BoxCollider m_Block;
    [SerializeField]
    private UILabel m_PuzzleId;
    [SerializeField]
    private UILabel m_PuzzleName;
    [SerializeField]
    private UILabel m_Complete;
    [SerializeField]
    private UILabel m_Count;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private ParticleSystem m_FinishPar;

    //预览相关
    private int m_CurPuzzleIndex;
    /// <summary>
    /// Reward item infos for the puzzle on screen, rebuilt by SetInfo and passed to the preview.
    /// </summary>
    private CItemInfo[] m_CurItemRewardInfos;

    private List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();
    private SpringPanel m_SpringPanel;
    //完成一套拼图动作完毕时调用
    public OnFinished onFinished = null;
    //传给完成拼图界面数据
    public RewardWndParam onFinishedParam = null;
    //判断如果最后一张拼图是否在播放特效
    private bool m_IsFinish;
    //完成拼图动作完毕时调用事件定义
    public delegate void OnFinished(RewardWndParam param);

    public void InitPuzzleList(int index)
    {
        m_FinishPar.playOnAwake = false;
        m_FinishPar.Stop();
        m_Grid.ClearData();
        // Keeps a reference to the shared list, not a copy, so completion times changed elsewhere
        // show up in SetInfo.
        this.m_PuzzleList = PuzzleData.m_PuzzleList;
        for (int i = 0; i < this.m_PuzzleList.Count; i++)
        {
            m_Grid.AddData(m_PuzzleList[i]);
        }
        m_Grid.RefreshGrid();
        m_CurPuzzleIndex = index;
        // Jumps to the chosen index and updates labels right away, without waiting for the spring
        // to settle.
        AdjustDargPanel();
    }

    public void OpenPiece(int puzzle, int piece)
    {
        // Only cells currently created as children are searched, so a reply for a puzzle without a
        // cell updates just the labels.
        PuzzleUI_PuzzleItem[] items = m_Grid.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            PuzzleUI_PuzzleItem item = items[i];
            if (null != item)
            {
                if (puzzle == item.m_PuzzleInfo.m_PuzzleID)
                {
                    item.OpenPiece(piece);
                    break;
                }
            }
            else
            {
                Debug.LogError("PuzzleUI_PuzzleList OpenPiece failed.PuzzleUI_PuzzleItem can not be null.");
            }
        }
        SetInfo();
    }

    public void FinishPuzzle(int puzzle, OnFinished finish, RewardWndParam param)
    {
        onFinished = finish;
        onFinishedParam = param;
        // Only the puzzle on screen gets the particles and the delayed callback. Any other puzzle
        // calls the callback straight away.
        if (puzzle == m_PuzzleList[m_CurPuzzleIndex].m_PuzzleID)
        {
            m_IsFinish = true;
            m_Block.gameObject.SetActive(true);
            m_FinishPar.Play();
        }
        else if (onFinished != null)
        {
            onFinished(onFinishedParam);
        }
    }

    private void Awake()
    {
        m_Grid.InitOffset(m_Shifting);
        this.m_Grid.AttachData(m_Control);
        this.m_Grid.AttachData(this);
    }

    /// <summary>
    /// Once the finish particles stop playing, unblocks input and calls the stored callback once,
    /// because m_IsFinish is cleared first.
    /// </summary>
    private void Update()
    {
        if (m_IsFinish && !m_FinishPar.isPlaying)
        {
            m_IsFinish = false;
            m_Block.gameObject.SetActive(false);
            if (onFinished != null)
            {
                onFinished(onFinishedParam);
            }
        }
    }

    //拖动到第几列
    private void MoveByIndex(int index)
    {
        // Clamps the target into the list's range; for example, -1 becomes 0, and Count becomes
        // Count - 1.
        if (index < 0)
        {
            index = 0;
        }
        if (index >= m_PuzzleList.Count)
        {
            index = m_PuzzleList.Count - 1;
        }

        if (index != m_CurPuzzleIndex)
        {
            m_Block.gameObject.SetActive(true);
            // Each puzzle is one cell wide, so puzzle 2 with a cell width of 400 means a panel x
            // of -800.
            Vector3 pos = new Vector3(-m_Grid.CellWidth * index, 0, 0);
            m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, pos, 10f);
            m_SpringPanel.onFinished = new SpringPanel.OnFinished(FinishMove);
            m_CurPuzzleIndex = index;
        }
        else
        {
            // When the index is unchanged, there is no spring; the labels are just refreshed.
            FinishMove();
        }
    }

    //一排拼图条
    private void FinishMove()
    {
        m_Block.gameObject.SetActive(false);
        this.m_BtnLeft.gameObject.SetActive(0 < m_CurPuzzleIndex);
        this.m_BtnRight.gameObject.SetActive(m_PuzzleList.Count - 1 > m_CurPuzzleIndex);
        // The label is one-based, so index 0 shows "1".
        this.m_PuzzleId.text = (m_CurPuzzleIndex + 1).ToString();
        this.m_PuzzleName.text = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;
        SetInfo();

    }

    //完成时间
    private void SetInfo()
    {
        // Returns early when there is no list or the index is past its end, leaving the labels
        // unchanged.
        if (null == this.m_PuzzleList || m_CurPuzzleIndex >= m_PuzzleList.Count || m_PuzzleList[m_CurPuzzleIndex] == null)
        {
            return;
        }
        if (m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime > 0)
        {
            //完成时间
            string date = CommonFunc.GetDateTimeByInt32From1970(m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime).ToString("yyyy-MM-dd");
            m_Complete.text = SystemTips.GetTipsContent("Puzzle_CompleteTime", new string[] { string.Empty, date });
        }
        else
        {
            m_Complete.text = string.Empty;
        }

        //拥有数量
        m_Count.text = SystemTips.GetTipsContent("Puzzle_Count");
        string name = string.Empty;
        uint hasNum = 0;
        CItemInfo selfInfo = ItemDataMgr.GetByID(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);
        int count = m_PuzzleList[m_CurPuzzleIndex].m_Reward.Count;
        m_CurItemRewardInfos = new CItemInfo[count];
        uint itemId = 0;
        for (int i = 0; i < count; i++)
        {
            itemId = m_PuzzleList[m_CurPuzzleIndex].m_Reward[i].m_nItemID;
            m_CurItemRewardInfos[i] = ItemDataMgr.GetByID(itemId);
        }
        if (null != selfInfo)
        {
            name = selfInfo.m_strName;
            hasNum = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);
            // Appends the normal item's name and the amount held, for example " Name x3". It is
            // skipped if the item is not found.
            string desc = " " + name + "x" + hasNum;
            m_Count.text += desc;
        }

        //活动时间
        if(null != m_Remind)
        {
            m_Remind.text = GetActiveTime(m_PuzzleList[m_CurPuzzleIndex]);
        }
    }
    /// <summary>
    /// Begin and end times are read as seconds since 1970. The year, month, day, hour and minute of
    /// each fill the "Puzzle_TimeBeginEnd" template, in that order. A null info gives an empty
    /// string.
    /// </summary>
    public string GetActiveTime(PuzzleInfo info)
    {
        string content = string.Empty;
        if (null != info)
        {
            DateTime begin = CommonFunc.GetDateTimeByUnsignedInt32From1970(info.m_nBeginTime);
            DateTime end = CommonFunc.GetDateTimeByUnsignedInt32From1970(info.m_nEndTime);
            content = SystemTips.GetTipsContent("Puzzle_TimeBeginEnd",
                begin.Year, begin.Month, begin.Day, begin.Hour, begin.Minute,
                end.Year, end.Month, end.Day, end.Hour, end.Minute);
        }

        return content;
    }

    //到左边的一排拼图
    private void OnClickLeftBtn()
    {
        MoveByIndex(m_CurPuzzleIndex - 1);
    }

    //到右边的一排拼图
    private void OnClickRightBtn()
    {
        MoveByIndex(m_CurPuzzleIndex + 1);
    }

    //奖励界面
    private void OnClickPuzzleName()
    {
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.PuzzleInfo;
        param.m_str = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;
        param.SetReward(m_PuzzleList[m_CurPuzzleIndex].m_Reward);
        param.AddMoney(Money_Type.GoldCoin, (uint)m_PuzzleList[m_CurPuzzleIndex].m_Money);
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }

    private void OnClickPreviewBtn()
    {
        // Does nothing until SetInfo has filled the reward infos.
        if (null != m_Control && m_CurItemRewardInfos != null)
        {
            m_Control.OnClickPreview(m_CurItemRewardInfos);
        }
    }

    //开始调整panel
    private void AdjustDargPanel()
    {
        // Uses a stronger spring (15) than MoveByIndex (10), and does not block input.
        Vector3 pos = new Vector3(-m_Grid.CellWidth * m_CurPuzzleIndex, 0f, 0f);
        m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, pos, 15f);
        FinishMove();
    }
    public void ResetPanelPos()
    {
        m_Panel.ResetPosition();
    }

    /// <summary>
    /// 打开道具tips界面
    /// </summary>
    private void OnClickAddItem()
    {
        if (null != m_PuzzleList && m_CurPuzzleIndex >= 0 && m_CurPuzzleIndex < m_PuzzleList.Count && null != m_PuzzleList[m_CurPuzzleIndex].m_NormalItem)
        {
            //跳转的tips界面数据
            var fullData = new ItemTipsWndData();
            fullData.m_itemID = m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID;
            fullData.m_closeUI = null;

            // Opens the item tips for the normal item and passes the puzzle window's flag to
            // ShowUISync along with the data.
            UIMgr.ShowUISync(UIFlag.ui_itemtip, UIFlag.ui_puzzle, fullData);
        }
    }
}
