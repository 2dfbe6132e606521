/*
 * Guide flags stored in a uint, each a distinct bit, so several guides can be combined in one mask
 * and tested with bitwise AND.
 */
namespace PrideLor.Client.Network.Item
{
    public enum GuideType : uint
    {
        /// <summary>
        /// None is zero, so a mask equal to None has no guide bit set; for example, DanceGroup |
        /// BlessCard is 256 + 512 = 768.
        /// </summary>
        None                        = 0u,
        ExpericeCard                = 1 << 0,
        ItemBagGuide                = 1 << 1,
        BigMamaComplete             = 1 << 2,
        BigMamaRecivePrize          = 1 << 3,
        RoomGuide                   = 1 << 4,
        FairyLevel                  = 1 << 5,
        FairyStorage                = 1 << 6,
        FairyScene                  = 1 << 7,
        DanceGroup                  = 1 << 8,
        BlessCard                   = 1 << 9, //祝福箱子
        StarShowGuide_Step1         = 1 << 10, //群星会第一步
        StarShowGuide_Step2         = 1 << 11, //群星会第二步
        StarShowGuide_Step3         = 1 << 12, //群星会第三步
        LanternLobbyGuide           = 1 << 13, // 元宵灯会主界面
        LanternMallGuide            = 1 << 14, // 元宵灯会商店
        LanternSingleGuide          = 1 << 15, // 元宵灯会单人舞
        LWStarGuide                 = 1 << 16, // 舞星赛
    };
}
