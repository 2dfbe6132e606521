/*
 * Declares the two callbacks through which the beginner guide resumes or ends a function's
 * guidance.
 */
namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// 新手引导触发引导条时调用OnGuideContinue方法
    /// 新手引导停止引导的时候，会调用OnGuideStop方法
    /// </summary>
    public interface IFunctionHandler
    {
        void OnGuideContinue();
        void OnGuideStop();
    }
}
