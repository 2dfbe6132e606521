/*
 * Drum button that sends presses to GuideAnimation and plays a click effect; whether it can be
 * pressed is controlled by switching its collider.
 */
using PrideLor.Client.Common;
using UnityEngine;


public class GuideDrumBeat : MonoBehaviour
{
    [SerializeField]
    private GuideAnimation m_Match;
    [SerializeField]
    private BoxCollider m_collider;
    [SerializeField]
    private PlayMakerFSM m_DrumClickEffect;
    [SerializeField]
    private UISprite m_Handle;
    

    // 点击按钮
    public UISprite Handle
    {
        get
        {
            return this.m_Handle;
        }
    }

    

    // 设置是否能点击
    public bool EnableClick
    {
        set
        {
            // GuideAnimation switches this off when preparing and closing rounds, and on for
            // rounds 2 and 3.
            this.m_collider.enabled = value;
        }
    }

    // 当被按的时候
    public void OnPress(bool bPress)
    {
        if (bPress)
        {
            // Only a press-down is sent, by message, to OnDrumBeat on the GuideAnimation object.
            this.m_Match.gameObject.SendMessage("OnDrumBeat", SendMessageOptions.DontRequireReceiver);
        }
    }

    // 播放按击动作
    public void PlayDrumBeating()
    {
        if (null != this.m_DrumClickEffect)
        {
            this.m_DrumClickEffect.SendEvent("clickeffect");
        }
    }

}
