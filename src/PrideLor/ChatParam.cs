/*
 * Layout data for chat display: ChatItemTransformTitle fixes its offset at construction,
 * ChatWndParam is an open bag of window settings, and ChatParam holds constants and static sizes,
 * spacings, marker characters and scales.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// Width, LineNum and LineWidth stay publicly writable, while Offset can only be set
            /// through the constructor.
            /// </summary>
            public class ChatItemTransformTitle
            {
                public uint Width;
                public int LineNum;
                public float LineWidth;

                public ChatItemTransformTitle(uint width, int lineNum, float lineWidth, Vector2 offset)
                {
                    Width = width;
                    LineNum = lineNum;
                    LineWidth = lineWidth;
                    Offset = offset;
                }

                public Vector2 Offset { get; private set; }
            }

            /// <summary>
            /// Every field is public and writable; m_Name, m_Text and m_Channel have no
            /// initializer, so the strings start null and the channel takes its enum's zero value.
            /// </summary>
            public class ChatWndParam
            {
                public uint m_RoleId = 0;
                public string m_Name;
                public string m_Text;
                public ChatChannel m_Channel;
                public bool m_NeedFixedChannel = false;
                public uint m_ClothEffectTransfromId = 0;
                public UIFlag m_ChatUIComeFromFlag = UIFlag.Null;
            }

            public class ChatParam
            {
                public const int BigScreenWidth = 664;
                public const int SmallScreenWidth = 260;
                public const int HornScreenWidth = 320;  //喇叭框的宽度320
                public const int MyDanceGroupScreenWidth = 390;  //舞蹈团聊天框的宽度390
                public const int FontScale = 24;
                public const int FontScaleSmall = 18;
                public const int FontScaleDanceGroup = 20;
                public const int MaxLine = 20;
                //缓存的信息最大个数
                public const int MaxChatCacheCount = 100;
                //小喇叭emoticon的偏移
                public const float SmallStartPosY = 0f;
                public const float SmallSpacing = 4f;
                //大喇叭emoticon的偏移
                public const float HornStartPosY = 0f;
                public const float HornSpacing = 10f;
                //聊天框emoticon的偏移
                public const float BigStartPosY = 0f;
                public const float BigSpacing = 3f;

                /// <summary>
                /// Computed once when the type initializes: Vector2.one * 60 gives (60, 60).
                /// </summary>
                public static readonly Vector2 s_BigEmoticonSize = Vector2.one * 60;

                public const ushort VIPLevel_MASK = 12345;

                public const float VIPICon_Height = 30; // vip icon 的高度
                public const float VIPICon_Width = 68; //vip icon 的宽度
                public const float VIPICON_WIDTH_SCALED = 49;
                public const string FillOneChar = " ";
                public const float VoiceIcon_Width = 71;
                public const float VoiceIcon_Height = 26;
                public const string VoiceSecondSymbol = "''";
                public const float VoiceSpriteScaleFactor = 2f;

                public const ushort ClothEffectTransform_MASK = 12345;

                /// <summary>
                /// The four marker characters '#', '&amp;', '@' and '$' are distinct, so any
                /// character matches at most one of them.
                /// </summary>
                public const char MotionSymbol = '#';
                public const char VIPSymbol = '&';                // vip的标记
                public const char VoiceSymbol = '@';                // 语音的标记
                public const char ClothEffectTransformSymbol = '$';
                /// <summary>
                /// Declared as a Vector3 but given only x and y, so z is 0; SmallHornScale below is
                /// a Vector2.
                /// </summary>
                public static Vector3 BigHornScale = new Vector3(26, 22);
                public static Vector2 SmallHornScale = new Vector2(15, 17);
            }
        }
    }
}
