/*
 * Counts down from 3600 seconds while the label is enabled and shows only the seconds part, as two
 * digits.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class ShowCountDown : MonoBehaviour {
    [SerializeField]
    UILabel m_LabelHintTime;//倒计时的extent
    
    float mEndWaitingTime = 3600.0f;//自由模式的等待时间

    void Update()
    {
        if (m_LabelHintTime.enabled)
        {
            if(mEndWaitingTime > 0.0f)
            {
                mEndWaitingTime -= Time.deltaTime;

                // Drops minutes: 125.4 seconds left gives 125 % 60 = 5, shown as "05".
                int waitingTime = (int)mEndWaitingTime % 60;
                m_LabelHintTime.text = waitingTime.ToString("d2");
            }
        }
    }
}
