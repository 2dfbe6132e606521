/*
 * Holds a static gender filter for mall listings and decides whether a good's required sex passes
 * it. Sex_Type.None on either side lets the good through.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;

namespace PrideLor.Client.Logic.Mall
{
    public class MallGenderFilter
    {
        private static Sex_Type s_GenderFilter = Sex_Type.None;

        public static Sex_Type GenderFilter
        {
            get { return s_GenderFilter; }
            set { s_GenderFilter = value; }
        }

        public static void ClearGenderFilter()
        {
            s_GenderFilter = Sex_Type.None;
        }

        /// <summary>
        /// Example: with the filter set to Male, a good needing None or Male passes and one needing
        /// Female does not.
        /// </summary>
        public static bool IsCurrentSexGood(Sex_Type nGoodSexType)
        {
            if (GenderFilter == Sex_Type.None)
            {
                return true;
            }

            if (nGoodSexType == Sex_Type.None)
            {
                return true;
            }


            return (nGoodSexType == GenderFilter);

        }
    }
}
