
/// <summary>
/// State is static, so only one switch is tracked at a time; BeginSwitch overwrites any type
/// already set.
/// </summary>
public class SceneSwitchData
{
    /// <summary>
    /// 当前点击切换的类型
    /// </summary>
    public enum SwitchType
    {
        None,

        /// <summary>
        /// 普通娱乐场
        /// </summary>
        NormalAmusement,

        /// <summary>
        /// 猫步区的娱乐场
        /// </summary>
        CatWalkAmusement,
        
        /// <summary>
        /// PK区
        /// </summary>
        CatWalkPK,
        /// <summary>
        /// 拍照区
        /// </summary>
        CatWalkPhoto,
    }

    /// <summary>
    /// 当前的使用类型
    /// </summary>
    private static SwitchType m_SwitchType = SwitchType.None;

    /// <summary>
    /// 开始进行切换
    /// </summary>
    public static void BeginSwitch(SwitchType switchType)
    {
        m_SwitchType = switchType;
    }
    /// <summary>
    /// 切换最终结束
    /// </summary>
    public static void EndSwitch()
    {
        m_SwitchType = SwitchType.None;
    }

    /// <summary>
    /// 确认当前是否在切换中
    /// </summary>
    public static bool CheckSwitchNow()
    {
        // True from a BeginSwitch with a type other than None until EndSwitch or CleatSwitch.
        return (m_SwitchType != SwitchType.None);
    }

    /// <summary>
    /// 确认当前的类型是否一致
    /// </summary>
    public static bool CheckSwitchNow( SwitchType switchType )
    {
        // Passing None returns true when no switch is in progress.
        return ( m_SwitchType == switchType );
    }

    /// <summary>
    /// Same effect as EndSwitch.
    /// </summary>
    public static void CleatSwitch()
    {
        m_SwitchType = SwitchType.None;
    }
}
