using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Helpers the screens share: fonts and sprite sizes, text widths, PlayMaker lookups, files and
/// analytics events.
/// </summary>
public class GlobalFunc
{
    /// <summary>
    /// The text of an exchange confirm: each item as count and name, then the gold coin, M coin
    /// and bound M coin amounts above 0, in the outer exchange tip.
    /// </summary>
    public static string GetExchangeTips(List<PrideLor.Client.Network.RewardItemElem> itemList, uint goldCoin = 0, uint mbCount = 0, uint bindMbCount = 0)
    {
        System.Text.StringBuilder tips = new System.Text.StringBuilder();
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                PrideLor.Client.Network.RewardItemElem rewardItem = itemList[i];
                PrideLor.Client.Data.Item.CItemInfo itemInfo = rewardItem != null ? PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(rewardItem.m_nItemID) : null;
                if (itemInfo != null)
                {
                    tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Exchange_TipsInner", new string[] { string.Empty, rewardItem.m_nCount.ToString(), itemInfo.m_strName }));
                    tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_DunHao"));
                }
            }
        }
        uint[] amounts = new uint[] { goldCoin, mbCount, bindMbCount };
        string[] names = new string[] { "Goods_Gold", "Goods_Mcoin", "Goods_MbindCoin" };
        for (int i = 0; i < amounts.Length; i++)
        {
            if (amounts[i] > 0)
            {
                tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowUnlockAction_MoneyColorDefine", new string[] { string.Empty, amounts[i].ToString(), PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(names[i]) }));
            }
        }
        return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Exchange_TipsOuter", new string[] { string.Empty, tips.ToString() });
    }

    /// <summary>
    /// The info card of another role, as the role-info reply carries it, opens in its window.
    /// </summary>
    public static void GetOtherPlayerInfo(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Gene.GameMsg_S2C_AskPlayInfo info = msg as PrideLor.Client.Network.Gene.GameMsg_S2C_AskPlayInfo;
        if (info != null && info.m_PlayerInfo != null)
        {
            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_infocard, info.m_PlayerInfo);
        }
    }

    /// <summary>
    /// Puts the game's font on the labels under the object. The stand-in has no font asset, so the
    /// labels keep the font they have.
    /// </summary>
    public static void SetFont(GameObject go)
    {
    }

    /// <summary>
    /// The scale that shows the sprite at its size in the atlas; one when the sprite is not there.
    /// </summary>
    public static Vector3 SpriteScale(UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite == null)
        {
            return Vector3.one;
        }
        return new Vector3(sprite.outer.width, sprite.outer.height, 1f);
    }

    /// <summary>
    /// A wide (CJK) character is fontWidth wide, any other half of that.
    /// </summary>
    public static float GetStringWidth(string text, float fontWidth)
    {
        float width = 0f;
        if (string.IsNullOrEmpty(text))
        {
            return width;
        }
        for (int i = 0; i < text.Length; ++i)
        {
            width += text[i] > 0xFF ? fontWidth : fontWidth / 2f;
        }
        return width;
    }

    /// <summary>
    /// The text cut to what fits maxWidth at fontWidth (GetStringWidth), with "..." where it was cut.
    /// </summary>
    public static string ProcessPartialText(string text, float fontWidth, float maxWidth)
    {
        if (GetStringWidth(text, fontWidth) <= maxWidth)
        {
            return text;
        }
        int length = text.Length;
        while (length > 0 && GetStringWidth(text.Substring(0, length), fontWidth) > maxWidth)
        {
            --length;
        }
        return text.Substring(0, length) + "...";
    }

    /// <summary>
    /// The size the text prints at in the game's font (GlobalValue.s_UIFont).
    /// </summary>
    public static Vector2 GetStringPrintedSize(string text, bool encoding = false)
    {
        return GlobalValue.s_UIFont.CalculatePrintedSize(text, encoding, UIFont.SymbolStyle.None);
    }

    /// <summary>
    /// Adds to the list the FSMs whose name ends with the given name.
    /// </summary>
    public static void CollectPlayMaker(PlayMakerFSM[] fsms, List<PlayMakerFSM> list, string nameEnd)
    {
        if (fsms == null || list == null)
        {
            return;
        }
        for (int i = 0; i < fsms.Length; ++i)
        {
            if (fsms[i] != null && fsms[i].FsmName != null && fsms[i].FsmName.EndsWith(nameEnd))
            {
                list.Add(fsms[i]);
            }
        }
    }

    public static bool ExistInFile(string dir, string fileName)
    {
        return File.Exists(Path.Combine(dir, fileName));
    }

    /// <summary>
    /// Counts an analytics event; the stand-in has no analytics service and logs it.
    /// </summary>
    public static void SendUmengEventName(string eventName)
    {
        Debug.Log("Analytics event " + eventName);
    }
}
