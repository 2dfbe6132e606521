// Stands in for the phone platform's payment SDK under the project's bridge: the internal
// platform takes the list of currencies the server allows and keeps it.
namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's payment currencies.
    /// </summary>
    public class PCurrencyLogic
    {
        /// <summary>
        /// The allowed currencies, each followed by "-".
        /// </summary>
        public static string Currencys = string.Empty;

        public static void SetCurrencys(string currencys)
        {
            Currencys = currencys;
        }
    }
}
