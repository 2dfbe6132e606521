/*
 * Carries a next UIFlag and an extra object for ISecondFlagToWorld; both come only from the
 * constructor and stay read-only to other classes.
 */
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class GuideSwitchInfo : ISecondFlagToWorld
            {
                #region ISecondFlagToWorld 成员

                public GuideSwitchInfo(UIFlag flag, object exData)
                {
                    NextUIFlag = flag;
                    ExData = exData;
                }

                public UIFlag NextUIFlag
                {
                    get;
                    private set;
                }

                /// <summary>
                /// May hold any object, including null, with no type check.
                /// </summary>
                public object ExData
                {
                    get;
                    private set;
                }

                #endregion
            }
        }
    }
}
