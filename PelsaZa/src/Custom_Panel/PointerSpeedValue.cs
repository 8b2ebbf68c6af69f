/*
 * Holds one set of pointer speed settings as a mutable data holder: a minimum pointer value,
 * on/off flags for pointers 1 to 3, four speeds and four enhance flags numbered 0 to 3, and a
 * shortcut text with Alt, Ctr and Shift modifiers. The constructor copies each argument into its
 * same-named property without any checks, so callers must pass the sixteen values in exact
 * positional order.
 */
namespace PelsaZa.Custom_Panel
{
    internal class PointerSpeedValue
    {
        public PointerSpeedValue(int minPointer, bool pointer1, bool pointer2, bool pointer3, int pointer0Speed, int pointer1Speed, int pointer2Speed, int pointer3Speed, bool enhance0, bool enhance1, bool enhance2, bool enhance3, string shortcutText, bool alt, bool ctr, bool shift)
        {
            MinPointer = minPointer;
            Pointer1 = pointer1;
            Pointer2 = pointer2;
            Pointer3 = pointer3;
            Pointer0Speed = pointer0Speed;
            Pointer1Speed = pointer1Speed;
            Pointer2Speed = pointer2Speed;
            Pointer3Speed = pointer3Speed;
            Enhance0 = enhance0;
            Enhance1 = enhance1;
            Enhance2 = enhance2;
            Enhance3 = enhance3;
            ShortcutText = shortcutText;
            Alt = alt;
            Ctr = ctr;
            Shift = shift;
        }
        public int MinPointer { get; set; }
        /// <summary>
        /// No Pointer0 flag exists, so pointer 0 has a speed and an enhance flag but no on/off
        /// switch.
        /// </summary>
        public bool Pointer1 { get; set; }
        public bool Pointer2 { get; set; }
        public bool Pointer3 { get; set; }
        public int Pointer0Speed { get; set; }
        public int Pointer1Speed { get; set; }
        public int Pointer2Speed { get; set; }
        public int Pointer3Speed { get; set; }
        public bool Enhance0 { get; set; }
        public bool Enhance1 { get; set; }
        public bool Enhance2 { get; set; }
        public bool Enhance3 { get; set; }
        /// <summary>
        /// These three modifier flags are stored independently of ShortcutText and are not checked
        /// against it.
        /// </summary>
        public bool Alt { get; set; }
        public bool Ctr { get; set; }
        public bool Shift { get; set; }
        public string ShortcutText { get; set; }
    }
}
