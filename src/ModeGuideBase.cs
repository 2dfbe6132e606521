/*
 * Decides how the tutorial guide behaves for each song mode. Each subclass of ModeGuideBase
 * answers four questions with fixed constants: whether to load an NPC guide, which UI flag to
 * open, whether to load guide music, and which mode it serves. ModeGuideFactory fills a dictionary
 * of creation callbacks on first use, with one entry for each of five modes. Create looks up the
 * requested mode and returns what that callback produces, or null when the mode has no entry.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// Callers get a concrete guide from ModeGuideFactory.Create and only read these four answers; no
/// subclass holds any state.
/// </summary>
public abstract class ModeGuideBase
{
    public abstract bool NeedLoadNPCGuide();
    public abstract UIFlag GuideUIFlag();
    public abstract bool NeedLoadGuideMusic();
    public abstract SongMode GuideSongMode();
}

public class ModeGuideFactory
{
    #region Factory

    /// <summary>
    /// Stays null until InstanceCBDic is first read, and is then filled once, with no locking.
    /// </summary>
    private static Dictionary<SongMode, CallbackReturn<ModeGuideBase>> m_InstanceCB = null;
    private static Dictionary<SongMode, CallbackReturn<ModeGuideBase>> InstanceCBDic
    {
        get
        {
            if (m_InstanceCB == null)
            {
                m_InstanceCB = new Dictionary<SongMode, CallbackReturn<ModeGuideBase>>();
                // Dictionary.Add throws on a duplicate key, so each mode can be registered only
                // once; modes not listed here make Create return null.
                m_InstanceCB.Add(SongMode.Tradition, CreateInstance<TranditionGuide>.Create);
                m_InstanceCB.Add(SongMode.Audition, CreateInstance<AudtionGuide>.Create);
                m_InstanceCB.Add(SongMode.Osu, CreateInstance<OsuGuide>.Create);
                m_InstanceCB.Add(SongMode.SuperOsu, CreateInstance<SuperOsuGuide>.Create);
                m_InstanceCB.Add(SongMode.Rhythm, CreateInstance<RhythmGuide>.Create);

            }
            return m_InstanceCB;
        }
    }

    /// <summary>
    /// For example, Create(SongMode.Osu) finds CreateInstance&lt;OsuGuide&gt;.Create and returns
    /// its result. An unregistered mode, or a registered null callback, gives null, so callers must
    /// check the result.
    /// </summary>
    public static ModeGuideBase Create(SongMode mode)
    {
        // The getter always returns a dictionary, so the first test never fails; the ContainsKey
        // test is what sends unknown modes to null.
        if (InstanceCBDic != null && InstanceCBDic.ContainsKey(mode))
        {
            CallbackReturn<ModeGuideBase> cb = InstanceCBDic[mode];
            if (cb != null)
            {
                return cb();
            }
        }
        return null;
    }
    #endregion
}

#region SubClass

//传统玩法
public class TranditionGuide : ModeGuideBase
{
    /// <summary>
    /// Tradition and Osu are the only shown guides that load both the NPC guide and the guide
    /// music; the other three return false for both.
    /// </summary>
    public override bool NeedLoadNPCGuide()
    {
        return true;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guide;
    }

    public override bool NeedLoadGuideMusic()
    {
        return true;
    }

    public override SongMode GuideSongMode()
    {
        // Matches the key this class is registered under in the factory, so a created guide can
        // report its own mode.
        return SongMode.Tradition;
    }
}

//试听玩法
public class AudtionGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guideaudition;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Audition;
    }
}

//跳舞机玩法
public class OsuGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return true;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guideosu;
    }

    public override bool NeedLoadGuideMusic()
    {
        return true;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Osu;
    }
}

//氮气跳舞机
public class SuperOsuGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guidesuperosu;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.SuperOsu;
    }
}

//节奏
public class RhythmGuide : ModeGuideBase
{
    public override bool NeedLoadNPCGuide()
    {
        return false;
    }

    public override UIFlag GuideUIFlag()
    {
        return UIFlag.ui_guiderhythm;
    }

    public override bool NeedLoadGuideMusic()
    {
        return false;
    }

    public override SongMode GuideSongMode()
    {
        return SongMode.Rhythm;
    }
}
#endregion
