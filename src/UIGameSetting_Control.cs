/*
 * Drives the game settings panel: when it is shown it copies stored preferences into its
 * checkboxes, stacks the visible rows, and rebuilds the dropdown lists for cloth-effect level and
 * amusement-fashion level. Local preferences are written straight into PlayerSetting by the
 * checkbox callbacks. Server-held options are read from PlayerSetting.m_SomePlayerSetting, keyed
 * by GameSettingType as a byte with nonzero meaning on. A change to one of these is sent as an
 * option-setting message, and OnOptionSettingSuc sets the checkbox from the server's reply. A
 * small net-type dropdown item at the end calls back into the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Network.Mail;

public class UIGameSetting_Control : NetMonoBehaviour
{
    [SerializeField]
    UICheckboxExtern m_chkFixedCamera;
    [SerializeField]
    UICheckboxExtern m_chkShowChatPhoto;
    [SerializeField]
    UICheckboxExtern m_chkEmptyScene;
    [SerializeField]
    UICheckboxExtern m_chkMoneyFirst;
    [SerializeField]
    UICheckboxExtern m_chkAcceptInviteRoom;
    [SerializeField]
    UICheckboxExtern m_chkAcceptInviteFriend;
    [SerializeField]
    UICheckboxExtern m_chkAcceptInviteAskFor;
    [SerializeField]
    UICheckboxExtern m_chkAcceptCustomaryGesture;
    [SerializeField]
    UICheckboxExtern m_chkOpenLBS;
    [SerializeField]
    UICheckboxExtern m_chkWorldMapEffect;
    [SerializeField]
    UICheckboxExtern m_chkWorldMapGryo;
    [SerializeField]
    UICheckboxExtern m_chkStrangerMailFalg;
    [SerializeField]
    UICheckboxExtern m_chkRefuseStrangerChat;
    [SerializeField]
    UICheckboxExtern m_chkIntimateAsk;
	
    [SerializeField]
    UILabel m_lblShowText;	
    [SerializeField]
    GameObject m_ClothEffectItemPrefab = null;
    [SerializeField]
    UISimpleGrid m_DropdownGrid = null;
    [SerializeField]
    PlayMakerFSM m_FSMClothEffect;
	
    [SerializeField]
    UILabel m_lblAmuseFashionLevel;	
    [SerializeField]
    GameObject m_PrefabAmuseFashionLevel = null;
    [SerializeField]
    UISimpleGrid m_GridAmuseFashionLevel = null;
    [SerializeField]
    PlayMakerFSM m_FSMAmuseFashionLevel;

    [SerializeField]
    UILabel m_txtNetTypeOnlyWifi;
    [SerializeField]
    UICheckboxExtern m_cbNetTypeOnlyWifi;
    [SerializeField]
    UILabel m_txtNetTypeAll;
    [SerializeField]
    UICheckboxExtern m_cbNetTypeAll;
    [SerializeField]
    UIDraggablePanel m_DraggablePanel;
    [SerializeField]
    List<GameObject> m_DragList;
    [SerializeField]
    Transform mDragListDock;
    [SerializeField]
    float mDragListHeight;
    
    /// <summary>
    /// Both item caches are created lazily on the first refresh and then reused, with ResetCache
    /// run before each rebuild.
    /// </summary>
    DragpanelItemCache<UIGameSetting_ClothEffectItem> m_ItemCache;
    DragpanelItemCache<UIGameSettingAmuseFashionLevelItem> m_AmuseFashionCache;

    void Awake()
    {
        // Registered once in Awake so that replies to messages sent by SendMsg_SetGameSetting are
        // handled by this panel.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingFail, OnOptionSettingFail);
    }

    /// <summary>
    /// 在主界面中显示对应的设置界面
    /// </summary>
    public void ShowGameSetting(bool bShow)
    {
        // InitData runs only when the panel is shown, so every opening reloads the current stored
        // values into the widgets.
        gameObject.SetActive(bShow);
        if (bShow)
        {            
            InitData();
        }
    }

    /// <summary>
    /// 初始化设置界面
    /// </summary>
    private void InitData()
    {
        //摄像机固定
        m_chkFixedCamera.CheckedInstantly = PlayerSetting.FixedCamera;
        //聊天头像
        if(m_chkShowChatPhoto!=null)
             m_chkShowChatPhoto.CheckedInstantly = PlayerSetting.ShowChatPhoto;
        //场景精简
        m_chkEmptyScene.CheckedInstantly = PlayerSetting.EmptyScene;

        m_chkMoneyFirst.CheckedInstantly = PlayerSetting.MoneyFirst;
        // The stranger-mail checkbox reads MailData rather than PlayerSetting.
        m_chkStrangerMailFalg.CheckedInstantly = MailData.StrangeMailFlag;
        //远方有好友约你
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
        {
            // If the key is missing, the checkbox keeps whatever state it already had and only a
            // warning is logged.
            m_chkAcceptInviteRoom.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0 ? false : true;
        }
        else
        {
            Debug.LogWarning("GameSetting init error: GameSettingType.AcceptInviteRoom");
        }

        // The visibility of the row at this index follows the function switch, and the checkbox is
        // set only when the switch is on and the key exists.
        bool lbsOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS);
        m_DragList[10].SetActive(lbsOpen);
        //分享位置
        if (lbsOpen && PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            m_chkOpenLBS.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] != 0;
        }

        bool isDownLoadOpen = SystemSetting.IsWWWDownLoadOpen;
        // Row visibility must be settled before the layout loop below, because that loop reads
        // activeSelf.
        m_DragList[11].SetActive(isDownLoadOpen);
        InitRefuseStrangerChat();
        InitIntimateAsk();
        
        // Active rows are stacked downward from the dock, mDragListHeight apart, so hidden rows
        // leave no gap. Example with the dock at y=0, a height of 60 and row 10 hidden: row 9
        // lands at -540, row 10 is skipped, and row 11 lands at -600.
        Vector3 pos = mDragListDock.localPosition;
        for(int i = 0; i < m_DragList.Count; ++i)
        {
            if(m_DragList[i].activeSelf)
            {
                m_DragList[i].transform.localPosition = pos;
                pos.y -= mDragListHeight;
            }
        }
        
        //服装光效等级
        RefreshClothEffectItem(PlayerSetting.ClothEffectLevel);

        //下载设置
        RefreshNetTypeItem(PlayerSetting.AutoDownLoadNetWorkSetting);

        //娱乐度设置
        RefreshAmusementFashionLevel(PlayerSetting.AmuseFashionLevel);

        m_chkWorldMapEffect.CheckedInstantly = PlayerSetting.ShowWorldMapSpecialEffect;
        m_chkWorldMapGryo.CheckedInstantly = PlayerSetting.OpenWorldMapGyro;

        // The scroll position is reset after the rows have moved and the lists have been rebuilt.
        m_DraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Stores the level and puts the current level's text in the label. It builds one dropdown item
    /// for each other available level, then reapplies cloth effects to players.
    /// </summary>
    public void RefreshClothEffectItem(int curLevel)
    {
        PlayerSetting.ClothEffectLevel = curLevel;

        //duplicate pre-fabs
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<UIGameSetting_ClothEffectItem>(m_ClothEffectItemPrefab, m_DropdownGrid);
        }
        //All unused items.
        m_ItemCache.ResetCache();

        // The keys are checked in this order, and a key for which GetClothEffectLevel returns -1
        // is skipped. Example: if the current level is the one for "middleDisplay", the label
        // shows its tip and two items are built, for high and low.
        List<string> effectLevels = new List<string>() { "highDisplay", "middleDisplay", "lowDisplay" };
        for (int i = 0, imax = effectLevels.Count; i < imax; i++)
        {
            string key = effectLevels[i];	// effect level key
            int level = SystemSetting.GetClothEffectLevel(key);	// effect level
            if (level == -1)
            {
                continue;
            }
            // The display text comes from the tip keyed by "ClothEffect_" plus the level key.
            string text = SystemTips.GetTipsContent("ClothEffect_" + key);	// text info
            if (level == curLevel)
            {
                m_lblShowText.text = text;
            }
            else
            {
                UIGameSetting_ClothEffectItem clone = m_ItemCache.OccupyItem();
                if (clone != null)
                {
                    clone.SetItemInfo(level, text, this, m_FSMClothEffect);
                }
                else
                {
                    Debug.LogError("Can not create a cloth effect item.Level=" + key);
                }
            }
        }

        // refresh players' effects.
        PlayerManager.HandlePlayers(player =>
                                    {
                                        if (player != null)
                                        {
                                            player.ChangeClothEffect();
                                        }
                                    });
    }
	
	/// <summary>
	/// Walks levels 0 to LevelCount-1: the current level goes into the label and every other level
	/// becomes a clickable item. Unlike RefreshClothEffectItem, it does not store the level itself.
	/// Example with LevelCount 3 and curLevel 1: the label shows AmuseFasionLevel_1, and items are
	/// built for levels 0 and 2.
	/// </summary>
	void RefreshAmusementFashionLevel(int curLevel)
	{
		
        if (m_AmuseFashionCache == null)
        {
            m_AmuseFashionCache = new DragpanelItemCache<UIGameSettingAmuseFashionLevelItem>(m_PrefabAmuseFashionLevel, m_GridAmuseFashionLevel);
        }
        else
        {
            // ResetCache runs only on later calls, since a newly created cache has nothing to
            // clear.
            m_AmuseFashionCache.ResetCache();
        }
        AmusementLimitInfo info = AmusementMgr.LimitInfo;
        UIGameSettingAmuseFashionLevelItem clone = null;
        for (int i = 0, imax = info.LevelCount; i < imax; i++)
        {
            if (i == curLevel)
            {
                m_lblAmuseFashionLevel.text = SystemTips.GetTipsContent("AmuseFasionLevel_" + i);	// text info
            }
            else
            {
                clone = m_AmuseFashionCache.OccupyItem();
                if (clone != null)
                {
                    clone.Level = i;
                    clone.Text = SystemTips.GetTipsContent("AmuseFasionLevel_" + i);
                    clone.OnClickCB = OnChooseAmuseFashionLevel;
                }
                else
                {
                    Debug.LogError("Can not create a AmuseFasionLevelItem.Level=" + i);
                }
            }
        }
		
	}

    /// <summary>
    /// Takes the level from the clicked item's component, and ignores a null object, a missing
    /// component, or the level already stored.
    /// </summary>
    void OnChooseAmuseFashionLevel(GameObject go)
    {
        UIGameSettingAmuseFashionLevelItem script = go == null ? null : go.GetComponent<UIGameSettingAmuseFashionLevelItem>();
        if (script != null)
        {
            int level = script.Level;

            if (level != PlayerSetting.AmuseFashionLevel)
            {
                m_lblAmuseFashionLevel.text = SystemTips.GetTipsContent("AmuseFasionLevel_" + level);	// text info
                if (m_FSMAmuseFashionLevel != null)
                {
                    UIEventsToPlaymakerFSM ep = m_FSMAmuseFashionLevel.GetComponent<UIEventsToPlaymakerFSM>();
                    // Uses the event name configured on UIEventsToPlaymakerFSM, falling back to
                    // "OnClick" when that component is absent.
                    m_FSMAmuseFashionLevel.SendEvent(ep == null ? "OnClick" : ep.onClickEvent);
                }

                //set prefs
                PlayerSetting.AmuseFashionLevel = level;
                // The level is stored in both PlayerSetting and AmusementData before the list is
                // rebuilt.
                AmusementData.SetAmuseFashionLevel(level);

                // The rebuild moves the chosen level into the label and turns the previous level
                // back into an item.
                RefreshAmusementFashionLevel(level);
            }
        }
    }

    /// <summary>
    /// Stores the download network preference, then pushes it into the WWWDownLoader flags through
    /// RefreshDownLoadSetting.
    /// </summary>
    public void OnCheckAllNetType()
    {
        PlayerSetting.AutoDownLoadNetWorkSetting = (byte)DownLoadTipsSetting.AllNetWorkType;
        RefreshDownLoadSetting();
    }

    public void OnCheckOnlyWifi()
    {
        PlayerSetting.AutoDownLoadNetWorkSetting = (byte)DownLoadTipsSetting.OnlyWifi;
        RefreshDownLoadSetting();
    }

    /// <summary>
    /// The checkbox is optional, so a null reference skips it. A missing key only logs a warning.
    /// </summary>
    void InitRefuseStrangerChat()
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.RefuseStrangerChat))
        {
            if (m_chkRefuseStrangerChat != null)
            {
                m_chkRefuseStrangerChat.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.RefuseStrangerChat] == 0 ? false : true;
            }
        }
        else
        {
            Debug.LogWarning("GameSetting init error: GameSettingType.RefuseStrangerChat");
        }
    }

    /// <summary>
    /// Follows the same pattern as InitRefuseStrangerChat, for GameSettingType.IntimateAsk.
    /// </summary>
    void InitIntimateAsk()
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.IntimateAsk))
        {
            if (m_chkIntimateAsk != null)
            {
                m_chkIntimateAsk.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.IntimateAsk] == 0 ? false : true;
            }
        }
        else
        {
            Debug.LogWarning("GameSetting init error: GameSettingType.RefuseStrangerChat");
        }
    }

    /// <summary>
    /// Pushes the stored download preference into the static WWWDownLoader flags.
    /// </summary>
    void RefreshDownLoadSetting()
    {
        WWWDownLoader.IgnoreDownLoad = false;
        if (PlayerSetting.AutoDownLoadNetWorkSetting == (byte)DownLoadTipsSetting.OnlyWifi)
        {
            if (CommonValue.NetWorkType != NetworkType._Wifi)
            {
                WWWDownLoader.IsShowTipsBox = false;
            }
            else
            {
                WWWDownLoader.IsShowTipsBox = false;
            }
        }
        else
        {
            WWWDownLoader.IsShowTipsBox = false;
        }
    }

    /// <summary>
    /// 刷新网络状态
    /// </summary>
    public void RefreshNetTypeItem(byte nType)
    {
        m_txtNetTypeOnlyWifi.text = SystemTips.GetTipsContent("DownLoad_SysSettingData1");
        m_txtNetTypeAll.text = SystemTips.GetTipsContent("DownLoad_SysSettingData2");

        // Switches on the stored setting. A value outside the two cases leaves both checkboxes
        // untouched.
        switch ((DownLoadTipsSetting)PlayerSetting.AutoDownLoadNetWorkSetting)
        {
            case DownLoadTipsSetting.OnlyWifi:
                m_cbNetTypeOnlyWifi.CheckedInstantly = true;
                break;
            case DownLoadTipsSetting.AllNetWorkType:
                m_cbNetTypeAll.CheckedInstantly = true;
                break;
        }
    }

    void OnActive_StrangerMail(bool bActivate)
    {
        // A message is sent only when the new state differs from MailData. The flag itself is not
        // changed here.
        if (bActivate != MailData.StrangeMailFlag)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SetStrangerMailFlag() { m_IsOpenMailFlag = bActivate });
        }
    }
    
    void OnActive_ChatPhoto(bool bActivate)
    {
        PlayerSetting.ShowChatPhoto = bActivate;
    }

    void OnActivate_FixedCamera(bool bActivate)
    {
        PlayerSetting.FixedCamera = bActivate;
    }

    void OnActivate_EmptyScene(bool bActivate)
    {
        PlayerSetting.EmptyScene = bActivate;
    }

    void OnActivate_MoneyFirst(bool bActivate)
    {
        PlayerSetting.MoneyFirst = bActivate;
    }

//-------------------------------------------添加新的设置时修改的方法-----------------------------------------------
    //*************************远方有好友约你*****************************************************************
    void OnClick_AcceptInviteRoom(bool isChecked)
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
        {
            bool bStateFromData = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0 ? false : true;

            if (bStateFromData != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.AcceptInviteRoom, isChecked);
            }
        }
    }

    //*************************接受好友请求约你*****************************************************************
    void OnClick_AcceptInviteFriend()
    {
        // Flips the checkbox with the gradual animation and stores no setting.
        m_chkAcceptInviteFriend.CheckedGradually = !m_chkAcceptInviteFriend.isChecked;
    }
    //*************************接受邀请列表*****************************************************************
    void OnClick_AcceptInviteAskFor()
    {
        m_chkAcceptInviteAskFor.CheckedGradually = !m_chkAcceptInviteAskFor.isChecked;
    }

    //圈舞
    void OnClick_CustomaryGesture()
    {
        m_chkAcceptCustomaryGesture.CheckedGradually = !m_chkAcceptCustomaryGesture.isChecked;
    }

    
    //发送设置信息
    void SendMsg_SetGameSetting(GameSettingType gsType, bool bState)
    {
        GameMSG_C2S_OptionSetting msg = new GameMSG_C2S_OptionSetting();
        if (msg != null)
        {
            msg.m_nOption = (byte)gsType;
            // The state goes over the wire as 1 for on and 0 for off.
            msg.m_bState = bState ? 1 : 0;
            NetworkMgr.SendMsg(msg);
        }
    }

    //服务器回应修改设置成功
    void OnOptionSettingSuc(GameMsgBase msg)
    {
        // Updates the checkbox only for AcceptInviteRoom, LBS and RefuseStrangerChat, and only
        // when the key exists. Any other option, IntimateAsk included, falls to default.
        // m_SomePlayerSetting is not written here.
        GameMSG_S2C_OptionSettingSuc msgFromSvr = msg as GameMSG_S2C_OptionSettingSuc;
        if (msgFromSvr != null)
        {
            GameSettingType gsType = (GameSettingType)msgFromSvr.m_nOption;
            switch (gsType)
            {
                case GameSettingType.AcceptInviteRoom:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
                    {
                        m_chkAcceptInviteRoom.CheckedInstantly = msgFromSvr.m_bState == 0 ? false : true;
                    }
                    break;
                case GameSettingType.LBS:
                    //分享我的位置
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                    {
                        m_chkOpenLBS.CheckedInstantly = !(msgFromSvr.m_bState == 0);
                    }
                    break;
                case GameSettingType.RefuseStrangerChat:
                    //拒绝陌生人聊天
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.RefuseStrangerChat))
                    {
                        if (m_chkRefuseStrangerChat != null)
                        {
                            m_chkRefuseStrangerChat.CheckedInstantly = !(msgFromSvr.m_bState == 0);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

    }

    //服务器回应修改设置失败
    void OnOptionSettingFail(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingFail msgFromSvr = msg as GameMSG_S2C_OptionSettingFail;
        if (msgFromSvr != null)
        {
            // Only shows the server's error text in an OK box.
            TipsBoxMgr.ShowOKTipsBox(msgFromSvr.m_strErr, null);
        }
    }

    //*************************分享我的位置*****************************************************************
    void OnClick_ShareLocation(bool isChecked)
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            bool bStateFromData = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0 ? false : true;

            if (bStateFromData != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.LBS, isChecked);
            }
        }
    }

    /// <summary>
    /// 世界地图特效
    /// </summary>
    void OnClick_WorldMapEffect(bool isChecked)
    {
        // The effect setting is applied at once to the current scene, when that scene has a
        // WorldScene component.
        PlayerSetting.ShowWorldMapSpecialEffect = isChecked;

        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.SetWorldMapSpecialEffect();
            }
        }
    }

    /// <summary>
    /// 世界地图陀螺仪功能
    /// </summary>
    void OnClick_WorldMapGyro(bool isChecked)
    {
        PlayerSetting.OpenWorldMapGyro = isChecked;
        // Listeners of "GYRO_STATE_CHANGE" receive the new state.
        PrideLor.Client.Common.Messengers.Messenger<bool>.Broadcast("GYRO_STATE_CHANGE", isChecked);
    }

    //*********************拒绝陌生人对话***********************
    void OnClick_RefuseStranger(bool isChecked)
    {
        // Same diff-then-send rule as OnClick_AcceptInviteRoom.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.RefuseStrangerChat))
        {
            bool bStateFromData = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.RefuseStrangerChat] == 0 ? false : true;
            if (bStateFromData != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.RefuseStrangerChat, isChecked);
            }
        }
    }

    void OnClick_IntimateAsk(bool isChecked)
    {
        // Same diff-then-send rule. Replies for this option fall to the default case in
        // OnOptionSettingSuc.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.IntimateAsk))
        {
            bool bStateFromData = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.IntimateAsk] == 0 ? false : true;
            if (bStateFromData != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.IntimateAsk, isChecked);
            }
        }
    }
}

/// <summary>
/// A dropdown entry that keeps a network type, the panel and an FSM. SetItemInfo must run before
/// any click, because m_FSM and m_UIGS_Control are null until then.
/// </summary>
public class UIGameSetting_NetTypeItem : DragpanelItem
{
    [SerializeField]
    UILabel m_netTypeItemText;
    byte m_nType;
    UIGameSetting_Control m_UIGS_Control = null;
    PlayMakerFSM m_FSM = null;

    public UILabel LabelItem
    {
        get { return m_netTypeItemText; }
    }

    public void SetItemInfo(byte nType, string nItemName, UIGameSetting_Control uiGS_Control, PlayMakerFSM fsm)
    {
        m_nType = nType;
        m_netTypeItemText.text = nItemName;

        m_UIGS_Control = uiGS_Control;
        m_FSM = fsm;
    }

    void OnClickChangeNetType()
    {
        m_FSM.SendEvent("OnClick");
        // After sending "OnClick" to the FSM, it asks the owning panel to refresh the net-type
        // checkboxes.
        m_UIGS_Control.RefreshNetTypeItem(m_nType);
    }
}
