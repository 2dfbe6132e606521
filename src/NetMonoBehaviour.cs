/*
 * Unity component base that ties a network message observer to the object's lifecycle, switching
 * it on and off in OnEnable and OnDisable.
 */
using PrideLor.Client.Network;
using UnityEngine;

public class NetMonoBehaviour : MonoBehaviour
{
    private NetMsgObserver m_NetObserver = new NetMsgObserver(); //网络消息监听器

    public NetMsgObserver NetObserver { get { return m_NetObserver; } }

    protected virtual void OnEnable()
    {
        m_NetObserver.Enable();
    }

    protected virtual void OnDisable()
    {
        m_NetObserver.Disable();
    }

    /// <summary>
    /// 当游戏被关闭的时候 清除
    /// </summary>
    protected virtual void OnDestroy()
    {
        m_NetObserver.ClearNetMsgProcessor();
        // After this, NetObserver returns null, so subclasses overriding OnDestroy must use it
        // before calling the base method.
        m_NetObserver = null;
    }
}
