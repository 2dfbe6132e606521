/*
 * Read-only pairing of an ItemNumerical_Type with an int amount.
 */
namespace PrideLor.Client.Common
{
    public interface INumericalInfo
    {
        ItemNumerical_Type CoinType
        {
            get;
        }

        int Value
        {
            get;
        }
    }
}
