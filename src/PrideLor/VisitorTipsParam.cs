/*
 * Carries a VisitorTipsType and declares a nested delegate type returning IEnumerator; the class
 * holds no field of that delegate.
 */
using System.Collections;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 游客提示面板参数
            /// </summary>
            public class VisitorTipsParam
            {
                public delegate IEnumerator OnShowEnterWorld();
                public VisitorTipsType tipsType;
            }
        }
    }
}
