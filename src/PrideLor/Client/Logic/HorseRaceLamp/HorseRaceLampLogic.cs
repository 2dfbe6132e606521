using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// 跑马灯. The config reply has no message class in the tree yet; the lamp window takes the result.
    /// </summary>
    public class HorseRaceLampLogic : BaseLogic
    {
        public HorseRaceLampLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static HorseRaceLampLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new HorseRaceLampLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
