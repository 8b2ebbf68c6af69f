/*
 * Groups a sound file name, an untyped state object and a playing flag.
 */
namespace PelsaZa.Custom_Panel
{
    class PlayState
    {
        public string soundFileName { get; set; }
        public object stateInfo { get; set; }
        public bool isPlaying { get; set; }
    }
}
