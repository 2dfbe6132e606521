/*
 * One player slot in the stage loading panel: a name label, a progress fill and an optional VIP
 * badge, reset by ResetData and hidden by Hide.
 */
using PrideLor.Client.Logic.VIP;
using UnityEngine;

public class Loading_StageItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_NameLabel = null;
    [SerializeField]
    private UISprite m_ProgressSprite = null;
    [SerializeField]
    private UISprite m_VIPFrame = null;
    [SerializeField]
    private UISprite m_VIPLevel = null;
    [SerializeField]
    private GameObject m_VIPObj = null;

    [HideInInspector]
    public byte m_CurProgressVal;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        m_ProgressSprite.fillAmount = 0f;
    }

    //0到100
    public void RefreshProgress(byte progressVal)
    {
        // Example: 45 gives fillAmount 0.45. The raw byte is kept in m_CurProgressVal, which
        // ResetData leaves as is.
        m_ProgressSprite.fillAmount = progressVal / 100f;
        m_CurProgressVal = progressVal;
    }

    public void RefreshName(string strName)
    {
        m_NameLabel.text = strName;
    }

    public void SetVIPLogo(bool isVIP, ushort vipLevel)
    {
        UIUtils.SetActive(m_VIPFrame, isVIP);
        UIUtils.SetActive(m_VIPObj, isVIP);
        // The level sprite is only set for VIP players with a level widget assigned, then scaled
        // by GlobalFunc.SpriteScale for that sprite.
        if (isVIP && m_VIPLevel != null)
        {
            string spriteName = VIPData.GetVIPSpriteName(isVIP, vipLevel);
            m_VIPLevel.spriteName = spriteName;
            UIUtils.SetLocalScale(m_VIPLevel.cachedTransform, GlobalFunc.SpriteScale(m_VIPLevel.atlas, spriteName));
        }
    }

    public void ResetData()
    {
        gameObject.SetActive(true);

        m_NameLabel.text = string.Empty;
        m_ProgressSprite.fillAmount = 0f;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
