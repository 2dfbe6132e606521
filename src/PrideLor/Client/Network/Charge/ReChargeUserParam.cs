/*
 * Decodes one user entry of the recharge broadcast: a uint role ID, a name read with
 * GetPerfixString, and a uint reward index.
 */
namespace PrideLor.Client.Network.Charge
{
    public class ReChargeUserParam
    {
        public uint m_RoleID;
        public string m_RoleName = string.Empty;
        public uint m_RewardIndex;

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_RoleID = DataIn.GetUInt();
            this.m_RoleName = DataIn.GetPerfixString();
            this.m_RewardIndex = DataIn.GetUInt();
        }
    }
}
