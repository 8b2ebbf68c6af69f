using BrisaTia;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class RegistryUtilsTests : RegistryFixture
    {
        [Fact]
        public void ProductKeysAreWrittenReadAndDeleted()
        {
            Assert.True(RegistryUtils.SetVersionToRegistry(5, "{A1B2}"));
            // The test writes InstallFolder itself, under LocalMachine.
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("InstallFolder", "/opt/rentador");
            Assert.Equal(5, RegistryUtils.GetVersionFromRegistry());
            Assert.Equal("{A1B2}", RegistryUtils.GetProductCodeFromRegistry());
            Assert.Equal("/opt/rentador", RegistryUtils.GetInstallFolder());

            Assert.True(RegistryUtils.SetVersionToRegistryLocal(4));
            Assert.Equal(4, RegistryUtils.GetVersionFromRegistryLocal());

            Assert.True(RegistryUtils.SetIsFirstPluginToRegistry(true));
            Assert.True(RegistryUtils.GetIsFirstPluginFromRegistry());
            Assert.True(RegistryUtils.SetIsMigrationDone(true));
            Assert.True(RegistryUtils.GetIsMigrationDone());
            Assert.True(RegistryUtils.SetIsMigrationDone(false));
            Assert.False(RegistryUtils.GetIsMigrationDone());

            Assert.True(RegistryUtils.SetMouseButtoSwapToRegistry());
            // The swap setting is stored as the string "0", not as a number.
            Assert.Equal("0", CurrentUserValue(MouseKey, "SwapMouseButtons"));

            Assert.True(RegistryUtils.DeleteVersionFromRegistry());
            // After deletion the getters fall back to their defaults, 0 and the empty string.
            Assert.Equal(0, RegistryUtils.GetVersionFromRegistry());
            Assert.Equal(string.Empty, RegistryUtils.GetProductCodeFromRegistry());
            // The local version survives DeleteVersionFromRegistry, so the two versions are stored
            // apart.
            Assert.Equal(4, RegistryUtils.GetVersionFromRegistryLocal());
        }

        [Fact]
        public void MissingKeysAndValuesGiveTheDefaults()
        {
            Assert.Equal(0, RegistryUtils.GetVersionFromRegistry());
            Assert.Equal(0, RegistryUtils.GetVersionFromRegistryLocal());
            Assert.Equal(string.Empty, RegistryUtils.GetInstallFolder());
            Assert.Equal(string.Empty, RegistryUtils.GetProductCodeFromRegistry());
            Assert.False(RegistryUtils.GetIsFirstPluginFromRegistry());
            Assert.False(RegistryUtils.GetIsMigrationDone());
            // Deleting when nothing is there reports false.
            Assert.False(RegistryUtils.DeleteVersionFromRegistry());
            Assert.Equal(string.Empty, RegistryUtils.GetMouseButtonOption(3, "MButton1"));
            // A model with no key gives an empty list, not null.
            Assert.Empty(RegistryUtils.GetSpecificApplications(3));
            Assert.Equal(string.Empty, RegistryUtils.GetSpecificApplicationFullPath(3, "notepad.exe"));

            // The key exists but lacks the values.
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("IsFirstPlugin", "yes");
            // A key with the wrong values gives the same defaults as a missing key. "yes" is not
            // read as true.
            Assert.Equal(0, RegistryUtils.GetVersionFromRegistry());
            Assert.Equal(string.Empty, RegistryUtils.GetInstallFolder());
            Assert.False(RegistryUtils.GetIsFirstPluginFromRegistry());
        }

        [Fact]
        public void ButtonOptionsAreWrittenOnlyIntoExistingModelKeys()
        {
            RegistryUtils.SetMouseButtonOption(3, "MButton1", "6");
            // Writing for a model whose key is missing creates nothing.
            Assert.Null(Registry.CurrentUser.OpenSubKey(ProductKey + @"\3"));

            Registry.CurrentUser.CreateSubKey(ProductKey + @"\3");
            RegistryUtils.SetMouseButtonOption(3, "MButton1", "6");
            RegistryUtils.SetMouseButtonOption(3, "MButton1", "7", "notepad.exe");
            Assert.Equal("6", RegistryUtils.GetMouseButtonOption(3, "MButton1"));
            // The value given for notepad.exe does not read back from \App\notepad.exe, and it did
            // not overwrite the model's own "6".
            Assert.Equal(string.Empty, RegistryUtils.GetMouseButtonOption(3, "MButton1", @"\App\notepad.exe"));
        }
    }
}
