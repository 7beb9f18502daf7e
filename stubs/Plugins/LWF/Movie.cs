// Stand-in for the LWF Flash-animation player (LWF.Movie), written from src's callers (SWF_*.cs).
// It keeps the frame number (from 1, as the callers' frame ranges do) and whether it plays.
// There is no movie data, so there is no last frame to loop at: a playing movie counts on.
namespace LWF
{
    public class Movie
    {
        public int currentFrame = 1;
        public float rotation;

        private bool m_Playing = true;

        public Movie GotoFrame(int frameNo)
        {
            currentFrame = frameNo;
            return this;
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        /// <summary>
        /// One frame of LWFObject.Update.
        /// </summary>
        internal void Advance()
        {
            if (m_Playing)
                currentFrame++;
        }
    }
}
