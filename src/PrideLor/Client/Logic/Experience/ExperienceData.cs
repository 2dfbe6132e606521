using PrideLor.Client.Network.Experience;

namespace PrideLor.Client.Logic.Experience
{
    /// <summary>
    /// The trial-card state from the server, and the countdown (in seconds of game time) it
    /// gives until a trial card may pop up.
    /// </summary>
    public class ExperienceData
    {
        public static ExperienceCardInfo m_ExperienceCardInfo = new ExperienceCardInfo();
        public static float m_fCountDownTime = 0f;

        public static void OnUpdate(float deltaTime)
        {
            if (m_fCountDownTime > 0f)
            {
                m_fCountDownTime -= deltaTime;
            }
        }

        public static void ClearData()
        {
            m_ExperienceCardInfo.ClearData();
            m_fCountDownTime = 0f;
        }
    }
}
