/*
 * Shows one friend in the friend-list grid. The grid calls OnCellCreate once to hand the row the
 * item list, the drag panel and the option list. It then calls OnCellShow with a FriendInfo each
 * time the row displays a friend. OnCellShow reads the list's current friend type and grouping
 * state, then fills the labels, colours, sprites, last-seen time, grouping checkbox and star
 * markers. A click opens the shared option list for this friend unless grouping is on. A checkbox
 * change records the friend's id in FriendCircleData and asks the list to recount.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;


public class FriendUI_Item : MonoBehaviour
{
    [SerializeField]
    private UILabel relationshipLabel;

    [SerializeField]
    private UILabel nameUILabel;

    [SerializeField]
    private UISprite sexSprite;

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private UILabel locationLabel;

    [SerializeField]
    private UIImageButton onLineButton;
    [SerializeField]
    private UISprite onLineBackground;

    [SerializeField]
    private UILabel stateLabel;

    [SerializeField]
    private UILabel m_LastTime;

    [SerializeField]
    UIButtonColor imageColor;

    [SerializeField]
    private Color32 samelineColor = Color.white;

    [SerializeField]
    private Color32 onlineColor = Color.white;

    [SerializeField]
    private Color32 offlineColor = Color.white;

    [SerializeField]
    private UIDragPanelContents m_DragPanelContent;

    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    [SerializeField]
    private GameObject m_StarLevel;

    [SerializeField]
    private UILabel m_FitDegree;

    [SerializeField]
    private GameObject m_StarLocked;

    [SerializeField]
    private Color m_OnLineLableColor = Color.white;

    [SerializeField]
    private Color m_OffLineLableColor = Color.white;

    private FriendInfo m_FriendInfo;
    private FriendUI_OptionList m_OptionList; //操作列
    /// <summary>
    /// Placeholder shown in place of level, location and state when the row hides those details.
    /// </summary>
    private string mDefaultTxt = "**"; //默认的信息

    private FriendType m_curType;
    private FriendUI_ItemList m_ItemList;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void SetLocation(string val, bool isShow)
    {
        if (isShow)
        {
            locationLabel.text = val;
        }
        else
        {
            locationLabel.text = mDefaultTxt;
        }
    }

    public void SetRelationship()
    {
        if (m_FriendInfo != null)
        {
            string callName = FriendCircleData.GetCallName(m_FriendInfo.m_bCallToID);
            UIUtils.LabelShow(relationshipLabel, callName);
        }
    }

    public void SetName(FriendInfo pFriendInfo)
    {
        if (pFriendInfo == null)
        {
            Debug.Log("Set Friend Name Error: pFriendInfo is null");
            return;
        }
        nameUILabel.text = FriendData.GetFriendDisplayName(pFriendInfo);

        // vipLvl stays 0 unless the list type is friend, mate or chat and the friend is both VIP
        // and online.
        ushort vipLvl = 0;
        if (m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
        {
            if (pFriendInfo.m_bIsVIP && pFriendInfo.IsOnLine)
                vipLvl = pFriendInfo.m_nVIPLevel;
        }
        // OnCellShow calls SetLabelColor first, so the current colour passed here is the online or
        // offline label colour.
        nameUILabel.color = VIPData.GetVIPNameColor(vipLvl, nameUILabel.color);
    }

    public void SetName(string name, bool isVip, bool isOnline, ushort VipLvl)
    {
        nameUILabel.text = name; //不管真亦或假
        ushort vipLvl = 0;
        if (m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
        {
            if (isVip && isOnline)
                vipLvl = VipLvl;
        }
        // This overload passes opaque black as the second argument instead of the label's current
        // colour.
        nameUILabel.color = VIPData.GetVIPNameColor(vipLvl, new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f));
    }

    public void SetLevel(string val, bool isShow)
    {
        if (isShow)
        {
            levelLabel.text = val;
        }
        else
        {
            levelLabel.text = mDefaultTxt;
        }
    }

    public void SetSex(Sex_Type sType, bool isShow)
    {
        // When isShow is false, the same sprite as the default case is used whatever the sex.
        if (isShow)
        {
            switch (sType)
            {
                case Sex_Type.Male:
                    sexSprite.spriteName = "dating_nan";
                    break;
                case Sex_Type.Female:
                    sexSprite.spriteName = "dating_nv";
                    break;
                default:
                    sexSprite.spriteName = "dating_huiren";
                    break;
            }
        }
        else
        {
            sexSprite.spriteName = "dating_huiren";
        }
    }

    public void SetOnlineState(bool isOnline, bool isSameLine)
    {
        // Same-line is checked before online, so a friend on the player's current line gets that
        // sprite set and pressed colour instead of the online one.
        if (isSameLine)
        {
            onLineButton.hoverSprite = "wt_xx_buuton_tx";
            onLineButton.normalSprite = "wt_xx_buuton_tx";
            onLineButton.pressedSprite = "wt_xx_buuton_tx";
            onLineBackground.spriteName = "wt_xx_buuton_tx";
            imageColor.pressed = samelineColor;
        }
        else if (isOnline)
        {
            onLineButton.hoverSprite = "wt_xx_buuton";
            onLineButton.normalSprite = "wt_xx_buuton";
            onLineButton.pressedSprite = "wt_xx_buuton";
            onLineBackground.spriteName = "wt_xx_buuton";
            imageColor.pressed = onlineColor;
        }
        else
        {
            onLineButton.hoverSprite = "wt_xx_buuton_a";
            onLineButton.normalSprite = "wt_xx_buuton_a";
            onLineButton.pressedSprite = "wt_xx_buuton_a";
            onLineBackground.spriteName = "wt_xx_buuton_a";
            imageColor.pressed = offlineColor;
        }
    }

    public void SetState(string val, bool isShow)
    {
        if (isShow)
        {
            stateLabel.text = val;
        }
        else
        {
            stateLabel.text = mDefaultTxt;
        }
    }

    private void SetLastTime(uint val, bool isShow)
    {
        // isShow true prints "--"; otherwise the text is the time since val, where val is taken as
        // seconds on the scale of ConvertDateTimeToSecond.
        if (isShow)
        {
            m_LastTime.text = "--";
        }
        else
        {
            System.DateTime newtime = System.DateTime.Now;
            float nowTime = CommonFunc.ConvertDateTimeToSecond(newtime);
            float dis = nowTime - val;
            m_LastTime.text = CountTime((int)dis);
        }
    }

    private void OnClickEvent()
    {
        // The option list opens only when both the option list and the item list are set and the
        // list is not grouping; in grouping mode a click does nothing here.
        if (m_OptionList != null)
        {
            if(m_ItemList!= null)
			{
				if(!m_ItemList.GetGroupingState())
				{
					m_OptionList.m_CurSelFriend = m_FriendInfo;
					m_OptionList.m_CurSelFriendType = m_curType;
					m_OptionList.SetOptions(transform);
					m_OptionList.ShowStar(m_FriendInfo.m_IsStar,m_FriendInfo.IsOnLine);
				}
			}
        }
    }

    private void OnCheckClickEvent(bool isMarking)
    {
        if (m_FriendInfo != null)
        {
            // OnCellShow later restores the checkbox from FriendCircleData by role id, so the mark
            // follows the friend rather than the recycled row.
            FriendCircleData.AddNeedChangeID(m_FriendInfo.m_nRoleID, isMarking);
            if (m_ItemList != null)
            {
                m_ItemList.RefreshGroupingCount();
            }
        }
    }

    private void OnCellCreate(List<object> attachData)
    {
        // attachData is read in the order FriendUI_ItemList.Awake attaches it: the list, the drag
        // panel, then the option list.
        m_ItemList = attachData[0] as FriendUI_ItemList;
        UIDraggablePanel dragPanel = attachData[1] as UIDraggablePanel;
        m_DragPanelContent.draggablePanel = dragPanel;
        m_OptionList = attachData[2] as FriendUI_OptionList;

    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        // A refreshData value that is not a FriendInfo becomes null; m_FriendInfo is cleared and
        // the rest of the row is left unchanged.
        FriendInfo info = refreshData as FriendInfo;
        m_FriendInfo = info;
		// m_ItemList is set in OnCellCreate, so a show before create logs an error and returns
		// before the friend type is read.
		if(m_ItemList == null)
		{
			Debug.LogError("FriendUI_Item.OnCellShow m_ItemList can not be null");
			return;
		}
        m_curType = m_ItemList.CurFriendType;
        if (info != null)
        {
            bool isOnline = info.IsOnLine;
            bool isSameLine = false;

            if(CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
			{
            	// If the main player or its attributes are missing, isSameLine stays false after
            	// an error log.
            	isSameLine = (info.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID);
			}
			else
			{
				Debug.LogError("FriendUI_Item.OnCellShow CommonLogicData.MainPlayer.RoleAttr can not be null");
			}
            // Colours are set before SetName, which passes the label's colour along with the VIP
            // level.
            SetLabelColor(isOnline); //显示可见
            SetName(info);
            // Any sex byte other than male takes the female case; offline rows pass isShow false
            // and get the default sprite.
            if (info.m_nSex == (byte)Sex_Type.Male)
            {
                SetSex(Sex_Type.Male, isOnline);
            }
            else
            {
                SetSex(Sex_Type.Female, isOnline);
            }

            string lineInfo = string.Empty;
            string curState = string.Empty;
            if (isOnline)
            {
                //check信息  
                string lineName = string.Empty;
                string lineType = string.Empty;
                lineName = info.m_strLineName;
                lineType = SystemTips.GetTipsContent("All_" + info.m_nRoomType.ToString());

                // A nonzero room id appends the room number and the "All_" room-type tip, e.g.
                // line name L, room 12, type 2 gives L, "12" and the All_2 tip; room 0 shows only
                // the line name.
                if (info.m_nRoomID != 0)
                {
                    lineInfo = lineName + info.m_nRoomID + lineType;
                }
                else
                {
                    lineInfo = lineName;
                }

                //行为状态  
                if (info.m_State == 3)
                {
                    // State 3 selects the All_Gaming tip and every other state All_Waiting;
                    // offline friends keep both strings empty.
                    curState = SystemTips.GetTipsContent("All_Gaming");
                }
                else
                {
                    curState = SystemTips.GetTipsContent("All_Waiting");
                }
            }


            SetOnlineState(isOnline, isSameLine);


            bool onlineShow = isOnline;
            // Blacklisted friends never show level, location or state, even when online; those
            // labels get the placeholder.
            if (m_curType == FriendType.BlackList)
                onlineShow = false;
            //结交  
            SetRelationship();


            //诚信等级   
            string levelInfo = "Lv" + info.m_nLev.ToString();
            SetLevel(levelInfo, onlineShow);

            //位置
            SetLocation(lineInfo, onlineShow);

            SetState(curState, onlineShow);

            // Grouping mode swaps the last-time label for the checkbox.
            if (m_ItemList != null && m_ItemList.GetGroupingState())
            {
                UIUtils.SetActive<UILabel>(m_LastTime,false);
                UIUtils.SetActive(m_CheckBox.gameObject, true);
            }
            else
            {
                UIUtils.SetActive<UILabel>(m_LastTime, true);
                UIUtils.SetActive(m_CheckBox.gameObject, false);
                // Blacklist, chat and mate rows always show "--"; other lists show "--" for online
                // friends and the time since m_nOfflineTime otherwise.
                if (FriendType.BlackList == m_curType || m_curType == FriendType.ChatFriend || m_curType == FriendType.PlayerMate)
                {
                    SetLastTime(0, true);
                }
                else
                {
                    SetLastTime(info.m_nOfflineTime, onlineShow);
                }
            }

            if(m_CheckBox != null)
			{
            	m_CheckBox.CheckedInstantly = FriendCircleData.GetCheckedStateByID(info.m_nRoleID);
			}
			UIUtils.SetActive(m_StarLevel,info.m_IsStar);
			UIUtils.LabelShow(m_FitDegree,info.m_FitDegree.ToString());
			// A nonzero locked degree shows the lock marker and hides the fit-degree number; zero
			// shows the number.
			UIUtils.SetActive(m_StarLocked,info.m_StarLockedDegree!=0);
			UIUtils.SetActive<UILabel>(m_FitDegree,info.m_StarLockedDegree == 0);
        }
    }

    void SetLabelColor(bool isOnline)
    {
        Color color = isOnline ? m_OnLineLableColor : m_OffLineLableColor;
        relationshipLabel.color = color;
        nameUILabel.color = color;
        levelLabel.color = color;
        locationLabel.color = color;
        stateLabel.color = color;
        m_LastTime.color = color;
    }

    /// <summary>
    /// Returns only the largest nonzero GameTime unit, checked from years down to minutes, e.g. Day
    /// 2 and Hour 5 give "2" plus the DanceGroup_Day tip; if every unit is zero the text is one
    /// minute.
    /// </summary>
    public string CountTime(int times)
    {
        string funTime = string.Empty;
        GameTime gameTime = new GameTime(times);
        if (gameTime.Year > 0)
        {
            funTime = gameTime.Year.ToString()
                    + SystemTips.GetTipsContent("DanceGroup_Year");
        }
        else if (gameTime.Mounth > 0)
        {
            funTime = gameTime.Mounth.ToString()
                     + SystemTips.GetTipsContent("DanceGroup_Mounth");
        }
        else if (gameTime.Day > 0)
        {
            funTime = gameTime.Day.ToString()
                        + SystemTips.GetTipsContent("DanceGroup_Day");
        }
        else if (gameTime.Hour > 0)
        {
            funTime = gameTime.Hour.ToString()
                        + SystemTips.GetTipsContent("DanceGroup_Hour");
        }
        else if (gameTime.Minute > 0)
        {
            funTime = gameTime.Minute.ToString()
                        + SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        else
        {
            funTime = "1"
                        + SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        return funTime;
    }
}
