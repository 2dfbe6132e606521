/*
 * Client-to-server request that carries one reward index. doEncode writes the index as a single
 * uint and reports false only when it is given no write buffer.
 */
namespace PrideLor.Client.Network.Charge
{
    public class GameMsg_C2S_GetLongActingRechargeReward : GameMsgBase
    {
        public uint m_nRewardIndex;

        public GameMsg_C2S_GetLongActingRechargeReward() : base(GameMsgType.MSG_C2S_GetLongActingRechargeReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            bool flag = false;
            if (DataOut != null)
            {
                DataOut.PutUInt(this.m_nRewardIndex);
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
    }
}
