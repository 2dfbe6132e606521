/// <summary>
/// Missing from the first commit and written from its user (CHeartBeatMatch): a show time of the heart
/// beat stage, from round BeginTime to round EndTime, as CTaiguShowTime holds them.
/// </summary>
public class HeartBeatShowTime : CTaiguShowTime
{
}
