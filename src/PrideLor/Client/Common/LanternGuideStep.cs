
/*
 * Two byte-sized guide sequences. One holds fine-grained small steps grouped into lobby, multi,
 * mall and single sections, and the other holds coarse steps. Both start at None 0 and end with
 * Max.
 */
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Implicit values: MallIntro is 11, SingleIntro 20 and Max 29; inserting a step shifts every
    /// later number.
    /// </summary>
    public enum LanternGuideSmallStep : byte
    {
        None,

        //聊天室引导
        LobbyIntro,
        CreateRoomIntro,
        CreateRoom,
        CreateRoomConfirm,
        CreateRoomFinished,

        //多人引导
        MultiIntro,
        /// <summary>
        /// MultiIntro sits at 6, so MultiIntro1 to MultiIntro4 take 7 to 10.
        /// </summary>
        MultiIntro1,
        MultiIntro2,
        MultiIntro3,
           MultiIntro4,

        //商城引导
        MallIntro,
        ChangeMoveForward,
        MallMedal,
        MallFistItem,
        MallExchange,
        MallExchangeIntro,
        MallExchangeBack,
        MallSecondItem,
        MallGuideEnd,

        //单人日常引导
        SingleIntro,
        SingleMainStory,
        SingleChooseStage,
        SingleChooseFirst,
        SingleChooseLv,
        SingleChallenge,
        SingleClose,
        SingleBackLanternRoom,
        SingleLanternRoom,
        Max
    }

    /// <summary>
    /// Coarse steps run from None 0 to SingleFinish 7, with Max 8. This enum is numbered apart from
    /// the small steps, so MultiIntro is 3 here but 6 there.
    /// </summary>
    public enum LanternGuideStep : byte
    {
        None,
        LobbyIntro,
        LobbyCreateRoom,
        MultiIntro,
        MallIntro,
        MallExchange,
        SingleChoose,
        SingleFinish,
        Max
    }
}
