/*
 * Lists SystemParametersInfo update flags; SPIF_SENDCHANGE and SPIF_SENDWININICHANGE share 0x02.
 */
using System;

namespace PelsaZa.DllImport
{
    [FlagsAttribute]
    public enum SPIF
    {
        None = 0x00,
        SPIF_UPDATEINIFILE = 0x01,
        SPIF_SENDCHANGE = 0x02,
        SPIF_SENDWININICHANGE = 0x02
    }
}
