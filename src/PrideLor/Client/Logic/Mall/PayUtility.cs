// Written from its callers: the check the game makes before it sends a purchase, not the
// platform billing (PCommonLogic stands in for that and pays nothing).
// It only compares a price with the player's balances, currency by currency; when a balance is
// short it answers unpaid (the caller's recharge prompt, or a not-enough tip), and nothing is
// charged, credited or bought here: a purchase completes only on the server's reply.
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    public static class PayUtility
    {
        /// <summary>
        /// Calls payCB with price when have covers it in each of the three currencies, else chargeCB.
        /// </summary>
        public static void OnPayOff(IPayInfo price, IPayInfo have, Callback chargeCB, CallBKWithData payCB)
        {
            if (price == null || have == null)
            {
                return;
            }
            if (have.PriceM < price.PriceM || have.PriceG < price.PriceG || have.PriceMbind < price.PriceMbind)
            {
                if (chargeCB != null)
                {
                    chargeCB();
                }
            }
            else if (payCB != null)
            {
                payCB(price);
            }
        }

        /// <summary>
        /// As above, against the main player's balances.
        /// </summary>
        public static void OnPayOff(IPayInfo price, Callback chargeCB, CallBKWithData payCB)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null)
            {
                OnPayOff(price, new PayInfo(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind), chargeCB, payCB);
            }
        }

        public static void OnPayOff(PayParam param)
        {
            if (param != null)
            {
                OnPayOff(param.m_PayInfo, param.m_ChargeCB, param.m_BuyGoodsCB);
            }
        }

        public static void CheckMoney(byte moneyType, PlayerAttr attr, uint cost, Callback chargeCB, Callback okCB, string mbindTips = null, string goldTips = null)
        {
            CheckMoneyNoTranslate(moneyType, attr, cost, chargeCB, okCB, mbindTips, goldTips);
        }

        /// <summary>
        /// moneyType is a Money_Type. Only M can be recharged: a short M calls chargeCB, a short
        /// bound M or gold shows its tip.
        /// </summary>
        public static void CheckMoneyNoTranslate(byte moneyType, PlayerAttr attr, uint cost, Callback chargeCB, Callback okCB, string mbindTips = null, string goldTips = null)
        {
            if (attr == null)
            {
                return;
            }
            uint have = cost;
            string tips = null;
            switch ((Money_Type)moneyType)
            {
                case Money_Type.MB:
                    have = attr.Pt;
                    break;
                case Money_Type.MBbind:
                    have = attr.PtBind;
                    tips = mbindTips;
                    break;
                case Money_Type.GoldCoin:
                    have = attr.Money;
                    tips = goldTips;
                    break;
            }
            if (have >= cost)
            {
                if (okCB != null)
                {
                    okCB();
                }
            }
            else if (tips != null)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips));
            }
            else if (chargeCB != null)
            {
                chargeCB();
            }
        }

        public static string GetPayShowTips(Money_Type type, int cost)
        {
            return cost + SystemTips.GetTipsContent(CommonFunc.GetMoneyName(type));
        }
    }
}
