/// <summary>
/// Where a reward list lines its items up.
/// </summary>
public enum eAttachmentPosType
{
    eAttPos_Centre,
}
