/*
 * One row of the compact friend list, showing a name, a sex icon and the online or selected state
 * on an NGUI button. FriendUI_SimpleCtrl sets its friend, target and controller fields and calls
 * SetName, SetSex and SetState. A click passes the item to the target object by SendMessage and
 * then closes the list.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;
using UnityEngine;

/// <summary>
/// 简易选项（用于跟随好友的选择）
/// </summary>
public class FriendUI_SimpleItem : CacheItemBase
{
    #region 属性

    /// <summary>
    /// 名称
    /// </summary>
    [SerializeField]
    UILabel nameLabel;

    /// <summary>
    /// 性别
    /// </summary>
    [SerializeField]
    UISprite sexSprite;

    /// <summary>
    /// 背景框
    /// </summary>
    [SerializeField]
    UISprite bgSprite;

    [SerializeField]
    UIImageButton imageBtn;

    [SerializeField]
    UIButtonColor imageColor;

    /// <summary>
    /// 当前的所操作的对象
    /// </summary>
    [HideInInspector]
    public GameObject m_RootTarget;

    /// <summary>
    /// 好友内容
    /// </summary>
    [HideInInspector]
    public FriendInfo m_FriendInfo;

    /// <summary>
    /// 操作的玩家
    /// </summary>
    [HideInInspector]
    public FriendUI_SimpleCtrl m_FriendSimpleCtrl;

    [SerializeField]
    private Color32 onlineColor = Color.white;

    [SerializeField]
    private Color32 offlineColor = Color.white;

    [SerializeField]
    private Color32 selectedColor = Color.white;

    /// <summary>
    /// Text shown when SetName is told not to show the name.
    /// </summary>
    string mDefaultStr = string.Empty;

    /// <summary>
    /// Name colour captured in Start so SetState can restore it; until Start runs it stays white.
    /// </summary>
    Color m_OriNameColor = Color.white;

    #endregion

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        m_OriNameColor = nameLabel.color;
    }

    void OnClickEvent()
    {
        if (m_RootTarget != null)
        {
            // A target without a SetFriendSimpleItem receiver ignores the message. The list is
            // closed only when a target is set.
            m_RootTarget.SendMessage("SetFriendSimpleItem", this, SendMessageOptions.DontRequireReceiver);
            if (m_FriendSimpleCtrl != null)
            {
                m_FriendSimpleCtrl.OnBlockClickEvent();
            }
        }
    }

    /// <summary>
    /// 显示名称
    /// </summary>
    /// <param name="val"></param>
    public void SetName(string val, bool isShow)
    {
        if (isShow)
        {
            nameLabel.text = val;
        }
        else
        {
            nameLabel.text = mDefaultStr;
        }
    }

    /// <summary>
    /// 调整性别
    /// </summary>
    public void SetSex(Sex_Type sType, bool isShow)
    {
        // With isShow false, or a sex other than male or female, the same third sprite is used.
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

    /// <summary>
    /// 状态改变
    /// </summary>
    public void SetState(bool isOnline, bool isSelected)
    {

        // Sprites and colours are first reset to the online look, so each call fully replaces the
        // previous state. Selection then takes priority over the online flag, so a selected
        // offline friend shows the selected colours on the normal sprite.
        imageBtn.hoverSprite = "chat_hy_button";
        imageBtn.normalSprite = "chat_hy_button";
        imageBtn.pressedSprite = "chat_hy_button";
        bgSprite.spriteName = "chat_hy_button";

        bgSprite.color = Color.white;
        imageColor.defaultColor = Color.white;
        imageColor.hover = Color.white;
        nameLabel.color = m_OriNameColor;
        if (isSelected)
        {
            bgSprite.color = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            imageColor.defaultColor = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            imageColor.hover = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            nameLabel.color = Color.white;
            imageColor.pressed = selectedColor;
        }
        else if (isOnline)
        {
            imageColor.pressed = onlineColor;
        }
        else
        {
            imageBtn.hoverSprite = "chat_hy_button_a";
            imageBtn.normalSprite = "chat_hy_button_a";
            imageBtn.pressedSprite = "chat_hy_button_a";
            bgSprite.spriteName = "chat_hy_button_a";
            imageColor.pressed = offlineColor;
        }
    }

    /// <summary>
    /// 对象游戏物体启用状态改变通用方法
    /// </summary>
    void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
