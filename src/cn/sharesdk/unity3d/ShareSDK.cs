/*
 * Callback signatures and state codes for social-platform authorization, user info, friend lists,
 * sharing and credentials.
 */
namespace cn.sharesdk.unity3d{
    using System.Collections;
    using UnityEngine;

    public enum ResponseState
    {
        Begin = 0,
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    /// <summary>
    /// Directions are single bits so they can be OR-ed together; Any is 1|2|4|8 = 15, and Unknown
    /// sits apart at int.MaxValue.
    /// </summary>
    public enum MenuArrowDirection
    {
        Up = (1 << 0),
        Down = (1 << 1),
        Left = (1 << 2),
        Right = (1 << 3),
        Any =  ((1 << 0) | (1 << 1) | (1 << 2) | (1 << 3)),
        Unknown = int.MaxValue
    }

    public delegate void AuthResultEvent(ResponseState state, PlatformType type, Hashtable error);
	
	public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable userInfo, Hashtable error);
	
    public delegate void GetFriendsResultEvent(ResponseState state, PlatformType type, ArrayList users, Hashtable error);
	
    /// <summary>
    /// Only the share callback carries an end flag alongside its state.
    /// </summary>
    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public delegate void GetCredentialResultEvent(ResponseState state, PlatformType type, Hashtable credential, Hashtable error);
}
