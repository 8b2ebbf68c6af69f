using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrisaTia;
using PelsaZa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings program's window, driven as a user drives it; sounds come from stubs/Windows/Media
    /// and play into the stand-in sound card's file.
    /// </summary>
    public class SettingsWindowTests : RegistryFixture, IDisposable
    {
        private const string SoundFile = "/tmp/zalrevia-sound.wav";
        private static readonly string Sounds = Path.Combine(Path.GetTempPath(), "zalrevia-tests", "sounds");
        private MainForm window;

        static SettingsWindowTests()
        {
            // This must be set before the first sound opens the device, and the static constructor
            // runs before any test.
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(Stubs.Folder, "asound.conf"));
            Directory.CreateDirectory(Sounds);
            // bell.wav and chimes.wav are copies of notify.wav, so every sound has the same header
            // and length.
            foreach (string name in new[] { "bell.wav", "chimes.wav" })
                File.Copy(Path.Combine(Stubs.Folder, "Windows", "Media", "notify.wav"), Path.Combine(Sounds, name), true);
        }

        public SettingsWindowTests()
        {
            // This is reset for each test because the missing-folder test points SystemRoot
            // elsewhere, and the window lists the Media folder beneath it.
            Environment.SetEnvironmentVariable("SystemRoot", Path.Combine(Stubs.Folder, "Windows"));
        }

        public void Dispose()
        {
            // The window is null when a test fails before Open.
            if (window != null) window.Dispose();
        }

        private void Open()
        {
            window = new MainForm();
            window.Show();
            // DoEvents lets the window's load and show handlers run before the controls are read.
            Application.DoEvents();
        }

        private T Get<T>(string name) where T : Control
        {
            // Single throws when a name matches no control or several controls, so a renamed
            // control fails at once.
            return (T)window.Controls.Find(name, true).Single();
        }

        private static void WaitFor(Func<bool> condition)
        {
            // The condition is polled up to 200 times, 25 ms apart (about 5 s). Messages are
            // pumped in between so UI events can fire. The final assert reports a timeout.
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.True(condition());
        }

        private void AssertShown(bool breakReminder, string breakMinutes, bool breakVisual, bool breakAudio, string breakSound,
                                 bool resumeReminder, string resumeMinutes, bool resumeVisual, bool resumeAudio, string resumeSound)
        {
            Assert.Equal(breakReminder, Get<CheckBox>("checkBoxBreakReminder").Checked);
            Assert.Equal(breakMinutes, Get<TextBox>("textBoxBreakMinutes").Text);
            Assert.Equal(breakVisual, Get<CheckBox>("checkBoxBreakVisualAlert").Checked);
            Assert.Equal(breakAudio, Get<CheckBox>("checkBoxBreakAudioAlert").Checked);
            Assert.Equal(breakSound, Get<ComboBox>("comboBoxBreakSound").SelectedItem);
            Assert.Equal(resumeReminder, Get<CheckBox>("checkBoxResumeReminder").Checked);
            Assert.Equal(resumeMinutes, Get<TextBox>("textBoxResumeMinutes").Text);
            Assert.Equal(resumeVisual, Get<CheckBox>("checkBoxResumeVisualAlert").Checked);
            Assert.Equal(resumeAudio, Get<CheckBox>("checkBoxResumeAudioAlert").Checked);
            Assert.Equal(resumeSound, Get<ComboBox>("comboBoxResumeSound").SelectedItem);
        }

        private static void SaveSettings()
        {
            using (var mouse = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MouseKey))
            {
                // Flags are stored as the strings "1" and "0", the same form Apply writes.
                foreach (string flag in new[] { "CheckBreakReminder", "RadioBreakAudioAlert", "CheckResumeReminder", "RadioResumeAudioAlert" })
                    mouse.SetValue(flag, "1");
                mouse.SetValue("RadioBreakVisualAlert", "0");
                mouse.SetValue("RadioResumeVisualAlert", "0");
                mouse.SetValue("EditBreakTime", "45");
                mouse.SetValue("EditResumeTime", "5");
                // The break sound is a bare file name and the resume sound a full path, so both
                // forms must load.
                mouse.SetValue("BreakAudioWaveFile", "chimes.wav");
                mouse.SetValue("BreakResumeWaveFile", Path.Combine(Sounds, "bell.wav"));
            }
        }

        /// <summary>
        /// Answers the next file dialog with the file, from a timer that ticks inside the dialog's loop.
        /// </summary>
        private static void ChooseInNextDialog(string file)
        {
            // A Windows Forms timer ticks on the UI thread. The modal dialog's own message loop
            // keeps it ticking while PerformClick blocks.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                if (dialog == null) return;
                // The timer is disposed at once, so it answers only this one dialog.
                timer.Dispose();
                // The first plain ComboBox with no text is taken as the file name box.
                dialog.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.Text == "").Text = file;
                dialog.Controls.OfType<Button>().First(button => button.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void OpensWithTheSavedValuesOrTheDefaults()
        {
            Open();
            // Defaults: a 30 minute break and a 3 minute resume, visual alerts, and notify.wav for
            // both.
            AssertShown(false, "30", true, false, "notify.wav", false, "3", true, false, "notify.wav");
            // Apply starts disabled. Only a change enables it.
            Assert.False(Get<Button>("buttonApply").Enabled);
            // The window is disposed before saving, so the second Open reads the registry afresh.
            window.Dispose();

            SaveSettings();
            Open();
            AssertShown(true, "45", false, true, "chimes.wav", true, "5", false, true, Path.Combine(Sounds, "bell.wav"));
            Assert.False(Get<Button>("buttonApply").Enabled);
        }

        [Fact]
        public void ReminderCheckBoxesEnableTheirControlsAndApply()
        {
            Open();
            Assert.False(Get<TextBox>("textBoxBreakMinutes").Enabled);
            // The resume group depends on the break reminder, and each minute box depends on its
            // own check box.
            Assert.False(Get<GroupBox>("groupBoxResume").Enabled);

            Get<CheckBox>("checkBoxBreakReminder").Checked = true;
            Assert.True(Get<Button>("buttonApply").Enabled);
            Assert.True(Get<ComboBox>("comboBoxBreakSound").Enabled);
            Assert.True(Get<GroupBox>("groupBoxResume").Enabled);
            Assert.True(Get<CheckBox>("checkBoxResumeReminder").Enabled);
            Assert.False(Get<TextBox>("textBoxResumeMinutes").Enabled);

            Get<CheckBox>("checkBoxResumeReminder").Checked = true;
            Assert.True(Get<Button>("buttonResumeBrowse").Enabled);
            // Unchecking the break reminder disables the resume controls even while the resume
            // reminder stays checked.
            Get<CheckBox>("checkBoxBreakReminder").Checked = false;
            Assert.False(Get<Button>("buttonPlayBreak").Enabled);
            Assert.False(Get<Button>("buttonResumeBrowse").Enabled);
        }

        [Fact]
        public void MinuteBoxesTakeDigitsOnly()
        {
            Open();
            // OnKeyPress is protected, so reflection raises it the way a real key press would.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string box in new[] { "textBoxBreakMinutes", "textBoxResumeMinutes" })
                foreach (char key in "7a-. \b")
                {
                    var press = new KeyPressEventArgs(key);
                    onKeyPress.Invoke(Get<TextBox>(box), new object[] { press });
                    // Only digits and backspace get through. Letters, minus, dot and space are
                    // marked handled and swallowed.
                    Assert.Equal(key != '7' && key != '\b', press.Handled);
                }
        }

        [Fact]
        public void SoundListsHoldTheMediaFilesAndBrowseAddsOrSelects()
        {
            Open();
            Get<CheckBox>("checkBoxBreakReminder").Checked = true;
            Get<CheckBox>("checkBoxResumeReminder").Checked = true;
            foreach (string kind in new[] { "Break", "Resume" })
            {
                var sounds = Get<ComboBox>("comboBox" + kind + "Sound");
                // The list holds the Media file names. The order is not asserted, so it is sorted
                // here.
                Assert.Equal(new[] { "chimes.wav", "notify.wav" }, sounds.Items.Cast<string>().OrderBy(name => name));

                string bell = Path.Combine(Sounds, "bell.wav");
                ChooseInNextDialog(bell);
                Get<Button>("button" + kind + "Browse").PerformClick();
                // A file outside the list is added by its full path and selected.
                Assert.Equal(bell, sounds.SelectedItem);
                Assert.Equal(3, sounds.Items.Count);

                ChooseInNextDialog(Path.Combine(Sounds, "chimes.wav"));
                Get<Button>("button" + kind + "Browse").PerformClick();
                // A file whose name is already listed selects that entry, even when it is browsed
                // from another folder.
                Assert.Equal("chimes.wav", sounds.SelectedItem);

                ChooseInNextDialog(bell);
                Get<Button>("button" + kind + "Browse").PerformClick();
                Assert.Equal(bell, sounds.SelectedItem);
                // Browsing the same path again selects the existing entry instead of adding a
                // second one.
                Assert.Equal(3, sounds.Items.Count);
            }
        }

        [Fact]
        public void PlayPreviewsTheSelectedSound()
        {
            Open();
            Get<CheckBox>("checkBoxBreakReminder").Checked = true;
            Get<ComboBox>("comboBoxBreakSound").SelectedItem = "chimes.wav";
            // Deleting the file first means the size check sees only this play.
            File.Delete(SoundFile);
            Button play = Get<Button>("buttonPlayBreak");
            var playImage = play.Image;

            play.PerformClick();
            var stopImage = play.Image;
            // The button shows a stop image while playing and changes back when the sound ends.
            Assert.NotSame(playImage, stopImage);
            WaitFor(() => play.Image != stopImage);
            // Mono keeps the device open, so the stand-in sound card has written only what went past its
            // 0.5 s buffer: 0.5 s of chimes.wav's 1 s of 16-bit samples at 8 kHz.
            Assert.True(new FileInfo(SoundFile).Length >= 44 + 8000);
        }

        [Fact]
        public void PlayClickedAgainStopsTheSound()
        {
            // 30 s of silence, played into a pipe that stands in for the sound card's file and is
            // drained only after the second click.
            int size = 30 * 16000;
            // 30 s × 16000 bytes/s gives 480000 data bytes. The copied 44-byte header keeps
            // chimes.wav's format. Offset 4 takes the RIFF size (36 + 480000) and offset 40 takes
            // the data size.
            byte[] wav = new byte[44 + size];
            Array.Copy(File.ReadAllBytes(Path.Combine(Sounds, "chimes.wav")), wav, 44);
            BitConverter.GetBytes(36 + size).CopyTo(wav, 4);
            BitConverter.GetBytes(size).CopyTo(wav, 40);
            string longSound = Path.Combine(Sounds, "long.wav");
            File.WriteAllBytes(longSound, wav);
            File.Delete(SoundFile);
            // A FIFO blocks the writer once its buffer is full, so playback advances only as fast
            // as the reader drains it.
            Process.Start("mkfifo", SoundFile).WaitForExit();
            long played = 0;
            var playing = new System.Threading.ManualResetEvent(false);
            var drain = new System.Threading.ManualResetEvent(false);
            new System.Threading.Thread(() =>
            {
                var buffer = new byte[4096];
                // Opening a FIFO for reading blocks until the player opens it for writing, which
                // is why this runs on its own thread.
                using (var card = new FileStream(SoundFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    for (int read = 0; (read = card.Read(buffer, 0, buffer.Length)) > 0; )
                    {
                        System.Threading.Interlocked.Add(ref played, read);
                        playing.Set();
                        drain.WaitOne();
                    }
            }) { IsBackground = true }.Start();
            using (var mouse = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MouseKey))
            {
                mouse.SetValue("CheckBreakReminder", "1");
                mouse.SetValue("BreakAudioWaveFile", longSound);
            }
            Open();
            Button play = Get<Button>("buttonPlayBreak");

            play.PerformClick();
            // Playback must have started before the stop click.
            Assert.True(playing.WaitOne(5000));
            play.PerformClick();
            var image = play.Image;
            // Draining starts only after the stop click, so the stop lands while playback is still
            // far from the end.
            drain.Set();
            WaitFor(() => play.Image != image);
            // This gives the reader time to count whatever was still buffered after the stop.
            System.Threading.Thread.Sleep(200);
            // Less than half of the 480000 bytes shows that the stop cut playback short.
            Assert.True(System.Threading.Interlocked.Read(ref played) < size / 2);
            // Removing the FIFO means later tests write the sound into a regular file.
            File.Delete(SoundFile);
        }

        [Fact]
        public void ApplySavesTheValuesAndTellsTheManager()
        {
            Process manager = Stubs.StartWindow(Constants.MOUSE_MANAGER_WIN_TITLE);
            try
            {
                Open();
                Get<CheckBox>("checkBoxBreakReminder").Checked = true;
                // An empty minute box is saved as "0" and shown as "0" afterwards.
                Get<TextBox>("textBoxBreakMinutes").Text = "";
                Get<Button>("buttonApply").PerformClick();

                string[] names = { "CheckBreakReminder", "EditBreakTime", "RadioBreakVisualAlert", "RadioBreakAudioAlert", "BreakAudioWaveFile",
                                   "CheckResumeReminder", "EditResumeTime", "RadioResumeVisualAlert", "RadioResumeAudioAlert", "BreakResumeWaveFile" };
                // Only the break reminder changed, so every other value is saved with its default.
                Assert.Equal(new object[] { "1", "0", "1", "0", "notify.wav", "0", "3", "1", "0", "notify.wav" },
                             names.Select(name => CurrentUserValue(MouseKey, name)));
                Assert.Equal("0", Get<TextBox>("textBoxBreakMinutes").Text);
                // The manager window prints each message it receives. The expected line is what
                // Apply sends.
                var message = manager.StandardOutput.ReadLineAsync();
                Assert.True(message.Wait(5000));
                Assert.Equal("message 33012 wParam 1 lParam 0", message.Result);
            }
            finally
            {
                Stubs.End(manager);
            }
        }

        [Fact]
        public void DefaultsRestoresTheDefaultValues()
        {
            SaveSettings();
            Open();
            Get<Button>("buttonDefaults").PerformClick();
            AssertShown(false, "30", true, false, "notify.wav", false, "3", true, false, "notify.wav");
            // Restoring the defaults counts as a change, so Apply becomes enabled.
            Assert.True(Get<Button>("buttonApply").Enabled);
        }

        [Fact]
        public void AMissingMediaFolderIsLoggedAndThePanelStillOpens()
        {
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelsaZa.log.csv");
            File.Delete(log);
            // Sounds has no Media subfolder. The list must come up empty and the error be logged,
            // not thrown.
            Environment.SetEnvironmentVariable("SystemRoot", Sounds);

            Open();

            Assert.True(Get<GroupBox>("groupBoxBreak").Visible);
            Assert.Empty(Get<ComboBox>("comboBoxBreakSound").Items);
            Assert.Contains(File.ReadAllLines(log), line => line.Contains(",ERROR,PelsaZa.Custom_Panel.BreakPanel,") && line.Contains(Sounds + "/Media"));
        }
    }
}
