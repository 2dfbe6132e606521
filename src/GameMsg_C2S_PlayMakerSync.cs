/*
 * A client-to-server message that carries a PlayMakerNetWorkData and lets that object write itself
 * into the outgoing buffer.
 */
using PrideLor.Client.Network;

public class GameMsg_C2S_PlayMakerSync : GameMsgBase
{
    public PlayMakerNetWorkData m_PlayMakerData;

    public GameMsg_C2S_PlayMakerSync()
        : base(GameMsgType.MSG_C2S_PlayMakerSync)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        m_PlayMakerData.DoEncode(DataOut);
        return true;
    }
}
