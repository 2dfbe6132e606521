/*
 * One reward box in the star reward list, drawn from a LanternStarRewardInfo. A gained reward
 * shows an open box that no longer reacts to clicks. An ungained one shows a closed box that sends
 * a claim request for its index when clicked, with a highlight effect once the star count meets
 * its demand.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Lantern;

public class LanternStarRewardItem : MonoBehaviour
{
    [SerializeField]
    private UIButtonMessage m_BtnMessage         = null;
    [SerializeField]
    private UIButtonScale   m_BtnScale           = null;
    [SerializeField]
    private GameObject      m_GoEffect           = null;
    [SerializeField]
    private UISprite        m_SpriteCloseBox     = null;
    [SerializeField]
    private UISprite        m_SpriteOpenBox      = null;

    private byte            m_nRewardIndex       = 0;

    public byte RewardIndex { get { return m_nRewardIndex; } }

    public void InitRewardItem(LanternStarRewardInfo info)
    {
        // The index is kept so the list can find this item when refreshing and scrolling.
        m_nRewardIndex = info.m_RewardIndex;

        if (info.m_HasGained)
        {
            m_SpriteCloseBox.gameObject.SetActive(false);
            m_SpriteOpenBox.gameObject.SetActive(true);
            // Clearing the handler name and setting the press scale to one leaves the box with no
            // click action and no press shrink.
            m_BtnMessage.functionName = string.Empty;
            m_BtnScale.pressed        = Vector3.one;
            m_GoEffect.SetActive(false);
        }
        else
        {
            m_SpriteCloseBox.gameObject.SetActive(true);
            m_SpriteOpenBox.gameObject.SetActive(false);
            m_BtnMessage.functionName = "OnClickOpenBox";
            m_BtnScale.pressed        = new Vector3(0.75f, 0.75f, 1.0f);
            // The effect only marks the box; the click handler is set whether or not enough stars
            // are held.
            if (LanternData.m_StarCount >= info.m_StarDemanded)
            {
                m_GoEffect.SetActive(true);
            }
            else
            {
                m_GoEffect.SetActive(false);
            }
        }
    }

	/// <summary>
	/// The request is sent with no local check on stars.
	/// </summary>
	private void OnClickOpenBox()
	{
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestStarReward(){ m_RewardIndex = m_nRewardIndex});
	}
}
