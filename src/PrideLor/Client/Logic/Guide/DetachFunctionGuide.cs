using PrideLor.Client.Logic.Prefab;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// The guide handler for a step that no screen carries on, so going on or stopping only takes
    /// the guide bubble down.
    /// </summary>
    public class DetachFunctionGuide : IFunctionHandler
    {
        public static readonly DetachFunctionGuide Instance = new DetachFunctionGuide();

        public void OnGuideContinue()
        {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }

        public void OnGuideStop()
        {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }
    }
}
