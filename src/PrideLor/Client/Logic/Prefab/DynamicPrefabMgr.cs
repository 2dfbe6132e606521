using PrideLor.Client.Logic.LevelUp;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The parts of the screen that any screen can bring up: toasts, function guides, the guide
    /// arrow, unlock tips, the login screen and the level-up effect.
    /// </summary>
    public class DynamicPrefabMgr : InstanceBase<DynamicPrefabMgr>
    {
        private ToastTipsMgr m_ToastTips = new ToastTipsMgr();
        private FunctionGuideMgr m_FunctionGuide = new FunctionGuideMgr();
        private GuideArrowMgr m_GuideArrow = new GuideArrowMgr();
        private UnlockFuncMgr m_UnlockFuncMgr = new UnlockFuncMgr();
        private LoginUIMgr m_LoginUI = new LoginUIMgr();
        private LevelUpMgr m_LevelUp = new LevelUpMgr();

        public ToastTipsMgr ToastTips
        {
            get { return m_ToastTips; }
        }

        public FunctionGuideMgr FunctionGuide
        {
            get { return m_FunctionGuide; }
        }

        public GuideArrowMgr GuideArrow
        {
            get { return m_GuideArrow; }
        }

        public UnlockFuncMgr UnlockFuncMgr
        {
            get { return m_UnlockFuncMgr; }
        }

        public LoginUIMgr LoginUI
        {
            get { return m_LoginUI; }
        }

        public LevelUpMgr LevelUp
        {
            get { return m_LevelUp; }
        }
    }
}
