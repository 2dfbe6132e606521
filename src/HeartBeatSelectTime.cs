/// <summary>
/// The partner select section of the heart beat stage, from round BeginTime to round EndTime, as
/// CTaiguShowTime holds them.
/// </summary>
public class HeartBeatSelectTime : CTaiguShowTime
{
}
