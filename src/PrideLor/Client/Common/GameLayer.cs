/*
 * Unity layer numbers used by the client, with gaps at 1–7, 14–18, 24 and 27–30.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public enum GameLayer
    {
        /// <summary>
        /// -1 is not a Unity layer index.
        /// </summary>
        NONE = -1,
        Default = 0,
        Player = 8,
        Player_Title = 9,
        Player_UI = 10,
        StudioPlayer = 11,
        StudioPlayer_Title = 12,
        BumpCar = 13,
        Scene_Wall = 19,
        Scene = 20,
        Scene_UI = 21,
        Player_Multi = 22,
        Player_UI_Secnod = 23,
        Curtain = 25,
        Child = 26,
        UI = 31,
    }
}
