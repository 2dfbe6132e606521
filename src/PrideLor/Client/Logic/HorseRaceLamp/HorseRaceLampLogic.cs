using PrideLor.Client.Network;
using PrideLor.Client.Network.HorseRaceLamp;

namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// 跑马灯. Keeps the lamp's configs from the server's config reply; the lamp window takes the
    /// result of a lamp request.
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
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HorseRaceLampConfig, OnHorseRaceLampConfig);
        }

        private void OnHorseRaceLampConfig(GameMsgBase msg)
        {
            GameMsg_S2C_HorseRaceLampConfig config = msg as GameMsg_S2C_HorseRaceLampConfig;
            if (config != null)
            {
                HorseRaceLampData.SetConfigs(config.m_Configs);
            }
        }
    }
}
