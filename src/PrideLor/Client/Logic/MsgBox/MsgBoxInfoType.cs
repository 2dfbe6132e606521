namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// 消息盒子的类型
    /// </summary>
    public enum MsgBoxInfoType : byte
    {
        /// <summary>
        /// 0 means the box has no content.
        /// </summary>
        None        = 0,            // 没有任何的内容
        Message     = 1,            // 仅仅是一条文本
        Function    = 2,            // 包含其他的操作(功能跳转)
    }
}
