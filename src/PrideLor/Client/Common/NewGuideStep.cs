
namespace PrideLor.Client.Common
{
    public enum NewGuideStep : byte
    {
        None,
        SelectCloths,
        HaveADance,
        Mall,
        Item_Bag,
        Mishu, 
        TheGuideEnds,
        Max,
        // The photo step the studio screens wait for; this guide's steps never reach it.
        GuidePhoto,
    }

    public enum NewGuideType : byte
    {
        None, 
        NewGuide_Arrow,
        NewGuide_Dialog
    }

    /// <summary>
    /// Eight directions clockwise from up, 45 degrees apart; the opposite is (d + 4) % 8, so RIGHT
    /// 2 maps to LEFT 6.
    /// </summary>
    public enum OUS_DIRECTION : byte
    {
        eOUS_DIRECTION_UP = 0,
        eOUS_DIRECTION_RIGHTUP,
        eOUS_DIRECTION_RIGHT,
        eOUS_DIRECTION_RIGHTDOWN,
        eOUS_DIRECTION_DOWN,
        eOUS_DIRECTION_DOWNLEFT,
        eOUS_DIRECTION_LEFT,
        eOUS_DIRECTION_LEFTUP
    }
}
