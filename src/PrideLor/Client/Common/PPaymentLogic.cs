// Stands in for the phone platform's payment SDK under the project's bridge: there is no platform
// to pay through, so it only keeps the payment channel that the login chose.
namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's payment service.
    /// </summary>
    public class PPaymentLogic
    {
        private static string s_TencentPayment = string.Empty;

        /// <summary>
        /// The Tencent account the player logged in with ("qqLogin" or "wxLogin"), which its
        /// payments go through.
        /// </summary>
        public static void SetPlatformPaymentStringTencent(string payment)
        {
            s_TencentPayment = payment;
        }
    }
}
