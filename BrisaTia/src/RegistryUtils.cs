using System;
using Microsoft.Win32;

namespace BrisaTia
{
    /// <summary>
    /// Reads and writes the manager's HKLM and HKCU keys; most getters return a default instead of
    /// throwing.
    /// </summary>
    public class RegistryUtils
    {
        /// <summary>
        /// Get install folder from the registry.
        /// </summary>
        /// <returns></returns>
        public static string GetInstallFolder()
        {
            try
            {
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // A missing InstallFolder value throws on ToString, and the catch turns
                        // that into an empty string.
                        return regkey.GetValue("InstallFolder").ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Get Zalrevia mouse version from the registry. It is the HKLM "Version" value
        /// at this location: [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// If the version value is not found, return 0. If the registry key does not exist, return 0.
        /// </summary>
        /// <returns></returns>
        public static int GetVersionFromRegistry()
        {
            int version = 0; // Default zero value.
            try
            {
                // L.U. Keys.
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // A missing value converts from null to 0, so a missing value and a
                        // missing key both give 0.
                        return Convert.ToInt32(regkey.GetValue("Version")); 
                    }
                }
            }
            catch(Exception)
            {
            }
            return version;
        }

        /// <summary>
        /// Set Zalrevia mouse version into the registry. It is the HKLM "Version" value at this location:
        /// [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns>True if it could write the version to registry.</returns>
        public static bool SetVersionToRegistry(int version, string productCode)
        {
            bool rtc = false; 
            try
            {
                // Write: [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                // HKLM writes need admin rights; a failure is swallowed and reported as false.
                using (RegistryKey regkey = Registry.LocalMachine.CreateSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // Version is written as a DWORD, so Convert.ToInt32 in the getters reads
                        // it back directly.
                        regkey.SetValue("Version", version);
                        regkey.SetValue("ProductCode", productCode);
                        rtc = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return rtc; 
        }


        #region Local versions - Current User context
        /// <summary>
        /// Get Zalrevia mouse version from the registry. It is the CU "Version" value sorted to this location:
        /// [HKEY_CURRENT_USER\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// If the version value is not found, return 0. If the registry key does not exist, return 0.
        /// </summary>
        /// <returns></returns>
        public static int GetVersionFromRegistryLocal()
        {
            int version = 0; // Default zero value.
            try
            {
                // CU Keys.
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.CurrentUser.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        return Convert.ToInt32(regkey.GetValue("Version"));
                    }
                }
            }
            catch (Exception)
            {
            }
            return version;
        }

        /// <summary>
        /// Set Zalrevia mouse version into the registry sorted to this location:
        /// [HKEY_CURRENT_USER\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns>True if it could write the version to registry.</returns>
        public static bool SetVersionToRegistryLocal(int version)
        {
            bool rtc = false;
            try
            {
                // Write: [HKEY_CURRENT_USER\SOFTWARE\Rentador\Rentador Mouse Manager]
                const string cukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                // ReadWriteSubTree makes the returned key writable for the SetValue below.
                using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(cukey, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (regkey != null)
                    {
                        regkey.SetValue("Version", version);
                        rtc = true;
                    }
                }
            }
            catch (Exception)
            {
            } 
            return rtc;
        }
        #endregion Local versions 


        /// <summary>
        /// Get Is First Plugin from the registry. It is the HKLM "IsFirstPlugin" boolean value at this location:
        /// [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns></returns>
        public static bool GetIsFirstPluginFromRegistry()
        {
            try
            {
                // L.U. Keys.
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // Any nonzero value is true; a non-numeric string throws and falls back to
                        // false.
                        return (Convert.ToInt32(regkey.GetValue("IsFirstPlugin")) == 0 ? false : true);
                    }
                }
            }
            catch (Exception)
            {
            }
            return false; // Default value.
        }

        /// <summary>
        /// Set Is First Plugin into the registry. It is the HKLM "IsFirstPlugin" value at this location:
        /// [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns>True if it could write the IsFirstPlugin to registry.</returns>
        public static bool SetIsFirstPluginToRegistry(bool value)
        {
            try
            {
                // L.U. Keys.
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.LocalMachine.CreateSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // Stored as the string "0" or "1", not a DWORD; the getter converts either
                        // form.
                        regkey.SetValue("IsFirstPlugin", (value == false ? "0" : "1"));
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Get migration key state from the registry. It is the HKCU "IsMigrationDone" boolean value at this location:
        /// [HKEY_CURRENT_USER\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns></returns>
        public static bool GetIsMigrationDone()
        {
            try
            {
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.CurrentUser.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        return (Convert.ToInt32(regkey.GetValue("IsMigrationDone")) == 0 ? false : true);
                    }
                }
            }
            catch (Exception)
            {
            }
            return false; // Default value.
        }

        /// <summary>
        /// Set migration key state into the registry. It is the HKCU "IsMigrationDone" value at this location:
        /// [HKEY_CURRENT_USER\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns>True if it could write the IsMigrationDone to registry.</returns>
        public static bool SetIsMigrationDone(bool value)
        {
            try
            {
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        // The same "0"/"1" string form as IsFirstPlugin.
                        regkey.SetValue("IsMigrationDone", (value == false  ? "0" : "1"));
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
               
        /// <summary>
        /// Get Zalrevia ProductCode from the registry. It is the ProductCode value
        /// at this location: HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager
        /// If the ProductCode value was not found, return empty string.
        /// If the registry key does not exist, return empty string.
        /// </summary>
        /// <returns></returns>
        public static string GetProductCodeFromRegistry()
        {
            try
            {
                // L.U. Keys.
                const string lukey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(lukey))
                {
                    if (regkey != null)
                    {
                        var productCode = regkey.GetValue("ProductCode");
                        return (productCode == null ? string.Empty : productCode.ToString());
                    }
                }
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Update the SwapMouseButtons setting for the current user
        /// </summary>
        /// <returns>True if it could write the setting to registry.</returns>
        public static bool SetMouseButtoSwapToRegistry()
        {
            try
            {
                // Write: [HKEY_CURRENT_USER\Control Panel\Mouse]
                const string cukey = @"Control Panel\Mouse";
                using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(cukey))
                {
                    if (regkey != null)
                    {
                        // Always writes "0", so the primary button is set back to the left one
                        // whatever the user had chosen.
                        regkey.SetValue("SwapMouseButtons", "0");
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Delete the Zalrevia mouse manager key from the registry, at this location:
        /// [HKEY_LOCAL_MACHINE\SOFTWARE\Rentador\Rentador Mouse Manager]
        /// </summary>
        /// <returns></returns>
        public static bool DeleteVersionFromRegistry()
        {
            bool returnValue = false;
            try
            {
                const string lukey = @"SOFTWARE\Rentador";
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(lukey, true))
                {
                    if (regKey != null)
                    {
                        // Removes the whole manager key under HKLM; with false, a missing key does
                        // not throw.
                        regKey.DeleteSubKey("Rentador Mouse Manager", false);
                        returnValue = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return returnValue;
        }

        #region registry buton functions

        public static string GetMouseButtonOption(int productVersion, string optionName, string subPath = "")
        {
            // subPath is appended straight to the model key, so it must begin with a backslash,
            // e.g. @"\App\name".
            string regKeyPath = @"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion + subPath;

            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyPath);
            if (regKey == null)
            {
                return string.Empty;
            }
        
            object regValue = regKey.GetValue(optionName);
            regKey.Close();

            if (regValue == null)
            {
                return string.Empty;
            }

            return regValue.ToString();
        }
      
        public static void SetMouseButtonOption(int productVersion, string optionName, string value, string forApplication="")
        {
            string regKeyPath = @"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion;

            // A non-empty application name points to that application's App subkey, which must
            // already exist.
            if( forApplication.Length != 0)
            {
                regKeyPath += @"\App\" + forApplication;
            }

            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyPath, true);

            if (regKey != null)
            {
                regKey.SetValue(optionName, value);
                regKey.Close();
            }
        }

        public static void SetMouseButtonOptionForMouseExec(string optionName, string value, string forApplication = "")
        {
            // Open registry key in the ZalreviaMouseExec tree
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\Mouse", true);
            
            if (regKey == null)
            {
                return;
            }

            // Create subkey if app name is specified
            if (forApplication.Length != 0)
            {
                // The App subkey for the application is created on demand, unlike the model tree.
                string regKeyPath = @"App\" + forApplication;
                RegistryKey mouseKey = regKey;
                regKey = regKey.CreateSubKey(regKeyPath);
                mouseKey.Close();
            }

            // Write regkey
            if(regKey != null)
            {
                regKey.SetValue(optionName, value);
                regKey.Close();
            }
        }

        public static string[] GetSpecificApplications(int productVersion)
        {
            string regkeyPath = @"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion + @"\App";
            
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regkeyPath);
            if (regKey == null)
            {
                return new string[0];
            }

            using (regKey)
                return regKey.GetSubKeyNames();
        }

        public static void DeleteAllSpecificApplications(int productVersion)
        {
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion, true);

            // DeleteSubKeyTree throws if App is missing, so its presence is checked first.
            if (regKey != null && regKey.OpenSubKey("App", true) != null)
            {
                regKey.DeleteSubKeyTree("App");
            }
        }

        public static void DeleteSpecificApplication(int productVersion, string applicationName)
        {
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion + @"\App", true);

            if (regKey != null)
            {
                // Throws if the application subkey does not exist.
                using (regKey)
                    regKey.DeleteSubKeyTree(applicationName);
            }
        }

        public static string GetSpecificApplicationFullPath(int productVersion, string applicationName)
        {
            string regKeyFullPath = @"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion + @"\App\" + applicationName;
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyFullPath);
            if (regKey == null)
            {
                return string.Empty;
            }

            object fullPath = regKey.GetValue("AppFullPath");
            regKey.Close();
            if (fullPath == null)
            {
                return string.Empty;
            }

            return fullPath.ToString();
        }

        public static void SetSpecificApplicationFullPath(int productVersion, string applicationName, string value)
        {
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Rentador\Rentador Mouse Manager\" + productVersion, true);
            if (regKey == null)
            {
                return;
            }

            // Creates App and the application subkey as needed under an existing model key.
            regKey = regKey.CreateSubKey("App").CreateSubKey(applicationName);

            if (regKey != null)
            {
                regKey.SetValue("AppFullPath", value);
            }
        }

        #endregion
    }
}
