/*
 * Lists SystemParametersInfo action codes as get/set pairs for mouse, mouse speed and wheel scroll
 * lines.
 */
using System;

namespace PelsaZa.DllImport
{
    [FlagsAttribute]
    public enum SPI
    {
        SPI_GETMOUSE = 0x0003,
        SPI_SETMOUSE = 0x0004,
        SPI_GETMOUSESPEED = 0x0070,
        SPI_SETMOUSESPEED = 0x0071,
        SPI_GETWHEELSCROLLLINES = 0x0068,
        SPI_SETWHEELSCROLLLINES = 0x0069,
    }
}
