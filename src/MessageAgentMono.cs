/*
 * Forwards an OnItemClick message by sending OnClick to each direct child of m_Target; children
 * without a handler are skipped.
 */
using UnityEngine;

/// <summary>
/// 代理向子项发送消息
/// </summary>
public class MessageAgentMono : MonoBehaviour
{
    //向子项发送消息的目标
    [SerializeField]
    private Transform m_Target;

    void OnItemClick()
    {
        foreach (Transform tmp in m_Target.transform)
        {
            tmp.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
