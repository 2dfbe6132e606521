/*
 * Fills one row of the match result screen for a single dancer: name, score, experience, grade
 * badge, an optional team rank badge and a row of buff icons. RefreshResult picks self or other
 * styling, copies the mark data and then calls ShowBuff. ShowBuff places icons left to right in
 * the shared m_BuffSprite and m_BuffEffect slots, sharing one running index across every source.
 * OnClickRank uses the player and mark stored by RefreshResult to ask the control for a
 * comparison.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using static PrideLor.Client.Data.StaticData;

public class MatchResultUI_Rank : MonoBehaviour {
    [SerializeField]
    private Color32 m_Color = Color.white;//颜色.
    [SerializeField]
    private MatchResultUI_Control m_Control;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelTotalPoint;
    [SerializeField]
    private UILabel m_LabelExp;
    [SerializeField]
    private UISprite m_SpriteGrade;
    [SerializeField]
    private UISprite m_SpriteSelf;
    [SerializeField]
    private UISprite m_SpriteOther;
    [SerializeField]
    private UISprite[] m_BuffSprite;
    [SerializeField]
    private UILabel[] m_BuffEffect;
    [SerializeField]
    private UIButton m_Button;
    [SerializeField]
    private UICheckboxExtern m_Checkbox;
	[SerializeField]
	private UISprite m_spriteVIPLevel;//	vip等级;

	[SerializeField]// 排名
	private UISprite m_SpriteRank;

    private RoomPlayer m_PlayerInfo;//保存的对应的舞者的信息;
    private RoomMark m_MarkInfo;//玩家的信息;
    private bool m_Self;//是否为自己的信息;
    public UICheckboxExtern RankCheckbox
    {
        get
        {
            return m_Checkbox;
        }
    }

    #region public mothod;
    /// <summary>
    /// The self row uses the serialized m_Color and a disabled button, so a player cannot compare
    /// against their own row; other rows use white text.
    /// </summary>
    public void RefreshResult(RoomPlayer playerInfo, bool isSelf)
    {        
        m_Self = isSelf;
        if (m_Self)
        {
            m_SpriteSelf.gameObject.SetActive(true);
            m_SpriteOther.gameObject.SetActive(false);
            m_Button.isEnabled = false;

            m_LabelName.color = m_Color;
            m_LabelTotalPoint.color = m_Color;
            m_LabelExp.color = m_Color;
        }
        else
        {
            m_SpriteSelf.gameObject.SetActive(false);
            m_SpriteOther.gameObject.SetActive(true);
            m_Button.isEnabled = true;

            m_LabelName.color = UnityEngine.Color.white;
            m_LabelTotalPoint.color = UnityEngine.Color.white;
            m_LabelExp.color = UnityEngine.Color.white;
        }

        m_LabelName.text = playerInfo.RoleName;
        m_PlayerInfo = playerInfo;
        m_MarkInfo = playerInfo.MarkInfo;
        m_LabelTotalPoint.text = m_MarkInfo.Mark.ToString();
        m_LabelExp.text = m_MarkInfo.Exp.ToString();
        // A grade outside D to SS leaves the previous sprite name in place, which matters when
        // rows are reused.
        if (m_MarkInfo.Grade == RoomDanceGrade.D)
        {
            m_SpriteGrade.spriteName = "pingfen_d";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.C)
        {
            m_SpriteGrade.spriteName = "pingfen_c";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.B)
        {
            m_SpriteGrade.spriteName = "pingfen_b";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.A)
        {
            m_SpriteGrade.spriteName = "pingfen_a";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.S)
        {
            m_SpriteGrade.spriteName = "pingfen_s";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.SS)
        {
            m_SpriteGrade.spriteName = "pingfen_ss";
        }
        // Resizes the badge to the chosen sprite's native pixel size.
        m_SpriteGrade.MakePixelPerfect();

        // RolePos is used to look the player up again in RoomData for fashion, transform and gene
        // data.
        ShowBuff(playerInfo.RolePos, playerInfo.IsVIP, playerInfo.VIPLevel);
    }

	/// <summary>
	/// isShow hides or shows the rank badge; isTop chooses between the first-place and second-place
	/// sprite.
	/// </summary>
	public void RefreshTeamResult( bool isTop, bool isShow )
	{
		m_SpriteRank.gameObject.SetActive( isShow );
		if ( isShow )
		{
            if (isTop)
            {
                m_SpriteRank.spriteName = "pf_diyi";
            }
            else
            {
                m_SpriteRank.spriteName = "pf_dier";
            } 
            m_SpriteRank.MakePixelPerfect();
		}
	}

    #endregion

    #region private mothod;
    /// <summary>
    /// Returns 0 when there is no player or no role attributes.
    /// </summary>
    private uint GetFashionValue(PlayerBase player)
    {
        uint value = 0;
        if (player != null && player.RoleAttr != null)
        {
            value = PrideLor.Client.Logic.FashionValue.FashionValueData.GetRoleFashionValue(player.RoleAttr.RoleID);
        }

        return value;
    }

    /// <summary>
    /// Fills slots in a fixed order: fashion bonus, transform clothing, VIP, then one slot per
    /// experience gene. With a fashion bonus, a transform item and VIP, the gene icons start at
    /// index 3.
    /// </summary>
    private void ShowBuff(int pos, bool isVip, ushort vipLev)
    {
        int currBuffIndex = 0;
        //时装值.
        PlayerBase player = RoomData.GetRoomPlayerByPos(pos);

        // The fashion icon needs both the global switch for extra fashion value and a player value
        // that qualifies for it.
        if (PrideLor.Client.Logic.FashionValue.FashionValueData.NeedAdditionFashionValue() && 
            PrideLor.Client.Logic.FashionValue.FashionValueData.HaveAdditionFashionValue(GetFashionValue(player)))
        {
            m_BuffSprite[currBuffIndex].gameObject.SetActive(true);
            m_BuffSprite[currBuffIndex].spriteName = "bs_ss";
            // Fixed size of 30 by 18 instead of the sprite's own scale.
            m_BuffSprite[currBuffIndex].transform.localScale = new Vector3(Mathf.RoundToInt(30.0f), Mathf.RoundToInt(18.0f), 1);
            ++currBuffIndex;
        }

        //变身增益.
		CClothEffectTransformInfo clothEffectTransformInfo = GetClothEffectTransformInfo(player);
		if (clothEffectTransformInfo != null)
		{
			m_BuffSprite[currBuffIndex].gameObject.SetActive(true);
			m_BuffSprite[currBuffIndex].spriteName = "bs_zhuangtai";
			m_BuffSprite[currBuffIndex].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[currBuffIndex].atlas, m_BuffSprite[currBuffIndex].spriteName);
			// Empty text because the transform icon carries no percentage.
			m_BuffEffect[currBuffIndex].text = string.Empty;

			++currBuffIndex;
		}

		// The separate VIP level sprite is shown or hidden here independently of the buff slots.
		if ( isVip )
		{
			m_spriteVIPLevel.gameObject.SetActive( true );
			string strVIPLevel = VIPData.GetVIPSpriteName(true, vipLev);
			m_spriteVIPLevel.spriteName = strVIPLevel;
			UIUtils.SetLocalScale( m_spriteVIPLevel.cachedTransform, GlobalFunc.SpriteScale( m_spriteVIPLevel.atlas, strVIPLevel ) );

			m_BuffSprite[currBuffIndex].gameObject.SetActive(true);
			m_BuffSprite[currBuffIndex].spriteName = "vip";
			m_BuffSprite[currBuffIndex].transform.localScale = GlobalFunc.SpriteScale( m_BuffSprite[currBuffIndex].atlas, m_BuffSprite[currBuffIndex].spriteName );
			m_BuffEffect[currBuffIndex].text = string.Empty;
			++currBuffIndex;
		}
		else
		{
			m_spriteVIPLevel.gameObject.SetActive( false );
		}

        if (player != null)
        {
            // Only genes that CommonFunc.IsExpGene accepts get an icon, and only while free slots
            // remain; extra genes are dropped. A gene whose nParam1 is 20 shows "20%".
            foreach (var curPair in player.RoleGene.AllGene)
            {
                if (CommonFunc.IsExpGene(curPair.Key))
                {
                    if (currBuffIndex < m_BuffSprite.Length)
                    {
                        m_BuffSprite[currBuffIndex].gameObject.SetActive(true);
                        m_BuffSprite[currBuffIndex].spriteName = "zhuangtai";
                        m_BuffSprite[currBuffIndex].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[currBuffIndex].atlas, m_BuffSprite[currBuffIndex].spriteName);
                        m_BuffEffect[currBuffIndex].text = curPair.Value.nParam1.ToString() + "%";
                        ++currBuffIndex;
                    }
                }
            }

            // Starts at the first unused slot and hides each remaining icon and clears its text.
            for (; currBuffIndex < m_BuffSprite.Length; ++currBuffIndex)
            {
                m_BuffSprite[currBuffIndex].gameObject.SetActive(false);
                m_BuffEffect[currBuffIndex].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Needs the player's item and attribute data; returns null without them or without an equipped
    /// transform-type clothing item.
    /// </summary>
    private static CClothEffectTransformInfo GetClothEffectTransformInfo(PlayerBase player)
    {
        CClothEffectTransformInfo clothEffectTransformInfo = null;
        if (player != null && player.RoleItem != null && player.RoleAttr != null)
        {
            CEquipItem equipItem = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Transform);
            if (equipItem != null)
            {
                // The item type gives a transform id, and the matching effect depends on that id
                // and the player's gender flag.
                uint transformId = TransfomrInfoMgr.GetTransformIDByItemType(equipItem.ItemInfo.m_nType);
                clothEffectTransformInfo = TransfomrInfoMgr.GetClothEffectTransformByTransformID(transformId, player.RoleAttr.IsBoy);
            }
        }

        return clothEffectTransformInfo;
    }
    #endregion
    #region ui event;
    private void OnClickRank(bool isSet)
    {
        // Only fires for another player's row, when the checkbox is being set rather than cleared,
        // and after RefreshResult has stored mark data.
        if (!m_Self && isSet && m_MarkInfo != null)
        {
            m_Control.RequestCompareWithOther(m_MarkInfo, m_PlayerInfo);
        }
    }
    #endregion
}
