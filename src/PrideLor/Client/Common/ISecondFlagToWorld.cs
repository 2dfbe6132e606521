namespace PrideLor.Client.Common
{
    /// <summary>
    /// 准备跳转二集场景之前使用的接口
    /// </summary>
    public interface ISecondFlagToWorld
    {
        /// <summary>
        /// 下一个UIFlag
        /// </summary>
        UIFlag NextUIFlag
        {
            get;
        }

        /// <summary>
        /// 跳转的额外参数
        /// </summary>
        object ExData
        {
            // Typed object, so the receiver must cast it before use.
            get;
        }
    }
}
