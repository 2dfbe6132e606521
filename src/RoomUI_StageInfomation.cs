/*
 * Song info panel: it shows the song name and the localized mode and difficulty names, and it can
 * reset all three labels to an "unknown" text. Host status controls the settings button in two
 * separate ways: UpdateStageInfo sets whether it is visible and SetAuthority sets whether it is
 * enabled.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Common;

/// <summary>
/// 歌曲信息。
/// </summary>
public class RoomUI_StageInfomation : MonoBehaviour
{
    #region
    // 曲名
    [SerializeField]
    private UILabel m_SongName = null;
    // 模式
    [SerializeField]
    private UILabel m_ModeName = null;
    // 难度
    [SerializeField]
    private UILabel m_LevName = null;
    // 设置按钮
    [SerializeField]
    private UIImageButton m_BtnSet = null;
    #endregion

    #region
    /// <summary>
    /// 外部更新选歌信息。
    /// </summary>
    /// <param name="name">曲名</param>
    /// <param name="mode">模式枚举值</param>
    /// <param name="level">难度枚举值</param>
    /// <param name="isShow">是否允许设置</param>
    public void UpdateStageInfo(string name, SongMode mode, SongLevel level, bool isShow)
    {
        m_SongName.text = name;

        string modeName = string.Empty;
        // Mode 0 is shown as random from a tips string; any other mode is looked up as a model id
        // cast to byte, and an unknown id leaves the mode label empty.
        if (mode == 0)
        {
            modeName = SystemTips.GetTipsContent("Room_ModeRandom");
        }
        else {
            CModelInfo modeInfo = StaticData.ModelDataMgr.GetModelByID((byte)mode);
            if (modeInfo != null)
            {
                modeName = modeInfo.m_strModelName;
            }
        }
        m_ModeName.text = modeName;

        string levName = string.Empty;
        if (level == SongLevel.Easy)
        {
            levName = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (level == SongLevel.Normal)
        {
            levName = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else
        {
            // Any level other than Easy or Normal, including unlisted values, shows as Hard.
            levName = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_LevName.text = levName;

        // 刷新是否显示设置按钮
        m_BtnSet.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 显示“未知”，主要是退出房间时显示的信息。
    /// </summary>
    public void ShowDefaultInfo()
    {
        // The settings button's visibility is left as it was.
        string txtUnknow = SystemTips.GetTipsContent("All_Unknow");
        m_SongName.text = txtUnknow;
        m_ModeName.text = txtUnknow;
        m_LevName.text = txtUnknow;
    }
    #endregion

    #region
    /// <summary>
    /// 设置是否可选的模式和难度的状态。
    /// </summary>
    /// <param name="ishost">是否是房主</param>
    public void SetAuthority(bool ishost)
    {
        // Unlike isShow in UpdateStageInfo, this greys the button out but keeps it visible.
        m_BtnSet.isEnabled = ishost;
    }
    #endregion
}
