/*
 * Runs the panel where the player gives items or spends currencies to raise one idol's favor, and
 * shows that idol's hearts and progress bar through the nested FavorInfo. OnShowUI resets the
 * selection, subscribes RefreshFavor to the idol list's sync event and fills the grid with the
 * idol's item or currency options; OnHideUI removes that subscription and releases the head icon.
 * UpdateSelect keeps a running favor total that enables the gift button. A click builds a summary
 * for a yes/no box, DoSecondCheck warns when the total exceeds what the idol can still take, and
 * the request is then sent with a wait on its reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_IdolGift : MonoBehaviour
{
    /// <summary>
    /// 定义礼物UI
    /// </summary>
    [Serializable]
    public class FavorInfo
    {
        [SerializeField]
        private UILabel m_LblLikeStarNum;

        [SerializeField]
        private UILabel m_LblLikeValue;

        [SerializeField]
        private UISprite m_SprLideSlider;

        [SerializeField]
        private GameObject m_EffectNode;

        private DanceGroupIdolInfo m_IdolData;

        public void OnShowUI(DanceGroupIdolInfo idolData, CDanceGroupIdolInfo idolInfo)
        {
            // The effect plays only when AddupHeartNum has risen since the previous call; on first
            // use, or after OnHide, m_IdolData is null and the effect stays off.
            UIUtils.SetActive(m_EffectNode, m_IdolData == null ? false : m_IdolData.AddupHeartNum < idolData.AddupHeartNum);

            m_IdolData = idolData;

            UIUtils.LabelShow(m_LblLikeStarNum, m_IdolData.CurrentHeratNum.ToString());

            if (idolInfo != null)
            {
                float sliderValue = 1f;

                // At the configured maximum, the label shows the max tip and the bar stays full.
                if (idolInfo.MaxHeart == m_IdolData.AddupHeartNum)
                {
                    UIUtils.LabelShow(m_LblLikeValue, SystemTips.GetTipsContent("DanceGroup_IdolFavorMaxTips"));
                }
                else
                {
                    // Favor needed for the next heart: with AddupHeartNum 0 it asks for heart 1,
                    // and with 2 it asks for heart 3. If FavorValue is 30 and heart 3 needs 120,
                    // the label reads 30/120 and the fill is 0.25; a zero requirement leaves the
                    // fill at 1.
                    float nextValue = idolInfo.GetFavorByHeartNum((ushort)(m_IdolData.AddupHeartNum == 0 ? 1 : (m_IdolData.AddupHeartNum + 1)));

                    if (nextValue != 0)
                    {
                        sliderValue = (float)m_IdolData.FavorValue / nextValue;
                    }

                    UIUtils.LabelShow(m_LblLikeValue, m_IdolData.FavorValue + string.Intern("/") + nextValue);


                }
              
                if (m_SprLideSlider != null)
                {
                    m_SprLideSlider.fillAmount = sliderValue;
                }
            }
        }

        /// <summary>
        /// Forgets the last shown data, so the next OnShowUI plays no gain effect.
        /// </summary>
        public void OnHide()
        {
            m_IdolData = null;
        }
    }

    [SerializeField]
    private UILabel m_LblTitle;

    [SerializeField]   
    private UITexture m_TexHeadIcon;

    [SerializeField]
    private UILabel m_LblNPCName;

    [SerializeField]
    private MyDanceGroupUI_IdolGift.FavorInfo m_FavorInfo;

    [SerializeField]
    private GameObject m_MaxFavorTips;

    [SerializeField]
    private GameObject m_PreBtn;

    [SerializeField]
    private GameObject m_NextBtn;

    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private UILabel m_LblGiftDescription;

    [SerializeField]
    private UILabel m_LblGiftNum;

    [SerializeField]
    private UILabel m_LblBtnName;

    [SerializeField]
    private UIImageButton m_ImgBtnGift;

    [SerializeField]
    private MyDanceGroupUI_IdolItemUse m_ItemUse;


    /// <summary>
    /// 礼物总数
    /// </summary>
    private Dictionary<int, int> m_SelectItemDict = new Dictionary<int, int>();
    /// <summary>
    /// 偶像UI
    /// </summary>
    private MyDanceGroupUI_Idol m_IdolCtrl;

    /// <summary>
    /// 是否为送礼
    /// </summary>
    private bool m_IsDonateGift;

    /// <summary>
    /// Name of the loaded head texture, kept so that OnHideUI can release it with the same callback
    /// it was loaded with.
    /// </summary>
    private string m_HeadIcon;

    /// <summary>
    /// 偶像数据
    /// </summary>
    private DanceGroupIdolInfo m_IdolData;

    /// <summary>
    /// NPC偶像信息
    /// </summary>
    private CDanceGroupIdolInfo m_IdolInfo;

    /// <summary>
    /// NPC配置
    /// </summary>
    private CNPCData m_NPCData;

    /// <summary>
    /// Favor the current selection would add, kept in step by UpdateSelect and reset on each
    /// OnShowUI.
    /// </summary>
    private int m_nTotalFavor = 0;

    /// <summary>
    /// 更新界面
    /// </summary>
    /// <param name="isDonateGift"></param>
    /// <param name="idolData"></param>
    public void OnShowUI(bool isDonateGift, MyDanceGroupUI_Idol idolCtrl, DanceGroupIdolInfo idolData)
    {
        gameObject.SetActive(true);

        m_SelectItemDict.Clear();
        m_nTotalFavor = 0;
        m_IsDonateGift = isDonateGift;
        m_IdolCtrl = idolCtrl;
        // Paired with the removal in OnHideUI; while it is subscribed, pushed updates for this
        // idol redraw the favor bar.
        m_IdolCtrl.m_SyncIdolEvent += RefreshFavor;

        m_IdolData = idolData;

        m_NPCData = StaticData.LWStarDataMgr.GetNPCData(idolData.IdolID);
        if (m_NPCData != null)
        {
            m_HeadIcon = m_NPCData.NPCHead;

            UIUtils.LabelShow(m_LblNPCName, m_NPCData.NpcName);

            if (!string.IsNullOrEmpty(m_HeadIcon))
            {
                // Loaded asynchronously; the icon stays hidden until LoadHeadIconFinished receives
                // a texture.
                ExtraLoader.LoadExtraTextureAsync(m_HeadIcon, LoadHeadIconFinished);
            }
        }

        m_IdolInfo = StaticData.LWStarDataMgr.GetDanceGroupInfo(idolData.IdolID);

        // Without the idol's configuration, the favor bar and gift grid are left unfilled.
        // Donations list the configured item ids and support lists the configured currency ids.
        if (m_IdolInfo != null)
        {
            if (m_FavorInfo != null)
            {
                m_FavorInfo.OnShowUI(idolData, m_IdolInfo);
            }

            //增加礼物列表item
            AddGridData(isDonateGift, isDonateGift ? new List<uint>(m_IdolInfo.ItemFavor.Keys) : new List<uint>(m_IdolInfo.CurrencyFavor.Keys));
        }

        UIUtils.LabelShow(m_LblTitle, SystemTips.GetTipsContent(isDonateGift ? "DanceGroup_Idol_DonateGiftTitle" : "DanceGroup_Idol_SupportTitle"));
        UIUtils.LabelShow(m_LblBtnName, SystemTips.GetTipsContent(isDonateGift ? "DanceGroup_Idol_DonateBtnName" : "DanceGroup_Idol_SupportBtnName"));
        UIUtils.LabelShow(m_LblGiftDescription, SystemTips.GetTipsContent(isDonateGift ? "DanceGroup_Idol_DonateGiftDescription" : "DanceGroup_Idol_SupportDescription"));
        // The max tip shows once the idol is at most one heart below the cap: with MaxHeart 10, it
        // appears from AddupHeartNum 9.
        UIUtils.SetActive(m_MaxFavorTips, idolData.AddupHeartNum + 1 >= m_IdolInfo.MaxHeart);
        UIUtils.LabelShow(m_LblGiftNum, m_nTotalFavor.ToString());

        // The total was just reset to zero, so the button starts disabled until something is
        // selected.
        UIUtils.SetButtonEnable(m_ImgBtnGift, m_nTotalFavor > 0);
    }



    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void OnHideUI()
    {
        // The item-use panel, the sync subscription and the favor data are cleared even when this
        // panel is already inactive; the steps after the check run only while it is active.
        if (m_ItemUse != null)
        {
            m_ItemUse.OnHideUI();
        }

        if (m_IdolCtrl != null)
        {
            m_IdolCtrl.m_SyncIdolEvent -= RefreshFavor;
        }

        if (m_FavorInfo != null)
        {
            m_FavorInfo.OnHide();
        }

        if (!isActiveAndEnabled)
        {
            return;
        }
        UIUtils.SetActive(m_TexHeadIcon, false);
        if (!string.IsNullOrEmpty(m_HeadIcon))
        {
            ExtraLoader.ReleaseExtraTexture(m_HeadIcon, LoadHeadIconFinished);
        }
        m_HeadIcon = null;
        m_IdolCtrl = null;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取itemID选择的物品数量
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public int GetSelectCount(int itemID)
    {
        // Ids that were never offered report zero.
        if (m_SelectItemDict.ContainsKey(itemID))
        {
            return m_SelectItemDict[itemID];
        }
        return 0;
    }

    /// <summary>
    /// 改变已选择物品的数量
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="selectCount"></param>
    public void UpdateSelect(int itemID, int selectCount)
    {
        // selectCount is the new absolute count for the id, so only the change is added to the
        // total. Going from 2 to 5 of something worth 10 favor each adds 30, and going back down
        // to 2 subtracts 30. An id not yet in the dictionary counts in full.
        int totalFavor = selectCount;

        if (m_SelectItemDict.ContainsKey(itemID))
        {
            totalFavor = selectCount - m_SelectItemDict[itemID];
        }

        if (m_IdolInfo != null)
        {
            // Currency ids are stored negated, so the favor rate is looked up by the absolute id.
            m_nTotalFavor += m_IdolInfo.GetAddFavorByID((uint)Mathf.Abs(itemID)) * totalFavor;
        }

        m_SelectItemDict[itemID] = selectCount;

        UIUtils.LabelShow(m_LblGiftNum, m_nTotalFavor.ToString());

        UIUtils.SetButtonEnable(m_ImgBtnGift, m_nTotalFavor > 0);
    }

    /// <summary>
    /// 赠送礼物返回处理
    /// </summary>
    /// <param name="msg"></param>
    public void OnSendGiftRes(GameMsgBase msg)
    {
        GameMsg_S2C_SendGiftIdolRes rcvMsg = msg as GameMsg_S2C_SendGiftIdolRes;

        if (rcvMsg != null)
        {
            // On success, the tip for code 0 is given the idol's name and the favor gained, and
            // the panel closes; any other code shows the tip keyed by that code and leaves the
            // panel open.
            if (rcvMsg.m_nError == 0)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("DanceGroup_DonateGift_Error_" + rcvMsg.m_nError, m_NPCData.NpcName, rcvMsg.m_nFavor));
                OnHideUI();
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("DanceGroup_DonateGift_Error_" + rcvMsg.m_nError));
            }
        }
    }
    /// <summary>
    /// 支持偶像返回处理
    /// </summary>
    /// <param name="msg"></param>
    public void OnSupportRes(GameMsgBase msg)
    {
        GameMsg_S2C_SupportIdolRes rcvMsg = msg as GameMsg_S2C_SupportIdolRes;

        if (rcvMsg != null)
        {
            // Handled the same way as OnSendGiftRes, using the support tip keys.
            if (rcvMsg.m_nError == 0)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("DanceGroup_SupportIdol_Error_" + rcvMsg.m_nError, m_NPCData.NpcName, rcvMsg.m_nFavor));
                OnHideUI();
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("DanceGroup_SupportIdol_Error_" + rcvMsg.m_nError));
            }
        }
    }

    /// <summary>
    /// 击掌返回处理
    /// </summary>
    /// <param name="msg"></param>
    public void OnShakeHandsRes(GameMsgBase msg)
    {
        GameMsg_S2C_ShakeHandsRes rcvMsg = msg as GameMsg_S2C_ShakeHandsRes;
        if (rcvMsg != null)
        {
            //击掌后偶像数据会进行推送，只需提示击掌
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("DanceGroup_ShakeHands_Error_" + rcvMsg.m_nError));
        }
    }

    /// <summary>
    /// 打开物品使用UI
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="oldCount"></param>
    /// <param name="callback"></param>
    public void OpenItemUseUI(int itemID, int totalCount, int oldCount, Callback<int> callback)
    {
        if (m_ItemUse != null)
        {
            m_ItemUse.OnShowUI(itemID, totalCount, oldCount, callback);
        }
    }

    /// <summary>
    /// 添加礼物列表数据
    /// </summary>
    /// <param name="isItem"></param>
    /// <param name="datas"></param>
    private void AddGridData(bool isItem, List<uint> datas)
    {
        if (datas != null)
        {
            int id = 0;

            for (int i = 0; i < datas.Count; i++)
            {
                // Items keep positive ids and currencies are negated, so the sign tells the two
                // kinds apart in m_SelectItemDict and in OnClickGiftBtn. Each entry starts at zero
                // selected.
                id = isItem ? (int)(datas[i]) : -(int)(datas[i]);
              

                m_SelectItemDict[id] = 0;
            }

            // The grid receives the keys in the dictionary's enumeration order, with this panel as
            // its owner.
            m_OverlappedGrid.RefreshGrid(new List<int>(m_SelectItemDict.Keys), this, null);
        }
    }

    /// <summary>
    /// 加载头像完成
    /// </summary>
    /// <param name="resName"></param>
    private void LoadHeadIconFinished(string resName)
    {
        Texture headIcon = ExtraLoader.GetExtraTexture(resName);
        // The icon is shown only when the texture exists and the target is assigned.
        if (headIcon != null && m_TexHeadIcon != null)
        {
            m_TexHeadIcon.mainTexture = headIcon;
            UIUtils.SetActive(m_TexHeadIcon, true);
        }
    }

    /// <summary>
    /// 刷新偶像好感度
    /// </summary>
    /// <param name="idolData"></param>
    private void RefreshFavor(DanceGroupIdolInfo idolData)
    {
        // Pushes are ignored while the panel is hidden and when they are for another idol.
        if (!isActiveAndEnabled)
        {
            return;
        }

        if (m_IdolData != null && idolData != null)
        {
            if (m_IdolData.IdolID == idolData.IdolID)
            {
                if (m_FavorInfo != null)
                {
                    // The favor bar is redrawn from the pushed data, while the selection and its
                    // total are kept.
                    m_FavorInfo.OnShowUI(idolData,m_IdolInfo);
                    RefreshGiftBtn();
                }
            }
        }
    }

    /// <summary>
    /// 刷新礼物
    /// </summary>
    private void RefreshGiftBtn()
    {
        UIUtils.LabelShow(m_LblGiftNum, m_nTotalFavor.ToString());

        UIUtils.SetButtonEnable(m_ImgBtnGift, m_nTotalFavor > 0);
    }


    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        OnHideUI();
    }

    /// <summary>
    /// 点击赠送或支持偶像
    /// </summary>   
    private void OnClickGiftBtn()
    {
        // One pass yields two results: idDict, which is sent to the server and holds every offered
        // id by absolute value, zero counts included, and a summary of only the chosen entries for
        // the confirmation box.
        StringBuilder builder = new StringBuilder();

        Dictionary<uint, int> idDict = new Dictionary<uint, int>();
        CItemInfo itemInfo = null;

        uint id = 0;
        int totalNum = 0;
        foreach (var item in m_SelectItemDict)
        {
            idDict[(uint)Mathf.Abs(item.Key)] = item.Value;

            //计算赠送的数量
            if (item.Value <= 0)
            {
                continue;
            }
            id = (uint)Mathf.Abs(item.Key);

            if (totalNum != 0)
            {
                builder.Append("、");
            }

            // Positive keys are items, written as name*count when the item's data is found;
            // negative keys are currencies, written as count*currency name, with the absolute key
            // used as the money type.
            if (item.Key > 0)
            {
                itemInfo = StaticData.ItemDataMgr.GetByID(id);

                if (itemInfo != null)
                {
                    builder.Append(itemInfo.m_strName);
                    builder.Append("*");
                    builder.Append(item.Value);
                }
            }
            else
            {
                builder.Append(item.Value);
                builder.Append("*");
                builder.Append(SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)(byte)Mathf.Abs(item.Key))));
            }

            totalNum++;
        }

        if (m_IsDonateGift)
        {
            // The yes/no box carries idDict as its data, which DoSecondCheck receives.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_DonateGiftTips", builder.ToString()), DoSecondCheck, idDict);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_SupportIdolTips", builder.ToString()), DoSecondCheck, idDict);
        }
    }

    private void DoSecondCheck(object data)
    {
        int addFavor = 0;

        if (m_IdolInfo != null)
        {
            // Favor still needed to reach the cap: the requirements of hearts AddupHeartNum+1
            // through MaxHeart, minus the favor already held. With AddupHeartNum 8, MaxHeart 10,
            // hearts 9 and 10 needing 100 and 150, and FavorValue 40, addFavor is 250 − 40 = 210.
            int maxFavor = 0;

            for (int i = m_IdolData.AddupHeartNum + 1; i <= m_IdolInfo.MaxHeart; i++)
            {
                maxFavor += m_IdolInfo.GetFavorByHeartNum((ushort)i);
            }

            addFavor = maxFavor - m_IdolData.FavorValue;

            // A selection worth more than that, such as 300 against 210, needs a second
            // confirmation that shows both numbers; otherwise the request goes out directly.
            // Nothing is sent when m_IdolInfo is null.
            if (m_IdolData.AddupHeartNum < m_IdolInfo.MaxHeart && m_nTotalFavor > addFavor)
            {
                if (m_IsDonateGift)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_DonateGiftAddFavorOutrideMax", addFavor, m_nTotalFavor), DoDonateGiftOk, data);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_SupportIdolAddFavorOutrideMax", addFavor, m_nTotalFavor), DoSupportIdolOK, data);
                }
            }
            else
            {
                if (m_IsDonateGift)
                {
                    DoDonateGiftOk(data);
                }
                else
                {
                    DoSupportIdolOK(data);
                }
            }
        }
    }
    private void DoDonateGiftOk(object data)
    {
        // The reply reaches OnSendGiftRes through the idol list's handler; the wait is keyed to
        // that response type.
        NetworkMgr.SendMsg(new GameMsg_C2S_SendGiftToIdol() { m_nIdolID = m_IdolData.IdolID, m_dictGift = (Dictionary<uint, int>)data });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendGiftToIdolRes);
    }

    private void DoSupportIdolOK(object data)
    {
        // Same as DoDonateGiftOk, but for the support request and its response.
        NetworkMgr.SendMsg(new GameMsg_C2S_SupportIdol() { m_nIdolID = m_IdolData.IdolID, m_dictGift = (Dictionary<uint, int>)data });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SupportIdolRes);
    }
}
