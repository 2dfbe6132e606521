/*
 * Counts down a whole-second interval from per-frame delta time. It reports the remaining seconds
 * on each update and fires a finish callback when the count reaches zero. CountDownInitParam holds
 * the interval and both callbacks. CountDownStruct counts only after it is built with a parameter
 * or after OnReset is called, and OnUpdate must be called every frame to advance it.
 */
namespace PrideLor.Client.Common
{
    public class CountDownInitParam
    {
        public CountDownInitParam()
        {
        }

        public float Interval { get; set; }

        public Callback Finished { get; set; }

        public Callback<float> UpdateReturn { get; set; }
    }

    public class CountDownStruct
    {
        private bool m_IsStart = false;
        private CountDownInitParam m_CountDownInitParam;
        private float m_TempTimer = 0.0f;

        public CountDownStruct()
        {
        }

        /// <summary>
        /// Starts counting at once with the timer at zero; the parameterless constructor leaves the
        /// countdown stopped until OnReset.
        /// </summary>
        public CountDownStruct(CountDownInitParam initParam)
        {
            m_CountDownInitParam = initParam;
            m_IsStart = true;
        }

        public bool IsStart
        {
            get
            {
                return m_IsStart;
            }
        }

        public void OnReset(float interval, Callback finished)
        {
            // The new parameter has no UpdateReturn, so a progress callback given through the
            // constructor no longer fires after a reset.
            m_CountDownInitParam = new CountDownInitParam() { Interval = interval, Finished = finished };
            m_TempTimer = 0.0f;
            m_IsStart = true;
        }

        public void OnUpdate(float deltaTime)
        {
            if (!m_IsStart)
            {
                return;
            }

            if (m_CountDownInitParam == null)
            {
                return;
            }


            m_TempTimer += deltaTime;

            // At most one second is taken off per call and the rest is carried over: a timer of
            // 0.7 plus a delta of 0.5 gives 1.2, so Interval drops by 1 and the timer keeps 0.2.
            if (m_TempTimer >= 1.0f)
            {
                m_CountDownInitParam.Interval -= 1;
                m_TempTimer -= 1.0f;
            }

            if (m_CountDownInitParam.Interval <= 0.0f)
            {
                // Stopping before the callback means later updates return early, so Finished fires
                // once per start; UpdateReturn still gets the final value on this frame.
                m_IsStart = false;
                if (m_CountDownInitParam.Finished != null)
                {
                    m_CountDownInitParam.Finished();
                }
            }

            if (m_CountDownInitParam.UpdateReturn != null)
            {
                m_CountDownInitParam.UpdateReturn(m_CountDownInitParam.Interval);
            }
        }
    }
}
