/*
 * Defines the parsed data for one way to get an item and the controls that act on it.
 * ItemTips_jumpData holds the target type, up to two integer parameters and the windows involved,
 * and builds a localization key from them. CreateJumpControl maps a data object to a subclass of
 * ItemTips_jump by its target type, Mall or Activity, and returns null for any other type. A
 * subclass's Jump opens its fixed target window through OpenTarget, which first hides any listed
 * windows that are showing, and returns an error key or null.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;

/// <summary>
/// 跳转数据
/// </summary>
public class ItemTips_jumpData
{
    public EItemTips_jump m_target;  //跳转类型：EItemTips_jump
    public int m_subParam; //跳转中的子参数
    public int m_thirdParam; //跳转中的第三个参数
    public UIFlag m_preWnd;  //前一个界面
    public UIFlag[] m_hideWnd; //跳转前需要隐藏的界面

    /// <summary>
    /// 获取多语言表key值
    /// </summary>
    /// <returns>多语言表key</returns>
    public string GetTitleKey()
    {
        string key = string.Empty;
        key = "jump-" + (int)m_target;

        // The third parameter is added only when the sub parameter is nonzero; e.g. target 4, sub
        // 0, third 9 gives "jump-4", while target 4, sub 2, third 9 gives "jump-4-2-9".
        if (m_subParam != 0)
        {
            key += "-" + m_subParam;

            if (m_thirdParam != 0)
            {
                key += "-" + m_thirdParam;
            }
        }

        return key;
    }
}

/// <summary>
/// 跳转：抽象类
/// </summary>
public abstract class ItemTips_jump
{
    public abstract string Jump();

    public ItemTips_jump(ItemTips_jumpData jumpData, UIFlag targetFlag)
    {
        JumpData = jumpData;
        TargetUIFlag = targetFlag;
    }

    /// <summary>
    /// 跳转类型
    /// </summary>
    public EItemTips_jump JumpType
    {
        get
        {
            // None when no data is attached.
            return JumpData != null ? JumpData.m_target : EItemTips_jump.None;
        }
    }

    /// <summary>
    /// 目标UI枚举值
    /// </summary>
    public UIFlag TargetUIFlag { get; private set; }

    /// <summary>
    /// 跳转数据
    /// </summary>
    public ItemTips_jumpData JumpData { get; private set; }

    /// <summary>
    /// 跳转到目标
    /// </summary>
    protected void OpenTarget(object exData)
    {
        OpenOtherUI(exData);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    private void OpenOtherUI(object exData)
    {
        if (JumpData == null)
        {
            return;
        }

        // 需要先隐藏的界面
        if (JumpData.m_hideWnd != null)
        {
            UIFlag flag = UIFlag.none;
            for (int i = 0; i < JumpData.m_hideWnd.Length; i++)
            {
                flag = JumpData.m_hideWnd[i];
                // Only windows that are showing right now are hidden; the others in the array are
                // left alone.
                if (UIMgr.IsUIShowing(flag))
                {
                    UIMgr.HideUI(flag);
                }
            }
        }

        // The target window opens after the hides, with the extra data and the previous window
        // recorded in the jump data.
        UIMgr.ShowUISync(TargetUIFlag, UIFlag.none, exData, JumpData.m_preWnd);
    }

    public static ItemTips_jump CreateJumpControl(ItemTips_jumpData jumpData)
    {
        ItemTips_jump jump = null;
        if (jumpData != null)
        {
            switch (jumpData.m_target)
            {
                case EItemTips_jump.Mall:
                    jump = new ItemTips_jumpMall(jumpData);
                    break;
                case EItemTips_jump.Activity:
                    jump = new ItemTips_jumpActivity(jumpData);
                    break;
                // Other target types get no control, and their rows ignore clicks.
                default:
                    break;
            }
        }

        return jump;
    }
}

/// <summary>
/// 跳转商城
/// </summary>
public class ItemTips_jumpMall : ItemTips_jump
{
    public ItemTips_jumpMall(ItemTips_jumpData jumpData)
        : base(jumpData, UIFlag.ui_mall)
    {

    }

    public override string Jump()
    {
        // The mall needs no extra data, and this jump always reports no error.
        OpenTarget(null);

        return null;
    }
}

/// <summary>
/// 跳转活动
/// </summary>
public class ItemTips_jumpActivity : ItemTips_jump
{
    public ItemTips_jumpActivity(ItemTips_jumpData jumpData)
        : base(jumpData, UIFlag.ui_activitycenter)
    {

    }

    public override string Jump()
    {
        string error = null;
        ActCenWndParam actParam = null;
        if (AllActivityData.m_AllActList != null)
        {
            foreach (var actData in AllActivityData.m_AllActList)
            {
                // The byte cast keeps only the low 8 bits of the sub parameter, so 257 would match
                // activity type 1.
                if (actData != null && actData.m_ActivityType == (byte)JumpData.m_subParam)
                {
                    actParam = new ActCenWndParam();
                    actParam.m_ActType = (byte)JumpData.m_subParam;

                    break;
                }
            }

            if (actParam == null)
            {
                // A missing activity list and no activity of that type both give the same error
                // key, and no window is opened.
                error = "itemJumpError_activityInvalid";
            }
        }
        else
        {
            error = "itemJumpError_activityInvalid";
        }

        if (string.IsNullOrEmpty(error))
        {
            OpenTarget(actParam);
        }

        return error;
    }
}
