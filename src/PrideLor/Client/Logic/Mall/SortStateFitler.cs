

/*
 * Holds one static mall sort choice that any code can read or set; ResetDefault returns it to
 * SortType_Begin.
 */
namespace PrideLor.Client.Logic.Mall
{
    public class SortStateFitler
    {
        private static SortType s_SortState = SortType.SortType_Begin;

        public static SortType SortState
        {
            get { return s_SortState; }
            set { s_SortState = value; }
        }

        public static void ResetDefault()
        {
            s_SortState = SortType.SortType_Begin;
        }
    }
}
