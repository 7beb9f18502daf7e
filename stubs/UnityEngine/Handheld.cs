// Stand-in for the Unity engine API used by src: Handheld (full-screen movies). Not the engine.
// No movie is shown; the last movie asked for is recorded for the host or a test.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Full = 0
    }

    public class Handheld
    {
        // Stand-in API (host/test side, not Unity's): the path given to the last PlayFullScreenMovie.
        public static string LastMoviePath { get; set; }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            LastMoviePath = path;
            return true;
        }
    }
}
