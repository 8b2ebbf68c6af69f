/*
 * Defines Ctrl, Alt and Shift as distinct single bits 0x1000, 0x2000 and 0x4000.
 */
namespace PelsaZa
{
    enum KEYFLAGS
    {
        FLAG_CTRL_KEY = 4096,
        FLAG_ALT_KEY = 8192,
        FLAG_SHIFT_KEY = 16384,
    }
}
