/*
 * Extends the entry-button control so the one-yuan entry refreshes its title text and icon sprite
 * each time it is enabled, choosing them by the current one-yuan or three-yuan type.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.OneYuan;
using PrideLor.Client.Network.OneYuan;

/// <summary>
/// 一元购独特UI控制
/// </summary>
public class ShowEffectControl_oneyuan : ShowEffectControl {

    [UnityEngine.SerializeField]
    private UISprite m_icon;
    [UnityEngine.SerializeField]
    private UILabel m_label;

    public void RefreshUI() 
    {
        // Any other type leaves the label and icon as they were.
        if (OneYuanData.OneYuanType == EUnitaryType.eUnitaryType_One)
        {
            m_label.text = SystemTips.GetTipsContent("OneYuanTitle");
            m_icon.spriteName = "t_1yuangou";
        }
        else if (OneYuanData.OneYuanType == EUnitaryType.eUnitaryType_Three)
        {
            
            m_label.text = SystemTips.GetTipsContent("ThreeYuanTitle");
            m_icon.spriteName = "t_3yuangou";
        }
    }

    void OnEnable()
    {
        RefreshUI();
    }

}
