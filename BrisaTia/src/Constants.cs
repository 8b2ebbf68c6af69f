/*
 * Holds the fixed values the installer code shares: the window titles and process name used to
 * close running tools, hardware ID strings for matching devices, registry paths, the button
 * function codes, and the default bindings for each model. The three registry-name arrays and each
 * default-binding array run in parallel, so index i is one button slot, and ButtonAssignment reads
 * and writes them together by that index. ZalreviaMouseButtonsDefaultBindings decides which
 * product versions every per-version loop in ButtonAssignment visits. Its keys also become the
 * names of the per-version subkeys under the manager key in HKEY_CURRENT_USER. All members are
 * static or const, so nothing needs to be set up before use.
 */
namespace BrisaTia
{
    internal class Constants
    {
        /// <summary>
        /// DriverManager.KillRentadorManagerAndExec passes this to FindWindow to send WM_CLOSE, so
        /// it must match the window title exactly, character for character, or the window stays
        /// open.
        /// </summary>
        public const string MOUSE_MANAGER_WIN_TITLE = "Rentador Mouse Manager v5.61";
        /// <summary>
        /// Process.GetProcessesByName takes the name without the ".exe" extension, so this holds
        /// the bare process name.
        /// </summary>
        public const string ZALREVIA_EXE_PROCESS_NAME = "ZalreviaMouseExec";
        /// <summary>
        /// DriverManager adds a running number starting at 1 for each process found, so the titles
        /// it looks for are "Rentador1", "Rentador2" and so on.
        /// </summary>
        public const string EME_PUBLIC_MAIN_WINDOW_NAME_PREFIX = "Rentador";
        /// <summary>
        /// Windows hardware ID strings in the "HID\VID_...&amp;PID_..." form; model 3 has one plain
        /// ID plus separate right- and left-hand IDs, while models 4 and 5 have only the two handed
        /// IDs.
        /// </summary>
        public const string HID_ZALREVIA_3 = @"HID\VID_1A7C&PID_0068";
        public const string HID_ZALREVIA_3_RIGHTHAND = @"HID\VID_1A7C&PID_0168";
        public const string HID_ZALREVIA_3_LEFTHAND = @"HID\VID_1A7C&PID_0169";
        public const string HID_ZALREVIA_4_RIGHTHAND = @"HID\VID_1A7C&PID_0191";
        public const string HID_ZALREVIA_4_LEFTHAND = @"HID\VID_1A7C&PID_0192";
        public const string HID_ZALREVIA_5_RIGHTHAND = @"HID\VID_1A7C&PID_0195";
        public const string HID_ZALREVIA_5_LEFTHAND = @"HID\VID_1A7C&PID_0196";
        /// <summary>
        /// USB counterparts of the HID IDs above, with the same vendor and product pairs, so a
        /// device can be matched under either bus prefix.
        /// </summary>
        public const string USB_ZALREVIA_3 = @"USB\VID_1A7C&PID_0068";
        public const string USB_ZALREVIA_3_RIGHTHAND = @"USB\VID_1A7C&PID_0168";
        public const string USB_ZALREVIA_3_LEFTHAND = @"USB\VID_1A7C&PID_0169";
        public const string USB_ZALREVIA_4_RIGHTHAND = @"USB\VID_1A7C&PID_0191";
        public const string USB_ZALREVIA_4_LEFTHAND = @"USB\VID_1A7C&PID_0192";
        public const string USB_ZALREVIA_5_RIGHTHAND = @"USB\VID_1A7C&PID_0195";
        public const string USB_ZALREVIA_5_LEFTHAND = @"USB\VID_1A7C&PID_0196";
        /// <summary>
        /// A relative path; the code opens it under HKEY_CURRENT_USER, where the exec tree keeps
        /// button values and an App subkey for per-application settings.
        /// </summary>
        public const string MOUSE_REGKEY = @"Control Panel\Mouse";
        /// <summary>
        /// The same relative path is opened under HKEY_LOCAL_MACHINE for InstallFolder, Version,
        /// ProductCode and IsFirstPlugin, and under HKEY_CURRENT_USER, where the per-version
        /// subkeys "3", "4" and "5" sit below it.
        /// </summary>
        public const string INSTALLFOLDER_REGKEY = @"SOFTWARE\Rentador\Rentador Mouse Manager";

        /// <summary>
        /// Every member is static or const, so an instance carries no state of its own.
        /// </summary>
        public Constants() { }

        // Array with strings to attempt match when search for Zalrevia devices in Windows
        public static string[] ZalreviaHwidArray = { HID_ZALREVIA_3,
                                        HID_ZALREVIA_3_RIGHTHAND, HID_ZALREVIA_3_LEFTHAND,
                                        HID_ZALREVIA_4_RIGHTHAND, HID_ZALREVIA_4_LEFTHAND, 
                                        HID_ZALREVIA_5_RIGHTHAND, HID_ZALREVIA_5_LEFTHAND,
                                        USB_ZALREVIA_3,
                                        USB_ZALREVIA_3_RIGHTHAND, USB_ZALREVIA_3_LEFTHAND,
                                        USB_ZALREVIA_4_RIGHTHAND, USB_ZALREVIA_4_LEFTHAND, 
                                        USB_ZALREVIA_5_RIGHTHAND, USB_ZALREVIA_5_LEFTHAND };
                                        

        /// <summary>
        /// Zalrevia Mouse types
        /// </summary>
        public enum MouseType { Other = 0, ZALREVIA3, ZALREVIA4, ZALREVIA5 };

        /// <summary>
        /// Bindings by mouse/by button
        /// </summary>
        public enum ButtonFunctions
        {
            /// <summary>
            /// Each member's ordinal is the number stored as a string in the MButton registry
            /// values, for example FI_BACK is written as "6". Inserting or reordering members would
            /// change what values already in the registry mean.
            /// </summary>
            FI_DISABLED,                // 0
            FI_LEFTCLICK,               // 1
            FI_RIGHTCLICK,              // 2
            FI_WHEEL_MIDDLECLICK,       // 3
            FI_ALT,                     // 4
            FI_AUTOPAN,                 // 5
            FI_BACK,                    // 6
            FI_BACKSPACE,               // 7
            FI_CLOSE,                   // 8
            FI_COPY,                    // 9
            FI_CTRL,                    // 10
            FI_CUT,                     // 11
            FI_DELETE,                  // 12
            FI_DOUBLECLICK,             // 13
            FI_DRAGSCROLL,              // 14
            FI_ENTER,                   // 15
            FI_ESC,                     // 16
            FI_EXPLORER,                // 17
            FI_F1,                      // 18
            FI_F2,                      // 19
            FI_F3,                      // 20
            FI_F4,                      // 21
            FI_F5,                      // 22
            FI_F6,                      // 23
            FI_F7,                      // 24
            FI_F8,                      // 25
            FI_F9,                      // 26
            FI_F10,                     // 27
            FI_F11,                     // 28
            FI_F12,                     // 29
            FI_FORWARD,                 // 30
            FI_KEYSTROKERECORDING,      // 31
            FI_LAUNCHAPPLICATION,       // 32
            FI_MAXIMIZE,                // 33
            FI_MINIMIZE,                // 34
            FI_PAGEDOWN,                // 35
            FI_PAGEUP,                  // 36
            FI_PASTE,                   // 37
            FI_POINTERSPEEDTOGGLE,      // 38
            FI_PRINTSCREEN,             // 39
            FI_RUN,                     // 40
            FI_SHIFT,                   // 41
            FI_SHOW_HIDE_DESKTOP,       // 42
            FI_SPACEBAR,                // 43
            FI_START,                   // 44
            FI_SWITCHAPPLICATION,       // 45
            FI_TAB,                     // 46
            FI_UNDO,                    // 47
            FI_ZOOM,                    // 48
            /// <summary>
            /// Used as the default on the button that switches to the secondary layer; while that
            /// layer is active, the MButtonNSecondaryFunc slots take effect.
            /// </summary>
            FI_SECONDARY_FUNCTION,      // 49
            FI_HORIZONTAL_SCROLL        // 50
        };

        /// <summary>
        /// Model codes are used as the Version value field in the registry.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Constants.MouseType, int> ModelCodes =
            new System.Collections.Generic.Dictionary<Constants.MouseType, int>{
                {Constants.MouseType.ZALREVIA3, 3},
                {Constants.MouseType.ZALREVIA4, 4},
                {Constants.MouseType.ZALREVIA5, 5},
                {Constants.MouseType.Other, 0}
            };

        /// <summary>
        /// Model names that pure HID cares about.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Constants.MouseType> ModelNames =
            new System.Collections.Generic.Dictionary<string, Constants.MouseType>{
                {"Rentador VerticalMouse 3", Constants.MouseType.ZALREVIA3},
                {"Rentador VerticalMouse 3 Wireless - Right Hand", Constants.MouseType.ZALREVIA3},
                {"Rentador VerticalMouse 3 Wireless - Left Hand", Constants.MouseType.ZALREVIA3},
                {"Rentador VerticalMouse 4", Constants.MouseType.ZALREVIA4},
                {"Rentador VerticalMouse 4 (left handed)", Constants.MouseType.ZALREVIA4},
                {"Rentador VerticalMouse 5", Constants.MouseType.ZALREVIA5},
                {"Rentador VerticalMouse 5 (left handed)", Constants.MouseType.ZALREVIA5}
            };

        
        /// <summary>
        /// Ten button slots: indexes 0 to 5 are buttons 1 to 6, and 6 to 9 are the secondary
        /// functions of buttons 1 to 4. ButtonAssignment indexes this array, the two below, every
        /// default-binding array and every conversion table with the same i, so all of them must
        /// keep the same length and order.
        /// </summary>
        public static readonly string[] ButtonFunctionRegkeys = {
                                                                    "MButton1",
                                                                    "MButton2",
                                                                    "MButton3",
                                                                    "MButton4",
                                                                    "MButton5",
                                                                    "MButton6",
                                                                    "MButton1SecondaryFunc",
                                                                    "MButton2SecondaryFunc",
                                                                    "MButton3SecondaryFunc",
                                                                    "MButton4SecondaryFunc"
                                                                };

        /// <summary>
        /// Slots 6 to 9 are named "6And1" to "6And4" so that, by position, they line up with
        /// MButton1SecondaryFunc to MButton4SecondaryFunc. PopulateRegistryWithDefaults writes an
        /// empty string to each of these names.
        /// </summary>
        public static readonly string[] ButtonKeyStrokeRegkeys = {
                                                                    "KeyStrokeRecord1",
                                                                    "KeyStrokeRecord2",
                                                                    "KeyStrokeRecord3",
                                                                    "KeyStrokeRecord4",
                                                                    "KeyStrokeRecord5",
                                                                    "KeyStrokeRecord6",
                                                                    "KeyStrokeRecord6And1",
                                                                    "KeyStrokeRecord6And2",
                                                                    "KeyStrokeRecord6And3",
                                                                    "KeyStrokeRecord6And4"
                                                                };
        /// <summary>
        /// Laid out in the same slot order as the keystroke names. KeepButtonFunction writes the
        /// launch path from ButtonFunction.LaunchApplication here under the same button index.
        /// </summary>
        public static readonly string[] ButtonKeyLaunchRegkeys = {
                                                                    "LaunchApplication1",
                                                                    "LaunchApplication2",
                                                                    "LaunchApplication3",
                                                                    "LaunchApplication4",
                                                                    "LaunchApplication5",
                                                                    "LaunchApplication6",
                                                                    "LaunchApplication6And1",
                                                                    "LaunchApplication6And2",
                                                                    "LaunchApplication6And3",
                                                                    "LaunchApplication6And4"
                                                                };                       

        /// <summary>
        /// Hard coded values that match the default ZalreviaMouse3 settings that would be created by the driver service
        /// when the system is starting/restarting
        /// </summary>
        public static int[] ZalreviaMouse3ButtonsDefaultBinding = 
        {                                                                                                                                
                                        (int)ButtonFunctions.FI_LEFTCLICK,
                                        (int)ButtonFunctions.FI_DOUBLECLICK,
                                        (int)ButtonFunctions.FI_RIGHTCLICK,
                                        (int)ButtonFunctions.FI_FORWARD,
                                        (int)ButtonFunctions.FI_BACK,
                                        (int)ButtonFunctions.FI_DISABLED,         //MButton6
                                        (int)ButtonFunctions.FI_DISABLED,         //MButton1SecondaryFunc
                                        (int)ButtonFunctions.FI_DISABLED,         //MButton2SecondaryFunc
                                        (int)ButtonFunctions.FI_DISABLED,         //MButton3SecondaryFunc
                                        (int)ButtonFunctions.FI_DISABLED          //MButton4SecondaryFunc
                                    };

        /// <summary>
        /// Model 4 puts the secondary-function switch on MButton6 (slot 5). For example,
        /// PopulateRegistryWithDefaults writes "49" to MButton6 and writes "1", "13" and "2" to the
        /// first three secondary slots.
        /// </summary>
        public static int[] ZalreviaMouse4ButtonsDefaultBinding =                        
                                    {
                                        (int)ButtonFunctions.FI_LEFTCLICK,
                                        (int)ButtonFunctions.FI_DOUBLECLICK,
                                        (int)ButtonFunctions.FI_RIGHTCLICK,
                                        (int)ButtonFunctions.FI_FORWARD,
                                        (int)ButtonFunctions.FI_BACK,
                                        (int)ButtonFunctions.FI_SECONDARY_FUNCTION,//MButton6, while on regular function
                                        (int)ButtonFunctions.FI_LEFTCLICK,         //MButton1SecondaryFunc
                                        (int)ButtonFunctions.FI_DOUBLECLICK,       //MButton2SecondaryFunc
                                        (int)ButtonFunctions.FI_RIGHTCLICK,        //MButton3SecondaryFunc
                                        (int)ButtonFunctions.FI_DISABLED,          //MButton4SecondaryFunc
                                    };

        /// <summary>
        /// Model 5 moves BACK to slot 3 and the switch to slot 4. Traced through Zalrevia4to5
        /// {0,1,2,-2,3,4,6,...}: model 4's slot 3 (FORWARD) is dropped, its slot 4 (BACK) lands in
        /// slot 3, and its slot 5 (switch, 49) lands in slot 4. Nothing maps to slot 5, so it keeps
        /// FI_DISABLED.
        /// </summary>
        public static int[] ZalreviaMouse5ButtonsDefaultBinding = 
                                    {
                                        (int)ButtonFunctions.FI_LEFTCLICK,
                                        (int)ButtonFunctions.FI_DOUBLECLICK,
                                        (int)ButtonFunctions.FI_RIGHTCLICK,
                                        (int)ButtonFunctions.FI_BACK,
                                        (int)ButtonFunctions.FI_SECONDARY_FUNCTION, //MButton5, while on regular function
                                        (int)ButtonFunctions.FI_DISABLED,           //MButton6 (N/A), set anyway
                                        (int)ButtonFunctions.FI_LEFTCLICK,          //MButton1SecondaryFunc
                                        (int)ButtonFunctions.FI_DOUBLECLICK,        //MButton2SecondaryFunc
                                        (int)ButtonFunctions.FI_RIGHTCLICK,         //MButton3SecondaryFunc
                                        (int)ButtonFunctions.FI_DISABLED,           //MButton4SecondaryFunc
                                    };

        /// <summary>
        /// Keys 3, 4 and 5 equal the ModelCodes values of the three models, and MouseType.Other (0)
        /// has no entry. Adding a key makes every loop in ButtonAssignment visit that version, so
        /// its array needs ten entries. KeepButtonFunctions then also skips it until a matching
        /// pair is added to ButtonAssignmentRules.
        /// </summary>
        public static System.Collections.Generic.Dictionary<int,int[]> ZalreviaMouseButtonsDefaultBindings =
            new System.Collections.Generic.Dictionary<int, int[]>{
                {3, Constants.ZalreviaMouse3ButtonsDefaultBinding},
                {4, Constants.ZalreviaMouse4ButtonsDefaultBinding},
                {5, Constants.ZalreviaMouse5ButtonsDefaultBinding}
            };

    }
}
