/*
 * Shows one emoticon cell in the paged emoticon grid. RefreshItem finds the emoticon's group and
 * loads that group's atlas. It uses the action sprite name for Action groups and the plain sprite
 * name otherwise. A missing group or atlas is logged and leaves the sprite unchanged, while a null
 * entry hides it. A click forwards the emoticon key to the ChatUI_MotionCtrl set through
 * SetOverlappedItemCtrl.
 */
using PrideLor.Client.Data.Chat;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using UnityEngine;

/// <summary>
/// 聊天动作表情选项
/// </summary>
public class ChatUI_MotionItem : OverlappedItemBase
{
    [SerializeField]
    UISprite sprite;

    [SerializeField]
    UIOverlappedContents m_OverlappedContent;

    ChatUI_MotionCtrl m_MotionCtrl;
    CChatEmoticonInfo m_Info;


    #region implement interface OverlappedItemBase
    public override void InitItem(object data)
    {
        m_Info = data as CChatEmoticonInfo;
        RefreshItem();
    }
    public override void RefreshItem()
    {
        if (m_Info != null)
        {
            CChatEmoticonGroupInfo group = ChatDataMgr.GetGroupInfoById(m_Info.GroupId);
            if (group != null)
            {
                UIAtlas atlas = UIAtlasLoader.GetUIAtlas(group.Atlas);
                if (atlas != null)
                {
                    if (group.EmoticonType == ChatEmoticonType.Action)
                    {
                        SetSprite(m_Info.ActionSpriteName, atlas);
                    }
                    else
                    {
                        SetSprite(m_Info.SpriteName, atlas);
                    }
                }
                else
                {
                    Debug.LogError("Atlas: " + group.Atlas + " not exist");
                }
            }
            else
            {
                Debug.LogError("ChatUI_MotionItem.RefreshItem group can not find");
            }
        }
        else
        {
            // An empty cell hides its sprite through SetSprite.
            SetSprite(null, null);
        }
    }
    public override void DestroyItem()
    {

    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_MotionCtrl = ctrl as ChatUI_MotionCtrl;
    }

    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        base.SetOverlappedContent(grid);
        if (m_OverlappedContent != null)
        {
            m_OverlappedContent.Grid = grid;
        }
    }
    #endregion

    #region private 
    void OnClick()
    {
        if (m_MotionCtrl != null)
        {
            if (m_Info != null)
            {
                m_MotionCtrl.OnChooseMotion(m_Info.Key);
            }
        }
        else
        {
            Debug.LogError("ChatUI_MotionItem.OnClick m_MotionCtrl can not be null");
        }
    }

    void SetSprite(string spriteName, UIAtlas atlas)
    {
        if (sprite != null)
        {
            // An empty name or null atlas hides the sprite object instead of assigning it.
            if (string.IsNullOrEmpty(spriteName) || atlas == null)
            {
                sprite.gameObject.SetActive(false);
            }
            else
            {
                sprite.gameObject.SetActive(true);
                sprite.spriteName = spriteName;
                sprite.atlas = atlas;
                // Computed after the atlas and name are assigned, because the scale reads them
                // from the sprite.
                Vector3 scale = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
                sprite.gameObject.transform.localScale = scale;
            }
        }
    }
    #endregion
}
