/*
 * One row in the nearby-players list. Init copies a NearbyPlayer's data into the labels and
 * sprite, picking the sex icon, the VIP name colour and a distance string. It also shows either a
 * stranger tag or the player's call name. OnClickEvent turns the stored player into a FriendInfo
 * and hands it, with the row's friend type, to the shared option list, which opens its options at
 * this row.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Third;
using UnityEngine;
using PrideLor.Client.Logic.VIP;

public class NearbyPlayerUI_Item : DragpanelItem
{
    [SerializeField]
    UILabel relationshipLabel;
    [SerializeField]
    UILabel nameUILabel;
    [SerializeField]
    UISprite sexSprite;
    [SerializeField]
    UILabel levelLabel;
    [SerializeField]
    UILabel locationLabel;
    [SerializeField]
    UILabel distanceLabel;

    [HideInInspector]
    public NearbyPlayer m_PlayerInfo;
    [HideInInspector]
    public FriendUI_OptionList m_OptionList;
    /// <summary>
    /// Until Init runs, the row reports itself as BlackList.
    /// </summary>
    [HideInInspector]
    public FriendType m_curType = FriendType.BlackList;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void Init(NearbyPlayer info, FriendUI_OptionList list, FriendType type)
    {
        // A null info leaves the row and its stored player, list and type unchanged.
        if (info == null)
        {
            Debug.Log("Init Nearby Player Item Error: info is null");
            return;
        }
        m_PlayerInfo = info;
        m_OptionList = list;
        m_curType = type;

        // Any sex value other than male or female gets the grey icon.
        switch ((Sex_Type)info.m_nSex)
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

        levelLabel.text = "Lv" + info.m_nLevel;
        nameUILabel.text = info.m_strRoleName;
        // Black is passed as the fallback colour for the VIP level.
        nameUILabel.color = VIPData.GetVIPNameColor(info.m_nVIPLevel, new Color(0.0f, 0.0f, 0.0f, 1.0f));
        // Above 1000 the distance is shown in kilometres with one decimal. For example, 2500 gives
        // "2.5KM", while 640.7 is truncated to "640M" and exactly 1000 gives "1000M".
        distanceLabel.text = info.m_fDist > 1000 ? (info.m_fDist / 1000).ToString("0.0")+"KM" : (int)info.m_fDist + "M";

        if (info.isStranger)
        {
            relationshipLabel.text = SystemTips.GetTipsContent("Fri_Stranger");
        }
        else
        {
            relationshipLabel.text = FriendCircleData.GetCallName(info.m_callTo);
        }

        locationLabel.text = ((info.m_nLine + 1)).ToString() + (SystemTips.GetTipsContent("All_Line")); 
    }

    void OnClickEvent()
    {
        if (m_OptionList != null)
        {
            FriendInfo mFriendInfo = new FriendInfo();
            // Any VIP level above zero counts as VIP.
            mFriendInfo.m_bIsVIP = m_PlayerInfo.m_nVIPLevel > 0 ? true : false;
            mFriendInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
            mFriendInfo.m_nSex = m_PlayerInfo.m_nSex;
            mFriendInfo.m_nVIPLevel = m_PlayerInfo.m_nVIPLevel;
            mFriendInfo.m_strRoleName = m_PlayerInfo.m_strRoleName;
            mFriendInfo.m_bCallToID = m_PlayerInfo.m_callTo;
            mFriendInfo.Line = m_PlayerInfo.m_nLine;
            m_OptionList.m_CurSelFriend = mFriendInfo;
            m_OptionList.m_CurSelFriendType = m_curType;
            m_OptionList.SetOptions(transform);
        }
    }
}
