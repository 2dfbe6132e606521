/*
 * Implements INumericalInfo as an immutable pair of an ItemNumerical_Type and a signed 32-bit
 * value, both assigned once in the constructor and then only readable.
 */
using UnityEngine;

using PrideLor.Client.Common;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class NumericalInfoImpl : INumericalInfo
            {

                public NumericalInfoImpl(ItemNumerical_Type coinType, System.Int32 value)
                {
                    this.CoinType = coinType;
                    this.Value = value;
                }
                #region INumericalInfo 成员

                public ItemNumerical_Type CoinType
                {
                    get;
                    private set;
                }

                /// <summary>
                /// Declared as int, the same type as the constructor's System.Int32, so no
                /// conversion takes place.
                /// </summary>
                public int Value
                {
                    get;
                    private set;
                }

                #endregion
            }
        }
    }
}
