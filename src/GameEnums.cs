/*
 * Plain value sets for hall, bag, egg-opening and match kinds, plus two byte-sized flag sets of
 * three colours whose combined members are bitwise unions of the single colours.
 */
using System;
using System.ComponentModel;

public enum AmusementHallType
{
    Normal = 0,
    CatWalk = 1,
}

public enum BagType
{
    Normal = 0,
    CatWalkNormal = 1,
    CatWalkMyBest = 2,
    CatWalkMallBest = 3,
    MAX = 4,
}

public enum OpenEggType : byte
{
    None = 0,
    Together = 1,
    OpenAlone = 2,
    BeOpen = 3,
    System = 4,
}

public enum OsuMatchType
{
    NormalOsu = 0,
    CatWalkOsu = 1,
}

[Flags]
public enum RainbowBallType : byte
{
    None = 0,
    [Description("��ɫ")]
    Red = 1,
    [Description("��ɫ")]
    Yellow = 2,
    [Description("��ɫ")]
    Blue = 4,
    /// <summary>
    /// RY is Red|Yellow (1|2 = 3), RB is 1|4 = 5, YB is 2|4 = 6 and RYB sets all three bits, 7; Max
    /// = 8 sits just above every combination.
    /// </summary>
    [Description("��ɫ")]
    RY = 3,
    [Description("��ɫ")]
    RB = 5,
    [Description("��ɫ")]
    YB = 6,
    [Description("��ɫ")]
    RYB = 7,
    Max = 8,
}

[Flags]
public enum RainbowBeatType : byte
{
    None = 0,
    Red = 1,
    Yellow = 2,
    Blue = 4,
    RY = 3,
    RB = 5,
    YB = 6,
    RYB = 7,
    /// <summary>
    /// Ignore takes the fourth bit, 8, so it can be combined with any colour set without
    /// overlapping it.
    /// </summary>
    Ignore = 8,
}

