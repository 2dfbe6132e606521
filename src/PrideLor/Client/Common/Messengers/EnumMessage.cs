namespace PrideLor.Client.Common.Messengers
{
    /// <summary>
    /// Messenger events named by an enum; a listener and a broadcaster use the member's name
    /// (ToString) as the event name.
    /// </summary>
    public enum EnumMessage
    {
        GYRO_STATE_CHANGE,
        Room_Player_Position_Change,
    }
}
