/*
 * Plays an adoption CG scene. AddPlayer gives each participant's model an animation clip from a
 * serialized array and queues it as a CG animation. HandleWhite tweens the color of a UI widget
 * that must first be supplied through SetWhite; until then the white effect does nothing. StartCG
 * and FinishCG run the base behaviour, then also start the linked scene's camera transition or
 * call OnDestroyScene on the current scene when it is a ChildCGScene.
 */
using UnityEngine;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic;


/// <summary>
/// 收养CG行为脚本
/// </summary>
public class ChildCGBehaviour : SceneCGBehaviour 
{
    [SerializeField]
    CGType m_CGType;                    //收养CG类型
    [SerializeField]
    CSceneBehaviour m_SceneBehaviour;   //收养CG对应的场景
    [SerializeField]
    private AnimationClip[] m_SexClip;  //收养CG对应的角色动画

    UIWidget m_White;//使用的White控件

    TweenColor m_LastTween;

    /// <summary>
    /// 当前CG类型
    /// </summary>
    public CGType CurCGType
    {
        get { return m_CGType; }
    }

	/// <summary>
	/// 处理White效果
	/// </summary>
    protected override void HandleWhite(float duration, Color from, Color to)
    {
        if (m_White != null)
        {
            // An earlier tween is reset before a new one starts, so m_LastTween only ever tracks
            // the latest white effect.
            if (m_LastTween != null)
                m_LastTween.Reset();
            // The widget is set to the start color first because TweenColor.Begin tweens from the
            // widget's current color to the target.
            m_White.color = from;
            m_LastTween = TweenColor.Begin(m_White.gameObject, duration, to);
            m_LastTween.Play(true);
        }
    }

	/// <summary>
	/// 开始CG
	/// </summary>
    public override void StartCG()
    {
        base.StartCG();
        if (m_SceneBehaviour != null) // 进入CHILDCG摄像机渐变
            m_SceneBehaviour.CameraShowTime();
    }

	/// <summary>
	/// 设置White效果控件
	/// </summary>
    public void SetWhite(UIWidget white)
    {
        m_White = white;
    }

	/// <summary>
	/// 增加要参加CG的玩家
	/// </summary>
    /// <param name="roleBody">玩家模型对象</param>
    /// <param name="clipIndex">对应的CG动画</param>
    public void AddPlayer(GameObject roleBody, int clipIndex)
    {
        if (roleBody == null)
            return;

		//向CG播放列表添加收养CG动画
        AnimationClip clip = m_SexClip != null && m_SexClip.Length > clipIndex ? m_SexClip[clipIndex] : null;
        if (clip != null)
        {
            Animation rolebodyAnim = roleBody.GetComponent<Animation>();
            if (rolebodyAnim == null)
            {
                // The model may arrive without an Animation component, and AddClip needs one.
                rolebodyAnim = roleBody.AddComponent<Animation>();
            }
            rolebodyAnim.AddClip(clip, clip.name);
            CGAni cgAni = new CGAni();
            cgAni.m_GoTarget = roleBody;
            // The clip is stored on the model under its own name, and the queued CGAni refers to
            // it by that same name.
            cgAni.m_ClipName = clip.name;
            AddToCGAniList(cgAni);
        }
    }

	/// <summary>
	/// 结束CG 
	/// </summary>
    public override void FinishCG()
    {
        base.FinishCG();
        // The scene is only torn down when the current scene is a ChildCGScene; any other scene is
        // left alone.
        ChildCGScene scene = CommonLogicData.CurrentSceneBehaviour.CurScene as ChildCGScene;
        if (scene != null)
            scene.OnDestroyScene();
    }
}
