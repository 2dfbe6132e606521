using UnityEngine;

public class CAuditionMode
{
    /// <summary>
    /// ball size
    /// </summary>
    public static float BallDiameter = 47;
}
