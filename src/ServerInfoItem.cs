/*
 * One row in the server list, showing name, load state and a recommend/hot tag. ServerInfoList
 * calls InitItem once per pooled row and then Init with the server data each time. The int state
 * and sign are narrowed to byte enums, whose members carry a sprite-name attribute that
 * GetStringValue reads by reflection. Clicking the row passes its server back to ServerInfoCtrl.
 */
using System;
using System.Reflection;
using UnityEngine;
using PrideLor.Client.Data.Tips;

/// <summary>
/// 服务器列表项;
/// </summary>
public class ServerInfoItem : DragpanelItem
{
    [SerializeField]
    UIDragPanelContents m_DragPanelContent;

    [SerializeField]
    UILabel m_LabelServerName;

    [SerializeField]
    UISprite m_SpriteSign;

    [SerializeField]
    UILabel m_LabelState;

    [SerializeField]
    UISprite[] m_SpriteState;

    [SerializeField]
    UISprite m_SpriteCheck;

    ServerInfoCtrl m_Ctrl;
    CParserServerInfo.ServerInfo m_ServerInfo;

    public bool IsSelect
    {
        set
        {
            m_SpriteCheck.gameObject.SetActive(value);
        }
    }

    public void Init(CParserServerInfo.ServerInfo info)
    {
        m_ServerInfo = info;
        SetServerName(info.m_ServerName);
        // The int is narrowed to byte before the enum cast, so only its low 8 bits are kept.
        SetState((ServerState)(byte)info.m_ServerState);
        SetSign((ServerSign)(byte)info.m_ServerSign);
    }

    public void InitItem(ServerInfoCtrl ctrl, UIDraggablePanel panel)
    {
        m_Ctrl = ctrl;
        m_DragPanelContent.draggablePanel = panel;
        // Marks the pooled row as wired so ServerInfoList does not bind it again.
        m_HasInit = true;
    }

    void SetServerName(string name)
    {
        m_LabelServerName.text = name;
    }

    /// <summary>
    /// Members double as tip keys: SetState looks up the label text by member name, for example
    /// "ServerState_Busy" for 102.
    /// </summary>
    enum ServerState : byte  
    {
        [ServerStateSpriteAttribute("xf_lc")]
        ServerState_Free = 101,
        [ServerStateSpriteAttribute("xf_yj")]
        ServerState_Busy = 102,
        [ServerStateSpriteAttribute("xf_bm")]
        ServerState_Full = 103,
        [ServerStateSpriteAttribute("")]
        ServerState_Close = 1,
    }

    enum ServerSign : byte
    {
        [ServerStateSpriteAttribute("xf_tj")]
        Commend = 1,
        [ServerStateSpriteAttribute("xf_hb")]
        Hot = 2,
        [ServerStateSpriteAttribute("")]
        Normal = 3,
    }

    /// <summary>
    /// Carries the sprite name for an enum member; an empty name marks members with no icon.
    /// </summary>
    class ServerStateSpriteAttribute : System.Attribute
    {
        string m_SpriteName;
        public ServerStateSpriteAttribute(string spriteName)
        {
            m_SpriteName = spriteName;
        }
        public string SpriteName
        {
            get
            {
                return m_SpriteName;
            }
            protected set
            {
                m_SpriteName = value;
            }
        }
    }

    /// <summary>
    /// Shows the state's icon repeated: Full 3, Busy 2, Free 1, Close or an unnamed value 0, capped
    /// at the number of sprite slots. With 2 slots, Full shows both slots and Free shows one and
    /// hides one.
    /// </summary>
    void SetState(ServerState state)
    {
        m_LabelState.text = SystemTips.GetTipsContent(state.ToString());
        int showStateNum = GetShowStateNum(state);
        if(showStateNum > m_SpriteState.Length)
        {
            showStateNum = m_SpriteState.Length;
        }
        string spriteName = GetStringValue(state);
        int stateIndex = 0;
        for (stateIndex = 0; stateIndex < showStateNum; stateIndex++)
        {
            m_SpriteState[stateIndex].spriteName = spriteName;
            m_SpriteState[stateIndex].gameObject.SetActive(true);
        }
        for (; stateIndex < m_SpriteState.Length; stateIndex++)
        {
            m_SpriteState[stateIndex].gameObject.SetActive(false);
        }
    }

    int GetShowStateNum(ServerState state)
    {
        int num = 0;
        if(state == ServerState.ServerState_Full)
        {
            num = 3;
        }
        else if(state == ServerState.ServerState_Busy)
        {
            num = 2;
        }
        else if (state == ServerState.ServerState_Free)
        {
            num = 1;
        }
        else if(state == ServerState.ServerState_Close)
        {
            num = 0;
        }
        return num;
    }

    void SetSign(ServerSign sign)
    {
        // Hidden for Normal or 0; every other value is shown, Commend with "xf_tj" and Hot with
        // "xf_hb".
        bool isShow = sign == ServerSign.Normal || (byte)sign <= 0 ? false : true;
        m_SpriteSign.gameObject.SetActive(isShow);
        if (isShow)
        {
            m_SpriteSign.spriteName = GetStringValue(sign);
        }
    }

    /// <summary>
    /// Returns the attribute's sprite name, the member name when the member has no attribute, or
    /// null when the value matches no named member.
    /// </summary>
    string GetStringValue(Enum value)
    {
        Type type = value.GetType();
        string name = Enum.GetName(type, value);
        if (name != null)
        {
            FieldInfo fieldInfo = type.GetField(name);
            ServerStateSpriteAttribute attr =
                   Attribute.GetCustomAttribute(fieldInfo,
                     typeof(ServerStateSpriteAttribute)) as ServerStateSpriteAttribute;
            if(attr  == null)
            {
                return name;
            }
            return attr == null ? null : attr.SpriteName;
        }
        return null;
    }

    /// <summary>
    /// Does nothing until InitItem has set the control.
    /// </summary>
    void OnClick()
    {
        if(m_Ctrl != null)
        {
            m_Ctrl.OnClickItem(m_ServerInfo);
        }
    }
}
