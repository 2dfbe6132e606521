/*
 * Byte-sized camera directions: None 0, then DirLeft, DirCentern and DirRight at 1 to 3.
 */
using UnityEngine;


namespace PrideLor.Client.Common
{
    public enum LanternStageCameraDir : byte
    {
        None,
        DirLeft,
        DirCentern,
        DirRight
    }
}
