using System;
using System.ComponentModel;

public enum AmusementHallType
{
    Normal = 0,
    CatWalk = 1,
}

/// <summary>
/// MAX counts the bag types, 0 to 3.
/// </summary>
public enum BagType
{
    Normal = 0,
    CatWalkNormal = 1,
    CatWalkMyBest = 2,
    CatWalkMallBest = 3,
    MAX = 4,
}

/// <summary>
/// The explicit values 0 to 9 fix each item's position.
/// </summary>
public enum DragSettingItems : byte
{
    RejectMessage = 0,
    FixedCamera = 1,
    EmptyScene = 2,
    MoneyFirst = 3,
    AcceptInviteRoom = 4,
    ClothEffectControl = 5,
    WorldMapEffect = 6,
    WorldMapGyro = 7,
    ShareLocation = 8,
    NetWorkType = 9,
}

/// <summary>
/// This filter has two more entries than ItemBagFilter, WINGONLY and HANDONLY, so the two cannot be
/// cast into each other past VEHICLE.
/// </summary>
public enum EItemSearchFilter
{
    ALL = 0,
    HAIR = 1,
    JACKET = 2,
    PANT = 3,
    SHOES = 4,
    PROPS = 5,
    BADGE = 6,
    HANDWING = 7,
    WEDDINGRING = 8,
    OTHER = 9,
    VEHICLE = 10,
    WINGONLY = 11,
    HANDONLY = 12,
    TATTOO = 13,
    Max = 14,
}

public enum FunctionType : byte
{
    None = 0,
    VIP = 1,
}

public enum GameSettingType : byte
{
    None = 0,
    AcceptInviteRoom = 1,
    LBS = 2,
    WifiDownload = 3,
}

public enum ItemBagFilter : byte
{
    ALL = 0,
    HAIR = 1,
    JACKET = 2,
    PANT = 3,
    SHOES = 4,
    PROPS = 5,
    BADGE = 6,
    HANDWING = 7,
    WEDDINGRING = 8,
    OTHER = 9,
    VEHICLE = 10,
    Max = 11,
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

/// <summary>
/// The combined members are bitwise ORs of the single colours, for example RY = 1 | 2 = 3 and RYB =
/// 1 | 2 | 4 = 7; Max is the first value above all the combinations.
/// </summary>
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

/// <summary>
/// The same bit layout as RainbowBallType; Ignore uses bit 8, outside the colour bits.
/// </summary>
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
    Ignore = 8,
}

public enum VisitorTipsType
{
    None = 0,
    LoginSuc = 1,
    Recharge = 2,
}
