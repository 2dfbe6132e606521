/*
 * Drives time-based callbacks from the game's unix clock. It supports a per-second delegate that
 * receives the current second, and one-shot callbacks keyed by the second at which they fire.
 * OnUpdate works only when m_Enable is set, which CheckEnable recomputes after each register or
 * unregister call, and it then runs at most once per new second. Timed callbacks sit in a
 * SortedList so the scan can stop at the first future key.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using System.Collections.Generic;

public class UpdateMgr : InstanceBase<UpdateMgr>
{
    private Callback<uint> m_UpdatePerSecond;
    private SortedList<uint, Callback> m_UpdateOnTimeDic;

    private bool m_Enable = false;

    //update tempdata
    private uint m_TempCurUnix = 0;
    private uint m_TempLastUnix = 0;
    private Callback m_TempOnTime;
    private List<uint> m_TempDeleKeys;
    //end

    public void OnUpdate()
    {
        if (!m_Enable) { return; }

        m_TempCurUnix = GameUnixTime.Now;
        // A repeated second returns early. A time of 0 never does, so while the clock reads 0,
        // every call runs the callbacks.
        if (m_TempCurUnix > 0 && m_TempCurUnix == m_TempLastUnix) { return; }
        m_TempLastUnix = m_TempCurUnix;

        if (m_UpdatePerSecond != null)
        {
            m_UpdatePerSecond(m_TempCurUnix);
        }

        if (m_UpdateOnTimeDic != null && m_UpdateOnTimeDic.Count > 0)
        {
            uint key = 0;
            // Example: keys 100, 105 and 200 at time 150 fire 100 and 105, then the scan stops at
            // 200. A key already in the past fires on the next tick.
            for (int i = 0; i < m_UpdateOnTimeDic.Keys.Count; i++)
            {
                key = m_UpdateOnTimeDic.Keys[i];
                if (key > m_TempCurUnix)
                {
                    break;
                }

                m_TempOnTime = m_UpdateOnTimeDic[key];
                if (m_TempOnTime != null) { m_TempOnTime(); }

                if (m_TempDeleKeys == null) { m_TempDeleKeys = new List<uint>(); }
                m_TempDeleKeys.Add(key);
            }
            // Fired keys are removed after the scan, since removing them during it would shift the
            // indexes the loop reads.
            if (m_TempDeleKeys != null && m_TempDeleKeys.Count > 0)
            {
                for (int i = 0; i < m_TempDeleKeys.Count; i++)
                {
                    m_UpdateOnTimeDic.Remove(m_TempDeleKeys[i]);
                }
                m_TempDeleKeys.Clear();
            }
        }
    }

    public void RegisterUpdatePerSecond(Callback<uint> onUpdate)
    {
        if (onUpdate != null)
        {
            m_UpdatePerSecond += onUpdate;
        }

        CheckEnable();
    }
    public void UnRegisterUpdatePerSecond(Callback<uint> onUpdate)
    {
        if (onUpdate != null)
        {
            m_UpdatePerSecond -= onUpdate;
        }
        CheckEnable();
    }

    public void RegisterUpdateOnTime(uint time, Callback onUpdate)
    {
        if (m_UpdateOnTimeDic == null)
        {
            m_UpdateOnTimeDic = new SortedList<uint, Callback>();
        }

        if (m_UpdateOnTimeDic.ContainsKey(time))
        {
            // Callbacks registered for the same second are combined into one delegate and all fire
            // together.
            m_UpdateOnTimeDic[time] += onUpdate;
        }
        else
        {
            m_UpdateOnTimeDic.Add(time, onUpdate);
        }

        CheckEnable();
    }
    public void UnRegisterUpdateOnTime(uint time, Callback onUpdate)
    {
        if (m_UpdateOnTimeDic != null && m_UpdateOnTimeDic.ContainsKey(time))
        {
            if (onUpdate != null)
            {
                m_UpdateOnTimeDic[time] -= onUpdate;
            }
            
            // The key is dropped once its last callback is removed, so an empty slot does not keep
            // m_Enable true.
            if(m_UpdateOnTimeDic[time] == null)
            {
                m_UpdateOnTimeDic.Remove(time);
            }
        }

        CheckEnable();
    }

    private void CheckEnable()
    {
        m_Enable = (m_UpdatePerSecond != null || (m_UpdateOnTimeDic != null && m_UpdateOnTimeDic.Count > 0));
    }
}
