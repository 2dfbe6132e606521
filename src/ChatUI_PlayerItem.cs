/*
 * Draws one friend row: name, level, sex icon, online styling and VIP name colour. A click opens
 * the friend option menu. Show must run before a click, because it stores the friend info, type
 * and option list. OnClickEvent copies those into FriendUI_OptionList and then calls SetOptions
 * with this transform.
 */
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using UnityEngine;
using PrideLor.Client.Common;

public class ChatUI_PlayerItem : MonoBehaviour
{
    //等级
    [SerializeField]
    UILabel levelLable;
    //玩家名
    [SerializeField]
    UILabel nameLabel;
    //性别
    [SerializeField]
    UISprite sexSprite;
    //在线还是离线
    [SerializeField]
    UIImageButton onLineButton;
    //在线离线背景图的改变
    [SerializeField]
    UISprite onLineBackground;
    //个人资料按五的颜色改变
    [SerializeField]
    UIButtonColor imageColor;

    /// <summary>
    /// Used as the pressed colour of imageColor; SetOnlineState picks between this and
    /// offlineColor.
    /// </summary>
    [SerializeField]
    Color32 onlineColor = Color.white; //在线，则使用该颜色
    [SerializeField]
    Color32 offlineColor = Color.white;//不在线，则使用该颜色

    //list弹出个人信息面板菜单
    [HideInInspector]
    public FriendUI_OptionList m_OptionList;
    //当前好友信息
    [HideInInspector]
    public FriendInfo m_CurFriendInfo;
    //当前好友类别
    [HideInInspector]
    public FriendType m_CurFriendType;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    #region 聊天界面逻辑

    /// <summary>
    /// 设置玩家等级
    /// </summary>
    /// <param name="level">等级数</param>
    public void SetLevel(string level)
    {
        levelLable.text = level;
    }

    /// <summary>
    /// 玩家名
    /// </summary>
    /// <param name="mName"></param>
    public void SetName(string mName)
    {
        nameLabel.text = mName;
    }

    /// <summary>
    /// 设置性别
    /// </summary>
    /// <param name="sex">性别类型</param>
    public void SetSex(byte sex)
    {
        // Default sprite, kept for Female and for any value that matches neither case.
        string mSex = "dating_nv";
        switch (sex)
        {
            case (byte)Sex_Type.Male:
                mSex = "dating_nan";
                break;
            case (byte)Sex_Type.Female:
                mSex = "dating_nv";
                break;
        }
        sexSprite.spriteName = mSex;
    }

    /// <summary>
    /// 是否在线
    /// </summary>
    /// <param name="isOnline"></param>
    public void SetOnlineState(bool isOnline)
    {
        // One sprite name covers hover, normal, pressed and background; offline uses the _a
        // variant.
        if (isOnline)
        {
            onLineButton.hoverSprite = "chat_hy_button";
            onLineButton.normalSprite = "chat_hy_button";
            onLineButton.pressedSprite = "chat_hy_button";
            onLineBackground.spriteName = "chat_hy_button";
            imageColor.pressed = onlineColor;
        }
        else
        {
            onLineButton.hoverSprite = "chat_hy_button_a";
            onLineButton.normalSprite = "chat_hy_button_a";
            onLineButton.pressedSprite = "chat_hy_button_a";
            onLineBackground.spriteName = "chat_hy_button_a";
            imageColor.pressed = offlineColor;
        }
    }

    void OnClickEvent()
    {
        if (m_OptionList != null)
        {
            m_OptionList.m_CurSelFriend = m_CurFriendInfo;
            m_OptionList.m_CurSelFriendType = m_CurFriendType;
            m_OptionList.SetOptions(transform);
        }
    }

    #endregion

    public void UpdatePlayerVIPNameColor()
    {
        if (m_CurFriendInfo != null)
        {
            // Stays 0 unless the friend is both VIP and online, so an offline VIP gets the level-0
            // colour. Black is passed as the second colour argument.
            ushort vipLevel = 0;
            if (m_CurFriendInfo.m_bIsVIP && m_CurFriendInfo.IsOnLine)
            {
                vipLevel = m_CurFriendInfo.m_nVIPLevel;
            }
            nameLabel.color = VIPData.GetVIPNameColor(vipLevel, new Color(0f, 0f, 0f, 1));
        }
    }
   
    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="mfriendInfo">好友信息</param>
    /// <param name="friendOptionList">操作列表</param>
    /// <param name="sType">好友类型</param>
    public void Show(FriendInfo mfriendInfo, FriendUI_OptionList friendOptionList, FriendType sType)
    {
        SetName(FriendData.GetFriendDisplayName(mfriendInfo));
        // The numeric level becomes text through string concatenation.
        SetLevel(mfriendInfo.m_nLev + string.Empty);  
        SetSex(mfriendInfo.m_nSex);        
        SetOnlineState(mfriendInfo.IsOnLine);
        m_OptionList = friendOptionList;
        m_CurFriendType = sType;
        m_CurFriendInfo = mfriendInfo;
        // Runs last because it reads m_CurFriendInfo, which is assigned just above.
        UpdatePlayerVIPNameColor();
    }
}
