/*
 * Controls the decorations on an entry button: a particle effect built from a prefab, a "new"
 * marker, a red-point badge with an optional count, and a group of child objects toggled together.
 * Start creates the particle system hidden and hides the count label, so callers turn them on
 * through PlayParticle and ShowRedPoint.
 */
using UnityEngine;

/// <summary>
/// 入口按钮显示UI设置
/// </summary>
public class ShowEffectControl : MonoBehaviour {
    /// <summary>
    /// 特效类
    /// </summary>
    [SerializeField]
    private CreatePrefab m_ParticleObj;

    /// <summary>
    /// 新的类型
    /// </summary>
    [SerializeField]
    private GameObject m_NewSprite;

    /// <summary>
    /// 提示数量的物体
    /// </summary>
    [SerializeField]
    private GameObject m_TipNumObject;

    /// <summary>
    /// 提示数量数字
    /// </summary>
    [SerializeField]
    private UILabel m_TipNumLabel;

    /// <summary>
    /// 关闭时需要隐藏的物体
    /// </summary>
    [SerializeField]
    private GameObject[] m_ChildObj;
    private ParticleSystem m_ParticleSystem;

    void Start() {
        if (m_ParticleObj != null) {
            // Created once at Start; if there is no prefab or creation returns null, PlayParticle
            // does nothing.
            m_ParticleSystem = m_ParticleObj.CreateItemPrefab<ParticleSystem>();
            if (m_ParticleSystem != null) {
                m_ParticleSystem.gameObject.SetActive(false);
            }
        }

        if (m_TipNumLabel != null) {
            m_TipNumLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 播放粒子特效
    /// </summary>
    /// <param name="needPlay"></param>
    public void PlayParticle(bool needPlay) {
        if (m_ParticleSystem != null) {
            m_ParticleSystem.gameObject.SetActive(needPlay);

            if (needPlay) {
                // Passing true includes child particle systems.
                m_ParticleSystem.Play(true);
            } else {
                m_ParticleSystem.Stop(true);
                // Clearing removes particles already emitted, so the next Play starts from empty.
                m_ParticleSystem.Clear(true);
            }
        }
    }

    /// <summary>
    /// 展示红点
    /// </summary>
    /// <param name="count"></param>
    public void ShowRedPoint(int count, bool isShowNum) {
        if (m_TipNumObject != null) {
            // The badge shows for any positive count; for zero or less it is hidden and the label
            // is left as before.
            m_TipNumObject.SetActive(count > 0);
        }
        
        if (m_TipNumLabel != null && count > 0) {
            // The number shows only when isShowNum is set and the count is above 1. For example, a
            // count of 1 gives a plain dot, and a count of 150 shows "99".
            m_TipNumLabel.gameObject.SetActive(isShowNum && count > 1);
            string num = count.ToString();
            if (count > 99) {
                num = 99.ToString();
            } else if (count < 1) {
                num = string.Empty;
            }

            m_TipNumLabel.text = num;
        }
    }

    /// <summary>
    /// 展示红点 无数量
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowRedPoint(bool isShow) {
        // Toggles the badge only; the count label keeps its current text and visibility.
        if (m_TipNumObject != null) {
            m_TipNumObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 打开入口的new
    /// </summary>
    /// <param name="isNew"></param>
    public void OpenNewSprite(bool isNew) {
        if (m_NewSprite != null) {
            m_NewSprite.SetActive(isNew);
        }
    }

    /// <summary>
    /// Sets every object in m_ChildObj to the same active state.
    /// </summary>
    public void IsOpenChildObj(bool open) {
        if (m_ChildObj != null) {
            for (int i = 0; i < m_ChildObj.Length; i++) {
                m_ChildObj[i].SetActive(open);
            }
        }
    }
}
