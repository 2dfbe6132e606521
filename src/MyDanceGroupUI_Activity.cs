/*
 * Shows the group's star activity from MyDanceGroupData.m_activityInfo. InitActivity either asks
 * for the data through m_Control or fills the packet items and star resource items, pairing them
 * by index with the stars sorted by level, then calls ResetPower. ResetPower writes the power and
 * adds left, and passes the power to each packet item. The add, open and close buttons only send
 * requests through m_Control. Replies come back through methods such as AddPowerNotify and
 * OpenPacket.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The group's star activity: the members add power (normal, money or M coin, each a number of
/// times a day) until a star level is reached, and each star's packet can be opened once.
/// </summary>
public class MyDanceGroupUI_Activity : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private DanceGroupHanllUI_ActivityPacketItem[] m_PacketItems = null;
    [SerializeField]
    private DanceGroupHanllUI_ActivityStarResItem[] m_StarResItems = null;
    [SerializeField]
    private UILabel m_LabelPower = null;
    [SerializeField]
    private UILabel m_LabelNormalCount = null;
    [SerializeField]
    private UILabel m_LabelMoneyCount = null;
    [SerializeField]
    private UILabel m_LabelMCoinCount = null;
    [SerializeField]
    private UILabel m_LabelRule = null;
    [SerializeField]
    private UILabel m_LabelNotify = null;

    /// <summary>
    /// With bRequest the activity is asked for (InitActivity(false) follows on the reply); else
    /// it is shown as MyDanceGroupData holds it.
    /// </summary>
    public void InitActivity(bool bRequest)
    {
        if (bRequest)
        {
            // Returning here shows nothing now; the reply is expected to call InitActivity(false).
            m_Control.RequestDanceGroupActivityStarGetInfo();
            return;
        }
        DanceGroupActivityInfo info = MyDanceGroupData.m_activityInfo;
        // The map's values are copied into a list because dictionary order is not defined; the
        // sort makes item i the i-th lowest star level.
        List<DanceGroupActivityStarBaseInfo> stars = new List<DanceGroupActivityStarBaseInfo>(info.m_starBaseInfoList.Values);
        stars.Sort((x, y) => x.m_nStarLevel.CompareTo(y.m_nStarLevel));
        // The loop stops at whichever is shorter, the items or the stars; items past the star
        // count keep what they showed before.
        for (int i = 0; i < m_PacketItems.Length && i < stars.Count; i++)
        {
            m_PacketItems[i].InitStarInfo(stars[i], this);
        }
        for (int i = 0; i < m_StarResItems.Length && i < stars.Count; i++)
        {
            m_StarResItems[i].SetInfo(stars[i].m_nStarLevel, this, stars[i]);
        }
        m_LabelRule.text = info.m_strRuleContent;
        ResetPower();
    }

    /// <summary>
    /// The power and the adds left of each kind (e.g. "2/5" when 3 of 5 normal adds are used).
    /// </summary>
    public void ResetPower()
    {
        DanceGroupActivityInfo info = MyDanceGroupData.m_activityInfo;
        m_LabelPower.text = info.m_nCurrentPowerValue.ToString();
        m_LabelNormalCount.text = GetLeftCount(info.m_nNormalCount, info.m_nTotalNormalCount) + "/" + info.m_nTotalNormalCount;
        m_LabelMoneyCount.text = GetLeftCount(info.m_nMoneyCount, info.m_nTotalMoneyCount) + "/" + info.m_nTotalMoneyCount;
        m_LabelMCoinCount.text = GetLeftCount(info.m_nMCoinCount, info.m_nTotalMCoinCount) + "/" + info.m_nTotalMCoinCount;
        for (int i = 0; i < m_PacketItems.Length; i++)
        {
            // Each packet item gets the current power, so it can judge its own star against it.
            m_PacketItems[i].ResetPower(info.m_nCurrentPowerValue);
        }
    }

    public static int GetLeftCount(ushort usedCount, ushort totalCount)
    {
        // The ushort operands are promoted to int, so without the guard 6 used of 5 would give -1;
        // here it gives 0, and 3 used of 5 gives 2.
        return usedCount >= totalCount ? 0 : totalCount - usedCount;
    }

    /// <summary>
    /// The first add of the day gives the activity's reward.
    /// </summary>
    public void ShowFirstLoginReward()
    {
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.DanceGroupActivityReward;
        param.m_str = string.Empty;
        param.SetReward(MyDanceGroupData.m_activityInfo.m_rewardList);
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }

    public void AddPowerNotify(GameMsg_S2C_DanceGroupActivityStarAddPowerNotify msg)
    {
        // The tip names the member who added power. ResetPower then rereads MyDanceGroupData for
        // the counts.
        m_LabelNotify.text = SystemTips.GetTipsContent("DanceGroup_ActivityAddPower", string.Empty, msg.m_strRoleName);
        ResetPower();
    }

    public void OpenPacket(ushort starLevel)
    {
        for (int i = 0; i < m_PacketItems.Length; i++)
        {
            m_PacketItems[i].ShowPacketIcon();
        }
    }

    public void OnOpenPacket(ushort starLevel)
    {
        m_Control.RequestDanceGroupActivityStarOpenPacket(starLevel);
    }

    public void ShowStarResTips(ushort starLevel)
    {
        DanceGroupActivityStarBaseInfo starInfo = null;
        // A star level that is not in the map shows no tip.
        if (MyDanceGroupData.m_activityInfo.m_starBaseInfoList.TryGetValue(starLevel, out starInfo))
        {
            TipsBoxMgr.ShowOKTipsBox(starInfo.m_strName, null);
        }
    }

    private void OnClickNormalAddBtn()
    {
        // The add kind is 0 for normal, 1 for money and 2 for M coin, matching the three count
        // labels.
        m_Control.RequestDanceGroupActivityStarAddPower(0);
    }

    private void OnClickMoneyAddBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower(1);
    }

    private void OnClickMCoinAddBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower(2);
    }

    private void OnClickCloseBtn()
    {
        // Closing only hides the panel; the activity data in MyDanceGroupData stays as it is.
        gameObject.SetActive(false);
    }
}
