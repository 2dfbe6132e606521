/*
 * Shared static slots for s_DBitmapClazz and a UIFont, which starts null.
 */
using System;

public class GlobalValue {
    public static IntPtr s_DBitmapClazz;
    #region public
    public static UIFont s_UIFont = null;
    #endregion
}
