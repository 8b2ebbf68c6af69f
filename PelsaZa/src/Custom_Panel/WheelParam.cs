/*
 * Carries mouse wheel settings: an acceleration switch with its amount and a scroll-lines switch
 * with its count.
 */
namespace PelsaZa.Custom_Panel
{
    internal class WheelParam
    {
        /// <summary>
        /// AcceleratedScroll comes first here, unlike the property order, so check positional
        /// arguments carefully.
        /// </summary>
        public WheelParam(int acceleratedScroll, bool enableAcceleration, bool enableScrollLines, int scrollLines)
        {
            AcceleratedScroll = acceleratedScroll;
            EnableAcceleration = enableAcceleration;
            EnableScrollLines = enableScrollLines;
            ScrollLines = scrollLines;
        }
        public bool EnableAcceleration { get; set; }
        public bool EnableScrollLines { get; set; }
        public int AcceleratedScroll { get; set; }
        public int ScrollLines { get; set; }
    }
}
