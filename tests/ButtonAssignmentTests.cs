using System.Linq;
using BrisaTia;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ButtonAssignmentTests : RegistryFixture
    {
        private static string[] Functions(string key)
        {
            return Constants.ButtonFunctionRegkeys.Select(name => (string)CurrentUserValue(key, name)).ToArray();
        }

        private static string[] Strings(int[] functions)
        {
            return functions.Select(f => f.ToString()).ToArray();
        }

        [Fact]
        public void DefaultsArePopulatedAndForceOverwritesChanges()
        {
            ButtonAssignment.PopulateRegistryWithDefaults(false);
            // Model 3's defaults set the last five slots to zero.
            Assert.Equal(new[] { "1", "13", "2", "30", "6", "0", "0", "0", "0", "0" }, Functions(ProductKey + @"\3"));
            Assert.Equal(Strings(Constants.ZalreviaMouse4ButtonsDefaultBinding), Functions(ProductKey + @"\4"));
            Assert.Equal(Strings(Constants.ZalreviaMouse5ButtonsDefaultBinding), Functions(ProductKey + @"\5"));
            // New models start with empty keystroke and launch-application strings.
            Assert.Equal(string.Empty, CurrentUserValue(ProductKey + @"\5", "KeyStrokeRecord6And4"));
            Assert.Equal(string.Empty, CurrentUserValue(ProductKey + @"\5", "LaunchApplication1"));

            // A non-forced populate keeps a value the user already changed; only a forced one
            // restores the default.
            RegistryUtils.SetMouseButtonOption(4, "MButton1", "16");
            ButtonAssignment.PopulateRegistryWithDefaults(false);
            Assert.Equal("16", RegistryUtils.GetMouseButtonOption(4, "MButton1"));

            ButtonAssignment.PopulateRegistryWithDefaults(true);
            Assert.Equal("1", RegistryUtils.GetMouseButtonOption(4, "MButton1"));
        }

        [Fact]
        public void MigrationCopiesControlPanelMouseIntoEveryModelAndCloneCopiesBack()
        {
            using (RegistryKey mouse = Registry.CurrentUser.CreateSubKey(MouseKey))
            {
                mouse.SetValue("MButton1", "13");
                mouse.SetValue("LaunchApplication2", "/usr/bin/editor");
                mouse.CreateSubKey(@"App\editor").SetValue("MButton2", "8");
            }
            ButtonAssignment.MigrateButtonBindings();
            foreach (int model in new[] { 3, 4, 5 })
            {
                Assert.Equal("13", RegistryUtils.GetMouseButtonOption(model, "MButton1"));
                // MButton3 was never written to the Mouse key, yet every model reads the default
                // two.
                Assert.Equal("2", RegistryUtils.GetMouseButtonOption(model, "MButton3"));
                Assert.Equal("/usr/bin/editor", RegistryUtils.GetMouseButtonOption(model, "LaunchApplication2"));
                // Per-application subkeys under App are migrated along with the top-level values.
                Assert.Equal("8", RegistryUtils.GetMouseButtonOption(model, "MButton2", @"\App\editor"));
            }

            RegistryUtils.SetMouseButtonOption(4, "MButton3", "45");
            // Cloning copies the whole model 4 tree back, including untouched buttons and App
            // subkeys.
            ButtonAssignment.CloneSystrayRegistryKeysToMouseExecTree(4);
            Assert.Equal("45", CurrentUserValue(MouseKey, "MButton3"));
            Assert.Equal("49", CurrentUserValue(MouseKey, "MButton6"));
            Assert.Equal("8", CurrentUserValue(MouseKey + @"\App\editor", "MButton2"));
        }

        [Fact]
        public void KeptBindingsAreConvertedForTheOtherModels()
        {
            ButtonAssignment.PopulateRegistryWithDefaults(false);
            Registry.CurrentUser.CreateSubKey(MouseKey);
            // Functions 10 to 19 make each binding's original slot visible after conversion.
            var bindings = Enumerable.Range(10, 10)
                .Select(f => new ButtonFunction { Function = f, KeyStrokeRecordReg = "k" + f, LaunchApplication = "l" + f })
                .ToList();

            ButtonAssignment.KeepButtonFunctions(4, bindings);

            string[] kept = { "10", "11", "12", "13", "14", "15", "16", "17", "18", "19" };
            Assert.Equal(kept, Functions(ProductKey + @"\4"));
            Assert.Equal(kept, Functions(MouseKey));
            // The fourth binding, function 13, supplies KeyStrokeRecord4; the tenth supplies
            // LaunchApplication6And4.
            Assert.Equal("k13", CurrentUserValue(MouseKey, "KeyStrokeRecord4"));
            Assert.Equal("l19", CurrentUserValue(ProductKey + @"\4", "LaunchApplication6And4"));
            // 4 to 3 keeps the five primary buttons; the rest keep model 3's defaults.
            Assert.Equal(new[] { "10", "11", "12", "13", "14", "0", "0", "0", "0", "0" }, Functions(ProductKey + @"\3"));
            // 4 to 5 drops MButton4, moves MButton5 and MButton6 down a slot, MButton6 keeps its default.
            Assert.Equal(new[] { "10", "11", "12", "14", "15", "0", "16", "17", "18", "19" }, Functions(ProductKey + @"\5"));
            // With MButton4 dropped, model 5's fourth keystroke slot holds MButton5's record, and
            // MButton6's stays empty.
            Assert.Equal("k14", CurrentUserValue(ProductKey + @"\5", "KeyStrokeRecord4"));
            Assert.Equal(string.Empty, CurrentUserValue(ProductKey + @"\5", "KeyStrokeRecord6"));
        }

        [Fact]
        public void PerApplicationSettingsAreAddedReadAndDeleted()
        {
            ButtonAssignment.PopulateRegistryWithDefaults(false);
            ButtonAssignment.AddSpecificApplicationFullpath("editor", "/usr/bin/editor");
            ButtonAssignment.AddSpecificApplicationFullpath("viewer", "/usr/bin/viewer");
            Registry.CurrentUser.CreateSubKey(MouseKey);
            var bindings = Enumerable.Repeat(9, 10).Select(f => new ButtonFunction { Function = f }).ToList();
            // Passing an application name writes the bindings under App\editor in every model and
            // the Mouse key.
            ButtonAssignment.KeepButtonFunctions(5, bindings, "editor");

            foreach (int model in new[] { 3, 4, 5 })
            {
                Assert.Equal(new[] { "editor", "viewer" }, RegistryUtils.GetSpecificApplications(model).OrderBy(n => n));
                Assert.Equal("/usr/bin/editor", RegistryUtils.GetSpecificApplicationFullPath(model, "editor"));
                Assert.Equal("/usr/bin/viewer", RegistryUtils.GetMouseButtonOption(model, "AppFullPath", @"\App\viewer"));
                Assert.Equal("9", RegistryUtils.GetMouseButtonOption(model, "MButton1", @"\App\editor"));
            }
            Assert.Equal("9", CurrentUserValue(MouseKey + @"\App\editor", "MButton1"));

            ButtonAssignment.DeleteSpecificApplication("editor");
            // Deleting one application removes it from every model; its full path then reads as
            // empty.
            Assert.Equal(new[] { "viewer" }, RegistryUtils.GetSpecificApplications(3));
            Assert.Equal(string.Empty, RegistryUtils.GetSpecificApplicationFullPath(4, "editor"));

            ButtonAssignment.DeleteAllSpecificApplications();
            Assert.Empty(RegistryUtils.GetSpecificApplications(5));
            // Deleting all removes the App subkey itself but leaves the model's own bindings at
            // their defaults.
            Assert.Null(Registry.CurrentUser.OpenSubKey(ProductKey + @"\5\App"));
            Assert.Equal("1", RegistryUtils.GetMouseButtonOption(5, "MButton1"));
        }
    }
}
