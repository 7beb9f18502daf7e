// Stand-in for the LWF Flash-animation player (LWF.LWF), written from src's callers (SWF_*.cs).
// Nothing is drawn.
namespace LWF
{
    public class LWF
    {
        public Movie rootMovie = new Movie();

        /// <summary>
        /// Nothing is drawn, so there is nothing to scale.
        /// </summary>
        public void ScaleForWidth(int stageWidth)
        {
        }
    }
}
