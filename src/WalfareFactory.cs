using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;

/// <summary>
/// The welfare of each kind that the welfare window lists and the shortcut bar counts for its red
/// point, each opening its own window over the welfare window; the invitation reward first asks
/// for the inviter's info, whose reply opens its window. A kind whose window the game lacks has
/// none.
/// </summary>
public static class WalfareFactory
{
    public static IWelfare GetWalfareByType(EWelfareType type)
    {
        switch (type)
        {
            case EWelfareType.Checkin:
                return new Welfare(type, () => true, SigninData.NeedToSign, () => Open(UIFlag.ui_signin));
            case EWelfareType.CDkey:
                return new Welfare(type, () => AllActivityData.m_CDKeyInfo != null, () => false, () => Open(UIFlag.ui_activity));
            case EWelfareType.SevenDaysGifts:
                return new Welfare(type, () => AllActivityData.m_FresherRewardDataInfo.m_bIsOpen,
                    () => AllActivityData.m_FresherRewardDataInfo.UnReceivedFresherRewardCount() > 0, () => Open(UIFlag.ui_fresherreward));
            case EWelfareType.SevenDaysGole:
                return new Welfare(type, () => FresherQuestData.m_bIsOpen, () => FresherQuestData.GetUnAwardCount() > 0, () => Open(UIFlag.ui_fresherquest));
            case EWelfareType.VIP:
                return new Welfare(type, () => true,
                    () => VIPData.Instance.VIPInfo != null && VIPData.Instance.VIPInfo.m_bValid && VIPData.Instance.VIPInfo.m_bCanGetGrowth,
                    () => Open(UIFlag.ui_vip));
            case EWelfareType.MonthCard:
                return new Welfare(type, () => SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MonthCard),
                    () => (MonthCardData.m_MonthCardState == 1 || MonthCardData.m_MonthCardState == 2) && MonthCardData.m_GetGift == 0,
                    () => Open(UIFlag.ui_monthcard));
            case EWelfareType.InvitationCode:
                return new Welfare(type, () => true, () => false, RequestInviterInfo);
        }
        return null;
    }

    private static void Open(UIFlag flag)
    {
        UIMgr.ShowUISync(flag, UIFlag.ui_welfare, null, UIFlag.ui_welfare);
    }

    private static void RequestInviterInfo()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_GetInvitationInviterInfo());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, GameMsgType.MSG_S2C_GetInvitationInviterInfoFail);
    }
}
