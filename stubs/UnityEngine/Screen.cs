// Stand-in for the Unity engine API used by src: Screen and ScreenOrientation. Not the engine.
// The host sets the window size with Screen.SetResolution; the default is 1024x768.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public sealed class Screen
    {
        const int DefaultWidth = 1024;
        const int DefaultHeight = 768;

        static int s_Width = DefaultWidth;
        static int s_Height = DefaultHeight;
        static bool s_FullScreen;
        static ScreenOrientation s_Orientation = ScreenOrientation.AutoRotation;

        public static int width { get { return s_Width; } }

        public static int height { get { return s_Height; } }

        // Host's part: the size of the game's screen in pixels.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }

        // A fixed orientation turns the screen like a device does (width and height swap so
        // that portrait is taller than wide); AutoRotation leaves it as it is and then reports
        // the orientation the screen has.
        public static ScreenOrientation orientation
        {
            get
            {
                if (s_Orientation != ScreenOrientation.AutoRotation) return s_Orientation;
                return s_Width > s_Height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
            }
            set
            {
                s_Orientation = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                if ((portrait && s_Width > s_Height) || (landscape && s_Width < s_Height))
                {
                    int w = s_Width;
                    s_Width = s_Height;
                    s_Height = w;
                }
            }
        }

        public static bool autorotateToPortrait { get; set; } = true;

        public static bool autorotateToPortraitUpsideDown { get; set; } = true;

        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        // Called by EngineHost.Reset: back to 1024x768, windowed, auto-rotation.
        internal static void Reset()
        {
            s_Width = DefaultWidth;
            s_Height = DefaultHeight;
            s_FullScreen = false;
            s_Orientation = ScreenOrientation.AutoRotation;
            autorotateToPortrait = true;
            autorotateToPortraitUpsideDown = true;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
        }
    }
}
