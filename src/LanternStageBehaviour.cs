/*
 * Drives one stage node. Every frame it tries to register with the LanternScene on
 * m_RegisterContral until SetRegisterState(true) is called. SetStageInfo then shows the locked or
 * unlocked look and lights the earned stars. The public zone, stage and flag fields are left for
 * other code to fill in and read.
 */
using UnityEngine;

/// <summary>
/// 高能派对副本节点脚本
/// </summary>
public class LanternStageBehaviour : MonoBehaviour
{
    [SerializeField]
    GameObject		m_RegisterContral;//用于注册的副本主控对象
    bool m_bRegister = false;//副本节点是否已经注册
    [SerializeField]
    GameObject      m_GoActived;
    [SerializeField]
    GameObject      m_GoNoActive;

    [SerializeField]
    GameObject[]    m_GoArrayNumber;
    [SerializeField]
    GameObject[]    m_GoArrayStart;
    [SerializeField]
    GameObject[]    m_GoArrayStartBack;

    [SerializeField]
    Transform       m_TransCenter;

    public Transform TransCenter
    {
        get { return m_TransCenter; }
    }

    void Update()
    {
        if (m_bRegister == false)
        {//如果没有注册成功，则一直试图去注册
            // m_RegisterContral must be assigned. Until registration is marked successful,
            // GetComponent and RegisterStageItem run again every frame.
            LanternScene scene = m_RegisterContral.GetComponent<LanternScene>();
            if (scene != null)
            {
                scene.RegisterStageItem(this);
            }
        }
    }
    public void SetRegisterState(bool success)
    {
        m_bRegister = success;
    }
    public byte              m_nZone;        //所处区域
    public byte              m_nStage;       //编号
    public bool             m_bIsActived;   //是否已解锁
    public bool             m_bHasStory;    //是否有剧情
    /// <summary>
    /// m_bHasStory is only stored here and changes nothing on screen.
    /// </summary>
    public void SetStageInfo(bool isActived, byte starCount, bool hasStory)
    {
        m_bIsActived = isActived;
        m_bHasStory = hasStory;

        if (isActived)
        {
            m_GoActived.SetActive(true);
            m_GoNoActive.SetActive(false);
            for (int i = 0; i < m_GoArrayNumber.Length; i++)
            {
                m_GoArrayNumber[i].SetActive(true);
            }
            // The first starCount stars are lit and their backs hidden, and the rest show only
            // backs. With five slots and starCount 2, indices 0–1 are lit and 2–4 show backs.
            for (int i = 0; i < m_GoArrayStart.Length && i < starCount; i++)
            {
                m_GoArrayStart[i].SetActive(true);
            }
            for (int i = 0; i < m_GoArrayStartBack.Length && i < starCount; i++)
            {
                m_GoArrayStartBack[i].SetActive(false);
            }
            // When starCount is at or past the array length, these loops do not run and every star
            // stays lit.
            for (int i = starCount; i < m_GoArrayStart.Length; i++)
            {
                m_GoArrayStart[i].SetActive(false);
            }
            for (int i = starCount; i < m_GoArrayStartBack.Length; i++)
            {
                m_GoArrayStartBack[i].SetActive(true);
            }
        }
        else
        {
            // A locked stage hides the number, every star and every star back, whatever starCount
            // is.
            m_GoActived.SetActive(false);
            m_GoNoActive.SetActive(true);
            for (int i = 0; i < m_GoArrayNumber.Length; i++)
            {
                m_GoArrayNumber[i].SetActive(false);
            }
            for (int i = 0; i < m_GoArrayStart.Length; i++)
            {
                m_GoArrayStart[i].SetActive(false);
            }
            for (int i = 0; i < m_GoArrayStartBack.Length; i++)
            {
                m_GoArrayStartBack[i].SetActive(false);
            }
        }
    }
}
