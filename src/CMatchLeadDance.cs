using UnityEngine;
using PrideLor.Client.Logic.Room;

/// <summary>
/// The lead of a match's dance: the dancer with the top mark leads the dance. A new leader takes
/// over once the current one has led for LeadHoldTime seconds, so close marks do not make the lead
/// flicker; the leading dancer's object is told OnLeadDance(true), the one it replaces (false).
/// </summary>
public class CMatchLeadDance
{
    private const float LeadHoldTime = 2.0f;

    private int mLeadPos = -1;
    private int mNextLeadPos = -1;
    private float mLeadTime;

    public void InitLead()
    {
        mLeadPos = -1;
        mNextLeadPos = -1;
        mLeadTime = 0f;
    }

    public void UpdateLead(int pos)
    {
        mNextLeadPos = pos;
    }

    public void OnUpdate(float deltaTime)
    {
        mLeadTime += deltaTime;
        if (mNextLeadPos != mLeadPos && mNextLeadPos >= 0 && (mLeadPos < 0 || mLeadTime >= LeadHoldTime))
        {
            SendLead(mLeadPos, false);
            mLeadPos = mNextLeadPos;
            mLeadTime = 0f;
            SendLead(mLeadPos, true);
        }
    }

    private static void SendLead(int pos, bool lead)
    {
        PlayerBase player = pos >= 0 ? RoomData.GetRoomPlayerByPos(pos) : null;
        if (player != null)
        {
            player.gameObject.SendMessage("OnLeadDance", lead, SendMessageOptions.DontRequireReceiver);
        }
    }
}
