/*
 * Implements ISecondFlagToWorld by keeping a UIFlag and an untyped extra object passed to the
 * constructor; both properties have private setters, so nothing outside can change them after
 * creation.
 */
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 封装大妈舞测试相关
            /// </summary>
            public class BigMamaSwitchInfo : ISecondFlagToWorld
            {
                #region ISecondFlagToWorld 成员

                /// <summary>
                /// Neither argument is checked, so a null exData is simply stored as null.
                /// </summary>
                public BigMamaSwitchInfo(UIFlag flag, object exData)
                {
                    NextUIFlag = flag;
                    ExData = exData;
                }

                public UIFlag NextUIFlag
                {
                    get;
                    private set;
                }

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
