/*
 * Shows and toggles the ten-times option of a lantern room. SetTenTimeInfo draws the toggle and
 * the remaining-uses count from RoomData and LanternData, and each part acts only in a lantern
 * room. OnCheckTenTime checks the turn-on case. When the option cannot be turned on, it offers a
 * purchase or a crystal trade; otherwise it asks LanternRoom_WndControl to flip the state,
 * possibly after a one-time explanation box.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Tips;

public class LanternRoom_TenTimeInfo : MonoBehaviour
{
    [SerializeField]
    private LanternRoom_WndControl m_WndControl = null;
    [SerializeField]
    private UILabel m_LabelCount = null;
    [SerializeField]
    private UISprite m_SpriteCheck = null;
    [SerializeField]
    private UISprite m_SpriteState = null;
    [SerializeField]
    private UIImageButton m_BtnState = null;

    public void SetTenTimeInfo()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            SetTenTimeState();
            SetTenTimeCount();
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    /// <summary>
    /// The host gets a button with a state sprite. Other players see only a check mark, shown when
    /// ten-times is on.
    /// </summary>
    public void SetTenTimeState()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            if (RoomData.IsHost)
            {
                m_SpriteCheck.gameObject.SetActive(false);
                m_BtnState.gameObject.SetActive(true);
                m_SpriteState.gameObject.SetActive(RoomData.IsTenTimes);
            }
            else
            {
                m_SpriteCheck.gameObject.SetActive(RoomData.IsTenTimes);
                m_BtnState.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    public void SetTenTimeCount()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            // Free uses take precedence: any free use shows the free text instead of the paid
            // count.
            if (LanternData.m_nFreeTenTimeCount > 0)
            {
                m_LabelCount.text = SystemTips.GetTipsContent("LanternTenTimeFree");
            }
            else
            {
                m_LabelCount.text = LanternData.m_nTenTimeCount.ToString();
            }
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    /// <summary>
    /// Only turning the option on is checked; turning it off goes straight to the confirmation
    /// step. Turning on needs a free or paid use and at least ten times the room's crystal cost, so
    /// CrystalNeed 5 requires 50 crystals.
    /// </summary>
    void OnCheckTenTime()
    {
        ushort nCrystalNeed = (ushort)(RoomData.CrystalNeed * 10);
        string strTips = null;
        bool isOk = true;
        if (!RoomData.IsTenTimes)
        {
            // Running out of uses is reported before running short of crystals, and each failure
            // offers its own yes/no follow-up.
            if (LanternData.m_nFreeTenTimeCount <= 0 && LanternData.m_nTenTimeCount <= 0)
            {
                isOk = false;
                strTips = SystemTips.GetTipsContent("LanternTenTimeNoChance");
                TipsBoxMgr.ShowYesNoTipsBox(strTips, OnClickBuyTenTimeBtn);
            }
            else if (LanternData.m_CurCrystalCount < nCrystalNeed)
            {
                isOk = false;
                strTips = SystemTips.GetTipsContent("LanternTenTimeNoVit");
                TipsBoxMgr.ShowYesNoTipsBox(strTips, DoButCrystal);
            }
        }

        if (isOk)
        {
            // The flag is set before the box opens, so the explanation shows once, and its OK
            // button performs the change. Later toggles apply at once.
            if (!LanternData.m_bAlredyShowTips)
            {
                LanternData.m_bAlredyShowTips = true;
                strTips = SystemTips.GetTipsContent("LanternTenTimeTips");
                TipsBoxMgr.ShowOKTipsBox(strTips, DoChangeTenTimeState);
            }
            else
            {
                DoChangeTenTimeState();
            }
        }
    }

    private void DoChangeTenTimeState()
    {
        // Requests the inverse of the current RoomData state; the display is not changed here.
        m_WndControl.ChangeTenTimeState(!RoomData.IsTenTimes);
    }

    private void OnClickBuyTenTimeBtn()
    {
        m_WndControl.ShowTenTimeTrade();
    }

    private void DoButCrystal()
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade, null);
    }
}
