using System.Collections.Generic;
using PrideLor.Client.Logic.HorseRaceLamp;

namespace PrideLor.Client.Network.HorseRaceLamp
{
    /// <summary>
    /// The lamp's configs, one for each announce type that the lamp plays. The wire layout is
    /// a ushort count, then for each config the announce type (ushort), the skin (byte),
    /// the play mode (byte) and the priority (int).
    /// </summary>
    public class GameMsg_S2C_HorseRaceLampConfig : GameMsgBase
    {
        public Dictionary<ushort, HorseRaceLampConfig> m_Configs = new Dictionary<ushort, HorseRaceLampConfig>();

        public GameMsg_S2C_HorseRaceLampConfig()
            : base(GameMsgType.MSG_S2C_HorseRaceLampConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ushort announceType = DataIn.GetUShort();
                HorseRaceLampConfig config = new HorseRaceLampConfig();
                config.m_Skin = DataIn.GetByte();
                config.m_PlayMode = DataIn.GetByte();
                config.m_Priority = DataIn.GetInt();
                m_Configs[announceType] = config;
            }
            return true;
        }
    }
}
