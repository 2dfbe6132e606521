/*
 * Wraps a goods slot for a mail attachment, forwarding item, bound-coin and money data to the
 * embedded GlobUI_GoodsItem. It can also load a title effect asynchronously by name, instantiate
 * it under m_TitleParent and release it when the component is disabled.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;



public class GlobUI_GoodsItemInMail : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;
    

    [SerializeField]
    private UISprite m_SpriteTitle;
    [SerializeField]
    private Transform m_TitleParent;

    private GameObject m_TitleGameObj = null;
    private string m_StrTitleRes = string.Empty;

    /// <summary>
    /// An item of a mail's attachment: its type, count and valid time.
    /// </summary>
    public void InitData(uint itemType, ushort count, int validTime)
    {
        m_GoodsItem.InitGlobItem(itemType, count, validTime);
    }

    public void InitMbindcoin(int mbCoin)
    {
        m_GoodsItem.InitMbindcoin(mbCoin);
    }

    public void InitMoney(int money)
    {
        m_GoodsItem.InitMoney(money);
    }

    void LoadTransformTitle(string assetName)
    {
        m_StrTitleRes = assetName;
        EffectLoader.LoadEffectAsync(assetName, OnLoadTransformTitle);
    }

    void ReleaseTransformTitle()
    {
        if (m_TitleGameObj != null)
        {
            Destroy(m_TitleGameObj);
        }
        if (!string.IsNullOrEmpty(m_StrTitleRes))
        {
            // The effect is released with the same name and callback that were used to load it.
            EffectLoader.ReleaseEffect(m_StrTitleRes, OnLoadTransformTitle);
        }
        m_TitleGameObj = null;
        m_StrTitleRes = null;
    }

    void OnLoadTransformTitle(string assetName)
    {
        GameObject asset = EffectLoader.GetEffectSource(assetName);
        if (asset != null)
        {
            m_TitleGameObj = Instantiate(asset) as GameObject;
            m_TitleGameObj.transform.parent = m_TitleParent;
            m_TitleGameObj.transform.localScale = Vector3.one;
            // The effect sits at the parent's origin with unit scale, one unit forward on z. It
            // keeps the rotation stored on the source asset and is moved with its children to the
            // UI layer.
            m_TitleGameObj.transform.localPosition = new Vector3(0, 0, -1);
            m_TitleGameObj.transform.localRotation = asset.transform.localRotation;
            CommonFunc.SetLayer(m_TitleGameObj, GameLayer.UI, true, GameLayer.NONE);
        }
    }

    void OnDisable()
    {
        ReleaseTransformTitle();
        // ReleaseTransformTitle leaves the name null, and this resets it to an empty string.
        // m_SpriteTitle must be assigned, because it is dereferenced without a check.
        m_TitleGameObj = null;
        m_StrTitleRes = string.Empty;
        m_SpriteTitle.gameObject.SetActive(false);
    }
}
