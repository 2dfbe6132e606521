/*
 * An ISecondFlagToWorld whose UIFlag and extra object are fixed at construction, because only the
 * constructor writes them and the setters are private.
 */
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 封装报名切磋相关
            /// </summary>
            public class ChallengeSwitchInfo : ISecondFlagToWorld
            {
                #region ISecondFlagToWorld 成员

                public ChallengeSwitchInfo(UIFlag flag, object exData)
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
                /// Typed as object, so readers must cast it to whatever type the creator stored.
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
