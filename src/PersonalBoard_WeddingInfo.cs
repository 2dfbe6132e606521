/*
 * Fills the couple section of a personal board: the two names placed left or right by a derived
 * role, the couple and wedding dates, intimacy, two board textures and the icon of the equipped
 * wedding ring. InitWeddingInfo sets the labels, restarts the InitWedding coroutine that loads the
 * two board textures one after the other, then refreshes the ring. ClearWeddingInfo stops
 * coroutines, releases the ring icon and hides the ring list. ClearWeddingTex separately drops the
 * board textures, which otherwise stay cached between opens. The ring icon loads through
 * IconLoader with LoadRingTexFin as the callback, and m_nRingType and m_strRingTexName record what
 * is shown so the same ring is not requested twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Couple;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Wedding;

public class PersonalBoard_WeddingInfo : MonoBehaviour
{
    #region Variable
        
    // Obj
    [SerializeField]
    PersonalBoard_BoardControl m_BoardControl;
    [SerializeField]
    PersonalBoard_WeddingRingControl m_RingControl;

    [SerializeField] GameObject m_GoExtra;
    [SerializeField] UILabel m_LabelLeftName;
    [SerializeField] UILabel m_LabelRightName;
    [SerializeField] UILabel m_LabelIntimacy;
    [SerializeField] UILabel m_LabelCoupleDate;
    [SerializeField] UILabel m_LabelWeddingDate;

    [SerializeField] UILabel m_BlessValue;
    [SerializeField] UILabel m_RankValue;
    [SerializeField] UILabel m_LoveMedal;

    [SerializeField] UITexture m_TextureRing;
    [SerializeField] GameObject m_LoadingTexture;

    [SerializeField] UITexture m_TextureBack;
    [SerializeField] GameObject m_LoadingTextureBack;

    [SerializeField] UITexture m_TextureRight;
    [SerializeField] GameObject m_LoadingTextureRight;

    // Val
    bool m_bLoadTexture = false;
    /// <summary>
    /// Names of the two board textures loaded and released through UIWndLoader by InitWedding and
    /// ClearWeddingTex.
    /// </summary>
    string m_strBackTextureName = "grxx_ql";
    string m_strRightTextureName = "grxx_xy";
    /// <summary>
    /// Empty until LoadRingTexFin records the icon key; ReleaseRing only releases when this is set.
    /// </summary>
    string m_strRingTexName = string.Empty;
    /// <summary>
    /// Item type of the ring currently shown; 0 means none, which forces RefreshRing to load.
    /// </summary>
    uint m_nRingType = 0;
    WeddingBlessCardInfo m_BlessCardInfo = null;

    #endregion

    #region Function
        
    public void InitWeddingInfo()
    {
        m_GoExtra.SetActive(true);
        m_BlessCardInfo = BlessCardData.m_BlessCardInfo;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            // A Male result puts the player's own name on the right and the partner's on the left;
            // Female swaps them. Any other value leaves both labels unchanged.
            Sex_Type nsex = GetPlayerSexType(mainPlayer);
            if (nsex == Sex_Type.Male)
            {
                m_LabelRightName.text = mainPlayer.RoleAttr.RoleName;
                m_LabelLeftName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
            }
            else if (nsex == Sex_Type.Female)
            {
                m_LabelRightName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
                m_LabelLeftName.text = mainPlayer.RoleAttr.RoleName;
            }
        }
        // The stored date is converted by CommonFunc from a 1970-based unsigned value and shown as
        // year-month-day.
        m_LabelCoupleDate.text = CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            m_LabelWeddingDate.text = CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
        }
        else
        {
            // A couple that is not married shows dashes in place of a wedding date.
            m_LabelWeddingDate.text = "-----";
        }
        m_LabelIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString();
        // InitWedding is stopped by name before it is restarted, so repeated calls never run two
        // loaders at once. The string overload is needed here because StopCoroutine by name only
        // stops coroutines started by name.
        StopCoroutine("InitWedding");
        StartCoroutine("InitWedding");

        RefreshRing();
    }

    public void ClearWeddingInfo()
    {
        m_GoExtra.SetActive(false);

        // This also ends an InitWedding that is still loading. Textures already assigned stay
        // until ClearWeddingTex.
        StopAllCoroutines();
        ReleaseRing();
        m_RingControl.OnHideRingList();
    }

    public void ClearWeddingTex()
    {
        // Resetting the flag makes the next InitWedding load both textures again.
        m_bLoadTexture = false;
        m_TextureBack.mainTexture = null;
        m_TextureBack.gameObject.SetActive(false);
        m_TextureRight.mainTexture = null;
        m_TextureRight.gameObject.SetActive(false);

        UIWndLoader.ReleaseTexture(m_strBackTextureName);
        UIWndLoader.ReleaseTexture(m_strRightTextureName);
    }

    /// <summary>
    /// The textures load in a fixed order, back then right. LoadTexture's enumerator is stepped by
    /// hand, yielding one frame per step, and each loading indicator is hidden once its own texture
    /// has finished.
    /// </summary>
    IEnumerator InitWedding()
    {
        IEnumerator itor = null;
        // Once both textures have loaded this does nothing, so the textures stay cached across
        // opens until ClearWeddingTex.
        if (!m_bLoadTexture)
        {
            m_LoadingTextureBack.SetActive(true);
            m_LoadingTextureRight.SetActive(true);
            itor = LoadTexture(m_TextureBack, m_strBackTextureName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_LoadingTextureBack.SetActive(false);
            itor = LoadTexture(m_TextureRight, m_strRightTextureName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_LoadingTextureRight.SetActive(false);
            // If either texture failed to load, the flag stays false and the next open retries
            // both.
            m_bLoadTexture = m_TextureBack.mainTexture != null && m_TextureRight.mainTexture != null;
        }
    }

    /// <summary>
    /// Runs UIWndLoader's loader to completion, then reads the texture from the loader. An empty
    /// name does nothing, and a missing texture leaves the target as it was.
    /// </summary>
    IEnumerator LoadTexture(UITexture tex, string texName)
    {
        if (!string.IsNullOrEmpty(texName))
        {
            IEnumerator itor = null;
            itor = UIWndLoader.LoadTexture(texName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tempTex = UIWndLoader.GetTexture(texName);
            if (tempTex != null)
            {
                // The shared loaded flag is set by InitWedding only once both textures are present.
                tex.gameObject.SetActive(true);
                tex.mainTexture = tempTex;
            }
        }
    }

    void RefreshRing()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleItem != null)
        {
            CEquipItem equipItem = (CEquipItem)mainPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
            if (equipItem != null)
            {
                // A reload happens only when nothing is shown yet or the equipped ring's type
                // differs. For example, if type 5 is shown and type 5 is still equipped, nothing
                // is done.
                if (m_nRingType == 0 || m_nRingType != equipItem.ItemInfo.m_nType)
                {
                    // The old icon is released first, which returns its reference and callback
                    // before the new request starts.
                    ReleaseRing();
                    m_nRingType = equipItem.ItemInfo.m_nType;
                    string strIcon = equipItem.m_ItemInfo.m_strIcon;
                    m_TextureRing.gameObject.SetActive(false);
                    m_LoadingTexture.SetActive(true);
                    // The loading indicator stays visible until LoadRingTexFin runs with the icon
                    // key.
                    IconLoader.LoadTextureAsync(strIcon, LoadRingTexFin);
                }
            }
            else
            {
                // With no ring equipped, both the icon and the indicator are hidden.
                m_LoadingTexture.SetActive(false);
                m_TextureRing.gameObject.SetActive(false);
            }
        }
    }

    void ReleaseRing()
    {
        // Does nothing until LoadRingTexFin has recorded a key. Resetting m_nRingType to 0 makes
        // the next RefreshRing load again.
        if (!string.IsNullOrEmpty(m_strRingTexName))
        {
            IconLoader.ReleaseTexture(m_strRingTexName, LoadRingTexFin);
            m_TextureRing.mainTexture = null;
            m_TextureRing.gameObject.SetActive(false);
            m_strRingTexName = string.Empty;
            m_nRingType = 0;
        }
    }

    private void LoadRingTexFin(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        // The key is recorded even when no texture came back, so ReleaseRing still releases it
        // later.
        m_strRingTexName = strKey;
        if (tex != null)
        {
            m_TextureRing.mainTexture = tex;
            // The scale comes from CommonFunc.GetTextureScale so the icon is sized to the texture.
            m_TextureRing.transform.localScale = CommonFunc.GetTextureScale(tex);
            m_TextureRing.gameObject.SetActive(true);
        }
        else
        {
            m_TextureRing.gameObject.SetActive(false);
            Debug.Log("PersonalBoard_WeddingInfo.LoadRingTexFin, there is no texture : " + strKey);
        }
        m_LoadingTexture.SetActive(false);
    }

    #endregion

    #region NGUI
        
    private void OnClickSeparateBtn()
    {
        // The board is hidden before the separation window is opened, and only while couple info
        // exists.
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.ui_couple_separate);
        }
    }

    #endregion

    #region Common
    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        // IsBoy gives the default. When the couple info has a nonzero small role id, the role with
        // that id counts as Female and the other as Male. For example, a boy whose RoleID equals
        // m_nSmallRoleId is treated as Female, so his name goes on the left.
        Sex_Type sex = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;

        // 此处需要判断是做小还是做大
        if (CoupleData.m_HasCouple)
        {
            CoupleInfo tmp = CoupleData.m_MyCoupleInfo;
            if (tmp != null && tmp.m_nSmallRoleId != 0)
            {
                if (tmp.m_nSmallRoleId == player.RoleAttr.RoleID)
                {
                    sex = Sex_Type.Female;
                }
                else
                {
                    sex = Sex_Type.Male;
                }
            }
        }
        return sex;
    }
    #endregion
}
