/*
 * Holds one Vector2 level, taken from the constructor and readable through Level; the static
 * fields offer preset values to pass in.
 */
using UnityEngine;
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class CameraLevel
            {
                /// <summary>
                /// The presets are static fields shared by every caller of this class.
                /// </summary>
                public static Vector2 Default = new Vector2(0.3f, 200.0f);
                public static Vector2 UI = new Vector2(-2.0f, 2.0f);
                public static Vector2 UIPlayer = new Vector2(1.0f, 200.0f);
                public static Vector2 UICross = new Vector2(2.0f, 200.0f);
                public static Vector2 UITopOne = new Vector2(4.0f, 200.0f);

                /// <summary>
                /// This initializer is always overwritten, since the only constructor assigns
                /// mLevel.
                /// </summary>
                private Vector2 mLevel = CameraLevel.UI;

                public CameraLevel(Vector2 level)
                {
                    mLevel = level;
                }

                public Vector2 Level
                {
                    get { return mLevel; }
                }
            }
        }
    }
}
