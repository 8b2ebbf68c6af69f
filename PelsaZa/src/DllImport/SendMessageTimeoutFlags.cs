/*
 * Lists combinable SendMessageTimeout flag bits; SMTO_NORMAL means no bit is set.
 */
using System;

namespace PelsaZa.DllImport
{
    [Flags]
    internal enum SendMessageTimeoutFlags : uint
    {
        SMTO_NORMAL = 0x0,
        SMTO_BLOCK = 0x1,
        SMTO_ABORTIFHUNG = 0x2,
        SMTO_NOTIMEOUTIFNOTHUNG = 0x8
    }
}
