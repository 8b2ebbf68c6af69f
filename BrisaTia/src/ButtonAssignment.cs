using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace BrisaTia
{
    /// <summary>
    /// One binding per button slot; Function holds a ButtonFunctions value, and the two strings
    /// hold the keystroke and launch data written beside it.
    /// </summary>
    public class ButtonFunction
    {
        /// <summary>
        /// Strings start empty so SetValue never receives null when a binding without keystroke or
        /// launch data is written.
        /// </summary>
        public ButtonFunction()
        {
            LaunchApplication = string.Empty;
            KeyStrokeRecordString = string.Empty;
            KeyStrokeRecordReg = string.Empty;
        }

        public int Function { get; set; }
        public string KeyStrokeRecordString { get; set; } // Human readable keystroke name
        public string KeyStrokeRecordReg { get; set; }
        public string LaunchApplication { get; set; }
    }

    /// <summary>
    /// Converts and stores button bindings across the per-model registry trees under CurrentUser.
    /// </summary>
    public class ButtonAssignment
    {
        Tuple<int, int> versionsToFind;


        public ButtonAssignment(int oldVersion, int newVersion)
        {
            versionsToFind = new Tuple<int, int >(oldVersion, newVersion);      
        }

        /// <summary>
        /// Repopulate new subkeys in the registry, after erasing wrong format
        /// of subkeys that was done in 5.0.3
        /// </summary>
        /// <param name="force"></param>
        public static void PopulateRegistryWithDefaults(bool force)
        {
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys)
            {
                string regEntry = @"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion.ToString();

                // The key is opened read-only; it is only tested for existence unless it gets
                // recreated below.
                RegistryKey cuProductVersion = Registry.CurrentUser.OpenSubKey(regEntry);

                // With force set, existing values are overwritten with defaults even when the
                // subkey already exists.
                if (cuProductVersion == null || force)
                {
                    // create the subkey
                    cuProductVersion = Registry.CurrentUser.CreateSubKey(regEntry);

                    // populate the subkey with default values
                    int[] defaultButtonFunctions;
                    // Every model in this dictionary has a table, so the lookup always succeeds;
                    // each table must hold at least ButtonFunctionRegkeys.Length entries or the
                    // loop below throws.
                    Constants.ZalreviaMouseButtonsDefaultBindings.TryGetValue(productVersion, out defaultButtonFunctions);

                    for (int i = 0; i < Constants.ButtonFunctionRegkeys.Length; i++)
                    {
                        // Function codes are stored as strings, e.g. model 4 writes "49" to
                        // MButton6.
                        cuProductVersion.SetValue(Constants.ButtonFunctionRegkeys[i], defaultButtonFunctions[i].ToString());
                    }

                    for (int i = 0; i < Constants.ButtonKeyStrokeRegkeys.Length; i++)
                    {
                        cuProductVersion.SetValue(Constants.ButtonKeyStrokeRegkeys[i], string.Empty);
                    }

                    for (int i = 0; i < Constants.ButtonKeyLaunchRegkeys.Length; i++)
                    {
                        cuProductVersion.SetValue(Constants.ButtonKeyLaunchRegkeys[i], string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Update registry for disparity between set button values in ZalreviaMouse1ExecService and ZalreviaMouse1Tray service.
        /// 
        /// ZalreviaMouse1ExecService uses keys from CurrentUser\Control Panel\Mouse.
        /// ZalreviaMouseTray service uses keys from CurrentUser\Software\Rentador\Rentador Mouse Manager
        /// 
        /// </summary>
        public static void MigrateMouseExecRegistryKeysToSystrayTree()
        {
            // All the keys necessary to set mouse button behaviour
            string[] allKeys = new string[Constants.ButtonFunctionRegkeys.Length + Constants.ButtonKeyStrokeRegkeys.Length + Constants.ButtonKeyLaunchRegkeys.Length];
            // Value names are laid out as ten function names, then ten keystroke names, then ten
            // launch names.
            Constants.ButtonFunctionRegkeys.CopyTo(allKeys, 0);
            Constants.ButtonKeyStrokeRegkeys.CopyTo(allKeys, Constants.ButtonFunctionRegkeys.Length);
            Constants.ButtonKeyLaunchRegkeys.CopyTo(allKeys, Constants.ButtonFunctionRegkeys.Length + Constants.ButtonKeyStrokeRegkeys.Length);

            // The same global values are copied into every model subtree, so all models end up
            // with the CurrentUser mouse settings.
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys) // I need to iterate through all products
            {
                // Open registry key in the ZalreviaMouseExec tree
                RegistryKey cuMouse = Registry.CurrentUser.OpenSubKey(@"Control Panel\Mouse");
                
                // Open registry key in the Zalrevia CPL / Systray tree
                RegistryKey cuProductVersion = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion, true);
                
                // Copy globals
                foreach (string key in allKeys)
                {
                    // Only values present in Control Panel\Mouse are copied; existing model values
                    // stay when the source has none.
                    object value = cuMouse.GetValue(key);
                    if (value != null)
                    {
                        // cuProductVersion is null when the model subkey does not exist, so
                        // PopulateRegistryWithDefaults must run first.
                        cuProductVersion.SetValue(key, value);
                    }
                }

                // Perform per application custom settings
                // Copy /App subkey tree
                cuMouse = Registry.CurrentUser.OpenSubKey(@"Control Panel\Mouse\App");
                // CreateSubKey is used so an App subkey exists even when there is nothing to copy.
                cuProductVersion = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion + @"\App");
                
                if (cuMouse != null)
                {
                    RecursiveCopyKey(cuMouse, cuProductVersion);
                }
            }
        }

        /// <summary>
        /// Update registry for disparity between set button values in ZalreviaMouse1ExecService and ZalreviaMouse1Tray service.
        /// 
        /// ZalreviaMouse1ExecService uses keys from CurrentUser\Control Panel\Mouse
        /// ZalreviaMouseTray service uses keys from CurrentUser\Software\Rentador\Rentador Mouse Manager
        /// 
        /// Used in the scenario that installation is performed in interactive mode, with custom settings
        /// and chosen product version, but getting into maintenance mode was done using setup.exe RunZalreviaMgr=114
        /// in these circumstances setup has nothing to do with ZalreviaTray regkeys tree.
        /// </summary>
        public static void CloneSystrayRegistryKeysToMouseExecTree(int productVersion)
        {
            // All the keys necessary to set mouse button behaviour
            string[] allKeys = new string[Constants.ButtonFunctionRegkeys.Length + Constants.ButtonKeyStrokeRegkeys.Length + Constants.ButtonKeyLaunchRegkeys.Length];
            Constants.ButtonFunctionRegkeys.CopyTo(allKeys, 0);
            Constants.ButtonKeyStrokeRegkeys.CopyTo(allKeys, Constants.ButtonFunctionRegkeys.Length);
            Constants.ButtonKeyLaunchRegkeys.CopyTo(allKeys, Constants.ButtonFunctionRegkeys.Length + Constants.ButtonKeyStrokeRegkeys.Length);

            // Open registry key in the Zalrevia CPL / Systray tree
            using (RegistryKey cuProductVersion = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion))

            // Open registry key in the ZalreviaMouseExec tree
            using (RegistryKey cuMouse = Registry.CurrentUser.OpenSubKey(@"Control Panel\Mouse", true))

            // Nothing is copied unless both trees exist.
            if (cuProductVersion != null && cuMouse != null)
            {
                // The whole model subtree, including its App subkey, is copied under Control
                // Panel\Mouse, overwriting values of the same name.
                RecursiveCopyKey(cuProductVersion, cuMouse);
            }
        }


        public static void MigrateButtonBindings()
        {
            // Defaults must exist before migration, since the copy opens model keys without
            // creating them.
            PopulateRegistryWithDefaults(false); // When upgrade, recreate new registry keys and populate them with default values, if not already present

            MigrateMouseExecRegistryKeysToSystrayTree(); // Make sure that ZalreviaMouse1ExecService and ZalreviaMouse1Tray service are working on the same regkeys
        }


        /// <summary>
        /// Index is the source button slot, value is the target slot; -1 and -2 leave the target
        /// default. E.g. 4to5 moves slot 4 (MButton5) to slot 3 (MButton4).
        /// </summary>
        static int[] Zalrevia3to4 = { 0, 1, 2, 3, 4, -1, -1, -1, -1, -1 };
        static int[] Zalrevia3to5 = { 0, 1, 2, -2, 3, -2, -2, -2, -2, -2 };

        static int[] Zalrevia4to3 = { 0, 1, 2, 3, 4, -2, -2, -2, -2, -2 };
        static int[] Zalrevia4to5 = { 0, 1, 2, -2, 3, 4, 6, 7, 8, 9 };

        static int[] Zalrevia5to3 = { 0, 1, 2, 4, -2, -2, -2, -2, -2, -2 };
        static int[] Zalrevia5to4 = { 0, 1, 2, 4, 5, -2, 6, 7, 8, 9 };

        /// <summary>
        /// Not listed in ButtonAssignmentRules, so no lookup in this class reaches it.
        /// </summary>
        static int[] ZalreviaUnknownTo3 = { 0, 1, 2, -1, 3, -2, -2, -2, -2, -2 };

        /// <summary>
        /// Names the negative markers in the conversion tables; the tables use the literals.
        /// </summary>
        enum MigrationType : int 
        {
            AddDefault = -1, Delete = -2 
        };


        /// <summary>
        /// Keyed by (from model, to model); a pair with no entry makes KeepButtonFunctions skip
        /// that target model.
        /// </summary>
        public static Dictionary<Tuple<int,int>, int[]> ButtonAssignmentRules = new Dictionary<Tuple<int,int>, int[]>
        {
            { new Tuple<int,int>(3,4), Zalrevia3to4 },
            { new Tuple<int,int>(3,5), Zalrevia3to5 },
            { new Tuple<int,int>(4,3), Zalrevia4to3 },
            { new Tuple<int,int>(4,5), Zalrevia4to5 },
            { new Tuple<int,int>(5,3), Zalrevia5to3 },
            { new Tuple<int,int>(5,4), Zalrevia5to4 }
        };

        /// <summary>
        /// Translates and remaps the ButtonFunction entries for each product and writes them to the registry
        /// </summary>
        /// <param name="btnFunctionList"></param>
        public static void KeepButtonFunctions(int currentProductVersion, List<ButtonFunction> btnFunctionList, string forApplication = "")
        {
            // On a same-model pass the list is used as is; a pair without a rule skips the model
            // and writes nothing.
            List<ButtonFunction> translatedBtnFunctionList = btnFunctionList;

            // if versions are different, convert and remap the entries to default functions
            // or Delete entries for other versions as well
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys) // Go through All products, delete/add or convert and remap specific binding rule
            {
                if (productVersion != currentProductVersion)
                {
                    int[] conversionTable;
                    ButtonAssignmentRules.TryGetValue(new Tuple<int, int>(currentProductVersion, productVersion), out conversionTable);

                    if (conversionTable == null || conversionTable.Length == 0)
                    {
                        continue;
                    }

                    // Build new product default bindings
                    int[] defaultButtonFunctions;
                    // The target model starts from its own defaults, so buttons the table does not
                    // map keep the default binding.
                    Constants.ZalreviaMouseButtonsDefaultBindings.TryGetValue(productVersion, out defaultButtonFunctions);
                    translatedBtnFunctionList = new List<ButtonFunction>();
                    for (int i = 0; i < Constants.ButtonFunctionRegkeys.Length; i++)
                    {
                        ButtonFunction bf = new ButtonFunction();
                        bf.Function = defaultButtonFunctions[i];
                        translatedBtnFunctionList.Add(bf);
                    }

                    // Import specific bindings for each button
                    for (int i = 0; i < (Constants.ButtonFunctionRegkeys.Length); i++)
                    {
                        // Several sources must not share a target, or the later slot wins.
                        int index = conversionTable[i];
                        if (conversionTable[i] >= 0)
                        {
                            // The same ButtonFunction object is shared between the source and
                            // target lists, not copied.
                            translatedBtnFunctionList[index] = btnFunctionList[i];
                        }
                    }
                }
                else
                {
                    // versions were identical
                    translatedBtnFunctionList = btnFunctionList;

                    // also write each button's binding to the ZalreviaMouseExec tree
                    for (int i = 0; i < btnFunctionList.Count; i++)
                    {                        
                        // Only the current model's bindings reach Control Panel\Mouse.
                        KeepButtonFunctionForMouseExec(i, translatedBtnFunctionList[i], forApplication);
                    }
                }

                // The count of btnFunctionList bounds the write; it must not exceed the ten slots,
                // or the regkey arrays throw.
                for (int i = 0; i < btnFunctionList.Count; i++)
                {
                    // Values are written only into keys that already exist; SetMouseButtonOption
                    // does nothing when the key is missing.
                    KeepButtonFunction(productVersion, i, translatedBtnFunctionList[i], forApplication);
                }
            }
        }

        private static void KeepButtonFunction(int productVersion, int buttonIndex, ButtonFunction btnFunction, string forApplication = "")
        {
            RegistryUtils.SetMouseButtonOption(productVersion, Constants.ButtonFunctionRegkeys[buttonIndex], btnFunction.Function.ToString(), forApplication);
            RegistryUtils.SetMouseButtonOption(productVersion, Constants.ButtonKeyStrokeRegkeys[buttonIndex], btnFunction.KeyStrokeRecordReg, forApplication);
            RegistryUtils.SetMouseButtonOption(productVersion, Constants.ButtonKeyLaunchRegkeys[buttonIndex], btnFunction.LaunchApplication, forApplication);
        }

        private static void KeepButtonFunctionForMouseExec(int buttonIndex, ButtonFunction btnFunction, string forApplication = "")
        {
            RegistryUtils.SetMouseButtonOptionForMouseExec(Constants.ButtonFunctionRegkeys[buttonIndex], btnFunction.Function.ToString(), forApplication);
            RegistryUtils.SetMouseButtonOptionForMouseExec(Constants.ButtonKeyStrokeRegkeys[buttonIndex], btnFunction.KeyStrokeRecordReg, forApplication);
            RegistryUtils.SetMouseButtonOptionForMouseExec(Constants.ButtonKeyLaunchRegkeys[buttonIndex], btnFunction.LaunchApplication, forApplication);
        }

        /// <summary>
        /// The App subkey is created for every model with a subtree; models without one are
        /// skipped.
        /// </summary>
        public static void AddSpecificApplicationFullpath(string applicationName, string fullPath)
        {
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys) // iterate through all products
            {
                RegistryUtils.SetSpecificApplicationFullPath(productVersion, applicationName, fullPath);
            }
        }

        static public void DeleteSpecificApplication(string applicationName)
        {
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys)
            {
                RegistryUtils.DeleteSpecificApplication(productVersion, applicationName);
            }
        }

        static public void DeleteAllSpecificApplications()
        {
            foreach (int productVersion in Constants.ZalreviaMouseButtonsDefaultBindings.Keys)
            {
                RegistryUtils.DeleteAllSpecificApplications(productVersion);
            }
        }

        // Gives ability to clone registry subtrees, regulates data type automatically so that regkeys are valid after copy
        static private void RecursiveCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            // The value kind is kept so that DWORD and multi-string values stay the same type in
            // the copy.
            foreach (string valueName in sourceKey.GetValueNames())
            {
                object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            // Subkeys are created under the destination before recursing, so the whole tree is
            // mirrored; nothing is deleted from the destination.
            foreach (string sourceSubKeyName in sourceKey.GetSubKeyNames())
            {
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
                RecursiveCopyKey(sourceSubKey, destSubKey);
                sourceSubKey.Close();
                destSubKey.Close();
            }
        }

    }
}
