/*
 * Static helpers for ball types: a range check used before pooling or creating balls, and a
 * mapping from a number to a ball type.
 */
using UnityEngine;

/// <summary>
/// validate ball type
/// </summary>
public class CAuditionBallType
{
    /// <summary>
    /// validate ball type
    /// </summary>
    /// <param name="nBallType"></param>
    /// <returns></returns>
    public static bool IsValid(AuditionBallType nBallType)
    {
        // None and Max are both excluded, so only the types strictly between them count as valid.
        if (nBallType > AuditionBallType.None 
            && nBallType < AuditionBallType.Max)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// index get type
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static AuditionBallType GetBallType(int index)
    {
        // Even numbers 2, 4, 6 and 8 give plain Down, Left, Right and Up. Odd numbers 1, 3, 7 and
        // 9 give their super forms. Any other number, including 0 and 5, gives None, which IsValid
        // rejects.
        switch (index)
        {
            case 2:
                return AuditionBallType.Down;

            case 4:
                return AuditionBallType.Left;
            case 6:
                return AuditionBallType.Right;
            case 8:
                return AuditionBallType.Up;
            case 1:
                return AuditionBallType.SuperDown;
            case 3:
                return AuditionBallType.SuperLeft;
            case 7:
                return AuditionBallType.SuperRight;
            case 9:
                return AuditionBallType.SuperUp;
            default:
                return AuditionBallType.None;
        }
    }
}
