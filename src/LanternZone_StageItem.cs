/*
 * Draws one stage node on a lantern zone map page and forwards clicks on it to the page list.
 * InitStageInfo sets the node's name, button state, earned stars and map position from a brief
 * stage info. When the window parameter says this stage was just cleared, it holds back the stars
 * so ShowStar can animate them through the PlayMaker FSM. ActivateStage enables a newly unlocked
 * node and can start the stage request through the owning LanternZone_StagePageList.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Lantern;

public class LanternZone_StageItem : DragpanelItem
{    
    [SerializeField]
    private UIImageButton m_StageBtn;
    [SerializeField]
    private UILabel m_LabelStageName;
    [SerializeField]
    private UISprite[] m_Stars;
    [SerializeField]
    private PlayMakerFSM m_FSM;

    private byte m_StageIndex;
    /// <summary>
    /// The number of stars drawn statically at init; ShowStar animates only when a higher count
    /// arrives.
    /// </summary>
    private byte m_ShowStar;

    public byte StageIndex
    {
        get { return m_StageIndex; }
    }

    private LanternZone_StagePageList m_Control;

    /// <summary>
    /// A null info returns before anything is set, leaving m_Control and m_StageIndex from any
    /// earlier use of this item.
    /// </summary>
    public void InitStageInfo(LanternZoneStageBriefInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        if (info == null)
        {
            Debug.Log("Init Stage Info Error: info is null");
            return;
        }

        m_Control = control;
        m_StageIndex = info.m_StageIndex;
        m_LabelStageName.text = info.m_StageName;
        
        int length = m_Stars.Length;
        for (int i = 0; i < length; ++i)
        {
            UISprite star = m_Stars[i];
            if (star != null)
            {
                star.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("LanternZone_StageItem InitStageInfo failed.UISprite can not be null.");
            }
        }

        if (info.m_IsActived)
        {
            m_LabelStageName.gameObject.SetActive(true);
            // The node for a newly activated stage stays disabled while the window parameter is
            // present, until ActivateStage enables it after the unlock effect.
            if(param != null && LanternData.m_NewActivedStage == info.m_StageIndex)
            {
                m_StageBtn.isEnabled = false;
            }
            else
            {
                m_StageBtn.isEnabled = true;
            }
            //FixPosition
            bool isFixPosition = param != null && param.m_CurStage == info.m_StageIndex && param.m_CurStage != param.m_NextStage && info.m_StarGained <= param.m_StarCount;
            if (isFixPosition)
            {
                m_ShowStar = 0;
            }
            else
            {
                m_ShowStar = 0;
                // Stars are drawn only for the main plot; in the other plot no stars appear and
                // m_ShowStar stays 0.
                if (LanternData.m_IsChooseMainPlot)
                {
                    int starCount = info.m_StarGained;
                    for (int i = 0; i < starCount; ++i)
                    {
                        m_Stars[i].gameObject.SetActive(true);
                        ++m_ShowStar;
                    }
                }
            }
        }
        else
        {
            m_StageBtn.isEnabled = false;
            m_LabelStageName.gameObject.SetActive(false);         
        }        
        transform.localPosition = new Vector3(info.m_Pos_x, info.m_Pos_y, 0.0f);
    }

    /// <summary>
    /// With m_ShowStar 0 and count 2 on the main plot, the FSM receives 2 and plays its ShowStar
    /// event. With no new stars, the page list is notified immediately so its move-to-next-stage
    /// chain continues.
    /// </summary>
    public void ShowStar(byte count)
    {
        if (count > m_ShowStar && LanternData.m_IsChooseMainPlot)
        {
            FsmInt starCount = m_FSM.FsmVariables.GetFsmInt("StarCount");
            starCount.Value = count;
            m_FSM.SendEvent("ShowStar");
        }
        else
        {
            FinishShowStar();
        }
    }

    public void ActivateStage(bool autoStart)
    {
        m_StageBtn.isEnabled = true;
        m_LabelStageName.gameObject.SetActive(true);
        // The new-stage marker is cleared so a later InitStageInfo enables this node's button.
        LanternData.m_NewActivedStage = 0;
        if(autoStart && m_Control != null)
        {
            m_Control.RequestStageInfo();
        }
    }

    private void FinishShowStar()
    {
        if (m_Control != null)
        {
            m_Control.FinishShowStar();
        }
    }

    private void OnClickStageBtn()
    {
        if(m_Control != null)
        {
            // The string names the page-list method to run once the stage marker reaches this
            // node.
            m_Control.ClickStageItem(m_StageIndex, "RequestStageInfo");
        }
    }
}
