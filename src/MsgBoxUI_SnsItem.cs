/*
 * Fills one SNS entry row with an icon, a marker, text and an optional link button, and opens the
 * stored link through Application.OpenURL when the button is clicked.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Tips;
using UnityEngine;

public class MsgBoxUI_SnsItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_picIcon;
    [SerializeField]
    private UISprite m_PicNew;
    [SerializeField]
    private UILabel m_txtData;
    [SerializeField]
    private GameObject m_BtnObj;
    [SerializeField]
    private UIAtlas m_AtlasDefault;

    private string m_strLinkUrl = string.Empty;

    private void Start ()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void InitSnsItem(MsgSnsInfo snsInfo, bool hasRead)
    {
        SetIcon(m_AtlasDefault, snsInfo.m_StrIcon);
        RefreshNew(hasRead);
        m_txtData.text = snsInfo.m_strData;
        // The link button shows only for entries flagged as having a link; the URL is stored
        // either way.
        m_BtnObj.SetActive(snsInfo.m_hasLink);
        m_strLinkUrl = snsInfo.m_strLink;
    }

    private void SetIcon(UIAtlas newAtlas, string spriteName)
    {
        if (m_picIcon != null)
        {
            m_picIcon.atlas = newAtlas;
            m_picIcon.spriteName = spriteName;
            // The icon's transform scale comes from GlobalFunc.SpriteScale for the chosen sprite.
            Vector3 spriteScale = GlobalFunc.SpriteScale(newAtlas, spriteName);
            m_picIcon.cachedTransform.localScale = spriteScale;
        }
    }

    public void OnClick_Link()
    {
        // Null or empty URLs are ignored.
        if (!string.IsNullOrEmpty(m_strLinkUrl))
        {
            Application.OpenURL(m_strLinkUrl);
        }
    }

    private void RefreshNew(bool hasRead)
    {
        // The marker is visible when the passed flag is true; CreateSnsItems passes
        // MsgBoxData.isNewSns here.
        m_PicNew.gameObject.SetActive(hasRead);
    }
}
