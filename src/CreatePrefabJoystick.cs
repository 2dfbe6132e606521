/*
 * Builds the joystick UI either through the base prefab creation or through a separate older
 * creator, chosen by IsNew, then hands the joystick its UI camera.
 */
using System;
using UnityEngine;

/// <summary>
/// 虚拟摇杆创建类
/// </summary>
[Serializable]
public class CreatePrefabJoystick : CreatePrefab
{
    /// <summary>
    /// 控制组件用的是新框架或者旧框架的标示 
    /// </summary>
    public bool IsNew { set; get; }

    /// <summary>
    /// 旧创建类
    /// </summary>
    [SerializeField]
    private CreatePrefab m_PrefabOld;

    /// <summary>
    /// 摇杆界面摄像机
    /// </summary>
    [SerializeField]
    private Camera m_Camera;

    public override void CreateItemPrefab()
    {
        JoystickControl joystickCtrl = null;
        if (IsNew)
        {
            base.CreateItemPrefab();
            // m_Go is read after the base call; a null object or a missing JoystickControl ends
            // the method without calling Init.
            GameObject go = m_Go;
            if (go == null)
                return;
            joystickCtrl = go.GetComponent<JoystickControl>();
        }
        else
        {
            joystickCtrl = m_PrefabOld.CreateItemPrefab<JoystickControl>();
        }
        if (joystickCtrl == null)
            return;
        joystickCtrl.Init(m_Camera);
    }
}
