using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts with none of the product's keys; tests.runsettings points the registry at a
    /// throwaway folder.
    /// </summary>
    public abstract class RegistryFixture
    {
        protected const string ProductKey = @"SOFTWARE\Rentador\Rentador Mouse Manager";
        protected const string MouseKey = @"Control Panel\Mouse";

        protected RegistryFixture()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Rentador", false);
            Registry.CurrentUser.DeleteSubKeyTree(MouseKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Rentador", false);
        }

        protected static object CurrentUserValue(string key, string name)
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
                return regKey == null ? null : regKey.GetValue(name);
        }
    }
}
