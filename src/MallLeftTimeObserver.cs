/// <summary>
/// Watches the time left of the mall's limited goods; found through NetworkMgr.GetModule by its
/// module name.
/// </summary>
public class MallLeftTimeObserver
{
    public const string NetModuleDefine = "MallLeftTimeObserver";

    private int m_nLeftTime = 0;

    public void S2C_NotificationLeftTime(int leftTime)
    {
        m_nLeftTime = leftTime;
    }
}
