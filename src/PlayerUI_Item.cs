/*
 * One row of the player list. Awake turns the highlight colour into a six-digit hex string. Init
 * uses that string to wrap the first occurrence of the searched word in the name with colour
 * markup, then fills in ID, level, sex and constellation. A click hands a FriendInfo built from
 * the player to the option list as a FindPlayer selection.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Network;
using System;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SystemSetting;

public class PlayerUI_Item : DragpanelItem
{
    [SerializeField]
    UILabel m_NameUILabel;
    [SerializeField]
    UILabel m_IDLabel;    
    [SerializeField]
    UILabel m_LevelLabel;
    [SerializeField]
    UILabel m_SexLabel;  
    [SerializeField]
    UILabel m_ConstellationLabel;
    FriendUI_OptionList m_OptionList;
    PlayerInfo playerInfo;

    [SerializeField]
    Color m_HighLightColor=Color.white;
    string mHightLightColorStr = "000000";

    void Awake()
    {
        //hightLightColor 
        string strR=((int)(m_HighLightColor.r*255)).ToString("x2");
        string strG=((int)(m_HighLightColor.g*255)).ToString("x2");
        string strB=((int)(m_HighLightColor.b * 255)).ToString("x2");

        mHightLightColorStr = strR + strG + strB;
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void Init(PlayerInfo info,string wordName,FriendUI_OptionList optionList)
    {
        if (info == null)
        {
            Debug.Log("Init Player Item Error: info is null");
            return;
        }

        playerInfo = info;
        m_OptionList = optionList;
        //name
        int m_strIndex=info.m_strName.IndexOf(wordName);
        int m_endIndex = m_strIndex + wordName.Length;
        if (m_strIndex >= 0)
        {
            m_NameUILabel.text = info.m_strName.Substring(0, m_strIndex) + "[" + mHightLightColorStr + "]" + wordName + "[-]" + info.m_strName.Substring(m_endIndex);
        }
        else
        {
            m_NameUILabel.text = info.m_strName;
        }

        m_IDLabel.text = info.m_nRoleID.ToString();
        m_LevelLabel.text = info.m_nLevel.ToString();

        string sexKey=string.Empty;
        // A sex that is neither male nor female logs an error and returns, leaving the sex and
        // constellation labels as they were. The row stays clickable because the player is already
        // stored.
        if (info.m_nSex == (byte)Sex_Type.Male)
        {
            sexKey = "Sex_Type_Male";
        }
        else if (info.m_nSex == (byte)Sex_Type.Female)
        {
            sexKey = "Sex_Type_Female";
        }
        else
        {
            Debug.LogError("sex error");
            return;
        }

        m_SexLabel.text = SystemTips.GetTipsContent(sexKey);

        PlayerBase player = CommonLogicData.MainPlayer;
        if(player!=null&&player.RoleAttr!=null)
        {
            // The constellation ID is mapped to a tip key through the main player's attributes.
            m_ConstellationLabel.text = SystemTips.GetTipsContent(player.RoleAttr.GetConstellationByID(info.m_nConstellation));
        }
        else
        {
            Debug.LogError("PlayerUI_Item Init, PlayerBase can not be null.");
        }
    }

    void OnClickEvent()
    {
        if (playerInfo != null && m_OptionList != null)
        {
            FriendInfo fInfo = new FriendInfo();
            fInfo.SetPlayerInfo(playerInfo);
            m_OptionList.m_CurSelFriend = fInfo;
            m_OptionList.m_CurSelFriendType = FriendType.FindPlayer;
            m_OptionList.SetOptions(transform);
        }
        else
        {
            Debug.LogError("PlayerUI_Item some information can not be null");
        }
    }
}
