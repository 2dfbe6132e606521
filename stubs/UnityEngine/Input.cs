// Stand-in for the Unity engine: Input with no device attached (no keys pressed, no touches,
// a gyroscope that reads zero) and the Screen of a fixed 1280x720 window.
namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97,
        Escape = 27
    }

    public enum TouchPhase
    {
        Moved = 1,
        Ended = 3
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Vector3 rotationRate;
    }

    public static class Input
    {
        private static readonly Gyroscope s_Gyro = new Gyroscope();

        public static Gyroscope gyro
        {
            get { return s_Gyro; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
