/*
 * Holds a begin and end time as two plain integer fields.
 */
using UnityEngine;

public class CTaiguShowTime  {

    public int BeginTime;
    public int EndTime;

}
