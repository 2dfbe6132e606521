/*
 * Tilts this object around the Y axis by following the device gyroscope, limited to plus or minus
 * m_RotateAngle degrees and eased toward each frame. The gyro switch comes from player settings in
 * Start and is updated later through the GYRO_STATE_CHANGE message. The listener is removed in
 * OnDestroy.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;

public class GyroRotate : MonoBehaviour
{
    private float angleY = 0;
    [SerializeField]
    private float m_RotateAngle = 8;

    private bool gyroEnable = true;

    protected void Start()
    {
        Input.gyro.enabled = PrideLor.Client.Data.Setting.PlayerSetting.OpenWorldMapGyro;
        gyroEnable = Input.gyro.enabled;
        Messenger<bool>.AddListener(PrideLor.Client.Common.Messengers.EnumMessage.GYRO_STATE_CHANGE.ToString(), OnGyroStateChange);
    }

    protected void OnDestroy()
    {
        Messenger<bool>.RemoveListener(PrideLor.Client.Common.Messengers.EnumMessage.GYRO_STATE_CHANGE.ToString(), OnGyroStateChange);
    }

    /// <summary>
    /// 陀螺仪开关状态修改
    /// </summary>
    /// <param name="bState"></param>
    private void OnGyroStateChange(bool bState)
    {
        if (bState != gyroEnable)
        {
            Input.gyro.enabled = bState;
            gyroEnable = Input.gyro.enabled;
            // The rotation is cleared whenever the switch changes, so turning the gyro off does
            // not leave the view tilted.
            this.transform.localEulerAngles = Vector3.zero;
        }
    }
    private Vector3 angle = Vector3.zero;
    private readonly float rotateSpeed = 0.6f;

    protected void LateUpdate()
    {
        if (gyroEnable == false)
        {
            return;
        }
        // The raw rotation rate is added once per frame without scaling by deltaTime, then
        // clamped. With m_RotateAngle 8, a running total of 9.5 is cut back to 8 and stored, so it
        // cannot build up past the limit.
        angle.y += Input.gyro.rotationRate.y;
               
        angleY = angle.y;
        if (angleY > m_RotateAngle)
        {
            angleY = m_RotateAngle;
        }
        if (angleY < -m_RotateAngle)
        {
            angleY = -m_RotateAngle;
        }
        angle.y = angleY;

        Quaternion q = Quaternion.Euler(angle);
        // The Slerp factor is 0.6 * deltaTime, about 0.01 at 60 fps, so the object eases toward
        // the clamped angle instead of snapping to it.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, q, rotateSpeed * Time.deltaTime);
    }   
}
