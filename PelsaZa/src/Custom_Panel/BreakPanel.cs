/*
 * Builds a settings panel for a break reminder and a resume reminder, each with a minute count, a
 * visual alert, an audio alert and a chosen .wav sound. The constructor fills both sound lists
 * from the media folder under %SystemRoot%, applies defaults and wires handlers. LoadData then
 * reads the values from HKCU\Control Panel\Mouse, and SaveChanges writes them back as strings and
 * posts a message through Helper. The m_IsLoading flag stays set from construction until LoadData
 * finishes, so control changes in that window raise no FireSettingsChangedEvent. A sound preview
 * runs PlaySync on a thread-pool thread, and the play button image is set back on the UI thread
 * when it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using CustomLogger;
using PelsaZa.Properties;
using Microsoft.Win32;

namespace PelsaZa.Custom_Panel
{
    /// <summary>
    /// Overrides SaveChanges, SetDefaultValues and LoadData from BaseControl; the break and resume
    /// halves of the panel mirror each other control for control.
    /// </summary>
    public class BreakPanel : BaseControl
    {
        /// <summary>
        /// Shared by all instances; most caught exceptions in this class are logged through it by
        /// message only.
        /// </summary>
        private static readonly ILogger m_logger =
            MyLogFactory.GetInstance(LoggerType.CSV_File).GetLogger(Assembly.GetExecutingAssembly(),
                                                                    typeof (BreakPanel));
        /// <summary>
        /// Static, so shared by every BreakPanel, and each constructor replaces both lists in
        /// SetAudioAlertsValues. Entries are bare file names from the media folder, or full paths
        /// added by Browse or read from the registry.
        /// </summary>
        private static List<string> audioBreakWavFiles = new List<string>();
        private static List<string> audioResumeWavFiles = new List<string>();
        /// <summary>
        /// One player serves both preview buttons, so only one sound plays at a time.
        /// </summary>
        private SoundPlayer m_SoundPlayer;
        /// <summary>
        /// One state object shared by both buttons: isPlaying is the toggle, soundFileName the
        /// resolved path, and stateInfo the button whose image is reset when playback ends.
        /// </summary>
        private PlayState m_PlayState = new PlayState();
        /// <summary>
        /// Started with BeginInvoke so PlayFileAsync runs off the UI thread.
        /// </summary>
        private delegateplayfile m_dlgAsyncFilePlay;
        /// <summary>
        /// Starts true so that handlers firing while the constructor sets up controls do not report
        /// a settings change.
        /// </summary>
        private bool m_IsLoading = true;
        /// <summary>
        /// Called through Control.Invoke from the completion callback to reach the UI thread.
        /// </summary>
        private delegateplayfile m_dlgPlayUpdate;

        /// <summary>
        /// Signature shared by the worker method and the UI update method, both taking the shared
        /// PlayState.
        /// </summary>
        private delegate void delegateplayfile(PlayState playState);

        #region Constructor

        public BreakPanel()
        {
            InitializeComponent();
            m_SoundPlayer = new SoundPlayer();
            // The lists are bound before SetDefaultValues so that its "notify.wav" selection has
            // entries to match.
            SetAudioAlertsValues();
            SetDefaultValues();
            // Handlers are attached only after the defaults are set, so setting them raises none
            // of the handlers.
            RegisterEventHandler();
            m_dlgAsyncFilePlay = PlayFileAsync;
            m_dlgPlayUpdate = PlayCompleteChangeImage;
        }

        #endregion

        #region Events

        private void textBoxBreakMinutes_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits pass straight through.
            if (Char.IsNumber(e.KeyChar)) return;
            // Letters, symbols, punctuation and spaces are swallowed; control keys such as
            // Backspace fall outside these checks and still edit the text. With MaxLength 3 the
            // largest entry is 999.
            if (Char.IsSymbol(e.KeyChar) || Char.IsLetterOrDigit(e.KeyChar) || Char.IsSurrogate(e.KeyChar) ||
                Char.IsPunctuation(e.KeyChar) || Char.IsSeparator(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        public override void SaveChanges()
        {
            try
            {
                // CreateSubKey opens the key for writing, or creates it if it is absent.
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey((@"Control Panel\Mouse")))
                {
                    if (regKey == null)
                    {
                        m_logger.Error("Key not found");
                        return;
                    }
                    // An empty field is stored as "0" and also shown as "0"; this TextChanged
                    // raises a settings change once loading has ended.
                    if (String.IsNullOrEmpty(textBoxBreakMinutes.Text))
                        textBoxBreakMinutes.Text = "0";
                    // Flags are written as "1" or "0" strings, which LoadData reads back with
                    // Convert.ToInt32.
                    regKey.SetValue("CheckBreakReminder", checkBoxBreakReminder.Checked ? "1" : "0", RegistryValueKind.String);
                    regKey.SetValue("EditBreakTime", textBoxBreakMinutes.Text, RegistryValueKind.String);
                    regKey.SetValue("RadioBreakVisualAlert", checkBoxBreakVisualAlert.Checked ? "1" : "0",
                                    RegistryValueKind.String);
                    regKey.SetValue("RadioBreakAudioAlert", checkBoxBreakAudioAlert.Checked ? "1" : "0",
                                    RegistryValueKind.String);
                    // If no sound is selected, SelectedItem is null and ToString throws; the catch
                    // logs it, the later values are not written and no message is posted.
                    regKey.SetValue("BreakAudioWaveFile", comboBoxBreakSound.SelectedItem.ToString(),
                                    RegistryValueKind.String);
                    if (String.IsNullOrEmpty(textBoxResumeMinutes.Text))
                        textBoxResumeMinutes.Text = "0";
                    regKey.SetValue("CheckResumeReminder", checkBoxResumeReminder.Checked ? "1" : "0", RegistryValueKind.String);
                    regKey.SetValue("EditResumeTime", textBoxResumeMinutes.Text, RegistryValueKind.String);
                    regKey.SetValue("RadioResumeVisualAlert", checkBoxResumeVisualAlert.Checked ? "1" : "0",
                                    RegistryValueKind.String);
                    regKey.SetValue("RadioResumeAudioAlert", checkBoxResumeAudioAlert.Checked ? "1" : "0",
                                    RegistryValueKind.String);
                    regKey.SetValue("BreakResumeWaveFile", comboBoxResumeSound.SelectedItem.ToString(),
                                    RegistryValueKind.String);
                }
                // Reached only after every value was written without an exception.
                Helper.PostMessageToEvoManager(33012, 1);
            }
            catch (Exception ex)
            {
                m_logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Break reminder off at 30 minutes, resume reminder off at 3 minutes, visual alerts on and
        /// audio alerts off.
        /// </summary>
        public override void SetDefaultValues()
        {
            checkBoxBreakReminder.Checked = false;
            checkBoxResumeReminder.Checked = false;
            checkBoxBreakVisualAlert.Checked = true;
            checkBoxBreakAudioAlert.Checked = false;
            // Takes effect only when a list entry equals "notify.wav"; otherwise the earlier
            // selection stays.
            comboBoxBreakSound.SelectedItem = "notify.wav";
            textBoxBreakMinutes.Text = 30.ToString();

            checkBoxResumeVisualAlert.Checked = true;
            checkBoxResumeAudioAlert.Checked = false;
            comboBoxResumeSound.SelectedItem = "notify.wav";
            textBoxResumeMinutes.Text = 3.ToString();
        }

        /// <summary>
        /// A value missing from the key leaves its control as it is, so the defaults set in the
        /// constructor remain.
        /// </summary>
        public override void LoadData(bool freshinstallFlag)
        {
            try
            {
                // Suppresses FireSettingsChangedEvent while the controls are filled from the
                // registry.
                m_IsLoading = true;
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\Mouse"))
                {
                    if (regKey == null)
                    {
                        m_logger.Error("Key not found");
                        m_IsLoading = false;
                        return;
                    }
                    Object regValue = regKey.GetValue("CheckBreakReminder");
                    if (regValue != null)
                    {
                        // A stored "1" converts to 1 and checks the box, and "0" clears it. A
                        // non-numeric value throws, which ends the reading at that value and goes
                        // to the catch below.
                        checkBoxBreakReminder.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("EditBreakTime");
                    if (regValue != null)
                    {
                        textBoxBreakMinutes.Text = regValue.ToString();
                    }
                    regValue = regKey.GetValue("RadioBreakVisualAlert");
                    if (regValue != null)
                    {
                        checkBoxBreakVisualAlert.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("RadioBreakAudioAlert");
                    if (regValue != null)
                    {
                        checkBoxBreakAudioAlert.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("BreakAudioWaveFile");
                    if (regValue != null)
                    {
                        // A saved sound that is not in the list, such as a full path chosen with
                        // Browse, is appended so it can be selected.
                        if (!audioBreakWavFiles.Contains(regValue.ToString()))
                        {
                            audioBreakWavFiles.Add(regValue.ToString());
                            // Setting the DataSource to null first makes the combo box re-read the
                            // changed list when it is assigned again.
                            comboBoxBreakSound.DataSource = null;
                            comboBoxBreakSound.DataSource = audioBreakWavFiles;
                        }
                        comboBoxBreakSound.SelectedItem = regValue.ToString();
                    }

                    regValue = regKey.GetValue("CheckResumeReminder");
                    if (regValue != null)
                    {
                        checkBoxResumeReminder.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("EditResumeTime");
                    if (regValue != null)
                    {
                        textBoxResumeMinutes.Text = regValue.ToString();
                    }
                    regValue = regKey.GetValue("RadioResumeVisualAlert");
                    if (regValue != null)
                    {
                        checkBoxResumeVisualAlert.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("RadioResumeAudioAlert");
                    if (regValue != null)
                    {
                        checkBoxResumeAudioAlert.Checked = Convert.ToInt32(regValue) > 0 ? true : false;
                    }
                    regValue = regKey.GetValue("BreakResumeWaveFile");
                    if (regValue != null)
                    {
                        if (!audioResumeWavFiles.Contains(regValue.ToString()))
                        {
                            audioResumeWavFiles.Add(regValue.ToString());
                            comboBoxResumeSound.DataSource = null;
                            comboBoxResumeSound.DataSource = audioResumeWavFiles;
                        }
                        comboBoxResumeSound.SelectedItem = regValue.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex.Message);
            }
            // Reached after both a normal finish and a caught exception; the early return above
            // clears the flag itself.
            m_IsLoading = false;
        }

        /// <summary>
        /// Attaches the handlers and then brings the enabled state of the controls into line with
        /// the checkboxes.
        /// </summary>
        private void RegisterEventHandler()
        {
            buttonPlayBreak.Click += buttonPlayBreak_Click;
            buttonPlayResume.Click += buttonPlayResume_Click;
            buttonBreakBrowse.Click += buttonBreakBrowse_Click;
            buttonResumeBrowse.Click += buttonResumeBrowse_Click;
            // Runs before the CheckedChanged handler is attached, so it raises nothing.
            checkBoxBreakReminder.Checked = false;

            // Its CheckedChanged handler is not attached yet, so the resume row is enabled or
            // disabled here once.
            EnableResumePlayController(checkBoxResumeReminder.Checked);

            checkBoxBreakReminder.CheckedChanged += checkBoxBreakReminder_CheckedChanged;

            checkBoxResumeReminder.CheckedChanged += checkBoxResumeReminder_CheckedChanged;
            comboBoxBreakSound.SelectedIndexChanged += comboBoxBreakSound_SelectedIndexChanged;
            comboBoxResumeSound.SelectedIndexChanged += comboBoxResumeSound_SelectedIndexChanged;
            checkBoxResumeAudioAlert.CheckedChanged += checkBoxResumeAudioAlert_CheckedChanged;
            checkBoxBreakAudioAlert.CheckedChanged += checkBoxBreakAudioAlert_CheckedChanged;
            checkBoxBreakVisualAlert.CheckedChanged += checkBoxBreakVisualAlert_CheckedChanged;
            checkBoxResumeVisualAlert.CheckedChanged += checkBoxResumeVisualAlert_CheckedChanged;
            textBoxBreakMinutes.KeyPress += textBoxBreakMinutes_KeyPress;
            // Both minute boxes share the same digit filter.
            textBoxResumeMinutes.KeyPress += textBoxBreakMinutes_KeyPress;
            textBoxResumeMinutes.TextChanged += textBoxResumeMinutes_TextChanged;
            textBoxBreakMinutes.TextChanged += textBoxBreakMinutes_TextChanged;
            
            // These direct calls sync the enabled states; m_IsLoading is still true, so no
            // settings change is reported. The handler reads checkBoxBreakReminder itself and does
            // not use sender.
            checkBoxBreakReminder_CheckedChanged(checkBoxBreakReminder, null);
            checkBoxBreakReminder_CheckedChanged(checkBoxResumeReminder, null);
        }

        /// <summary>
        /// This and the similar handlers below report a user change only after loading has ended.
        /// </summary>
        private void textBoxBreakMinutes_TextChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void textBoxResumeMinutes_TextChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void checkBoxResumeVisualAlert_CheckedChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void checkBoxBreakVisualAlert_CheckedChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void checkBoxBreakAudioAlert_CheckedChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void checkBoxResumeAudioAlert_CheckedChanged(object sender, EventArgs e)
        {
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        /// <summary>
        /// Enables the resume row only while its own reminder is checked.
        /// </summary>
        private void checkBoxResumeReminder_CheckedChanged(object sender, EventArgs e)
        {
            EnableResumePlayController(checkBoxResumeReminder.Checked);
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        /// <summary>
        /// The break checkbox gates its own row and the whole resume group. Unchecking it disables
        /// groupBoxResume while checkBoxResumeReminder keeps its value.
        /// </summary>
        private void checkBoxBreakReminder_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxResume.Enabled = checkBoxBreakReminder.Checked;
            checkBoxBreakAudioAlert.Enabled = checkBoxBreakReminder.Checked;
            labelbreakMin.Enabled = checkBoxBreakReminder.Checked;
            labelBreakEvery.Enabled = checkBoxBreakReminder.Checked;
            labelBreakReminder.Enabled = checkBoxBreakReminder.Checked;
            checkBoxBreakVisualAlert.Enabled = checkBoxBreakReminder.Checked;
            textBoxBreakMinutes.Enabled = checkBoxBreakReminder.Checked;
            buttonPlayBreak.Enabled = checkBoxBreakReminder.Checked;
            buttonBreakBrowse.Enabled = checkBoxBreakReminder.Checked;
            comboBoxBreakSound.Enabled = checkBoxBreakReminder.Checked;
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        /// <summary>
        /// Covers every resume control except its checkbox and group box, so the reminder can still
        /// be switched on.
        /// </summary>
        private void EnableResumePlayController(bool IsEnable)
        {
            checkBoxResumeAudioAlert.Enabled = IsEnable;
            labelRemMin.Enabled = IsEnable;
            labelResume.Enabled = IsEnable;
            labelResumeAfter.Enabled = IsEnable;
            checkBoxResumeVisualAlert.Enabled = IsEnable;
            textBoxResumeMinutes.Enabled = IsEnable;
            buttonPlayResume.Enabled = IsEnable;
            buttonResumeBrowse.Enabled = IsEnable;
            comboBoxResumeSound.Enabled = IsEnable;
        }

        /// <summary>
        /// The tooltip shows the whole entry, which helps when a long full path does not fit the
        /// box.
        /// </summary>
        private void comboBoxResumeSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxResumeSound.SelectedItem != null)
            {
                toolTip1.SetToolTip(comboBoxResumeSound, comboBoxResumeSound.SelectedItem.ToString());
            }
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        private void comboBoxBreakSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxBreakSound.SelectedItem != null)
            {
                toolTip1.SetToolTip(comboBoxBreakSound, comboBoxBreakSound.SelectedItem.ToString());
            }
            if (m_IsLoading == false)
                FireSettingsChangedEvent();
        }

        /// <summary>
        /// Choosing D:\sounds\notify.wav when "notify.wav" is listed selects that entry. Choosing
        /// D:\sounds\beep.wav adds the full path and selects it. Choosing that same path again
        /// finds it through Contains.
        /// </summary>
        private void buttonResumeBrowse_Click(object sender, EventArgs e)
        {
            string filePath = OpenWaveFileDialog();
            if (filePath == null) return;
            // Compares only the file name part, so any folder holding a listed name maps to that
            // entry.
            if (CheckFileExist(audioResumeWavFiles, filePath) == false)
            {
                // Full path entries never equal a bare file name in CheckFileExist, so an earlier
                // added path is found here.
                if (audioResumeWavFiles.Contains(filePath) == true)
                {
                    comboBoxResumeSound.SelectedItem = filePath;
                    return;
                }

                // Appends, rebinds and selects the new last entry.
                audioResumeWavFiles.Add(filePath);
                comboBoxResumeSound.DataSource = null;
                comboBoxResumeSound.DataSource = audioResumeWavFiles;
                comboBoxResumeSound.SelectedIndex = audioResumeWavFiles.Count - 1;
            }
            else
            {
                // Selects the listed entry that has the chosen file's name.
                comboBoxResumeSound.SelectedItem = Path.GetFileName(filePath);
            }
        }

        /// <summary>
        /// Same flow as buttonResumeBrowse_Click, applied to the break list and combo box.
        /// </summary>
        private void buttonBreakBrowse_Click(object sender, EventArgs e)
        {
            string filePath = OpenWaveFileDialog();
            if (filePath == null) return;
            if (CheckFileExist(audioBreakWavFiles, filePath) == false)
            {
                if (audioBreakWavFiles.Contains(filePath) == true)
                {
                    comboBoxBreakSound.SelectedItem = filePath;
                    return;
                }

                audioBreakWavFiles.Add(filePath);
                comboBoxBreakSound.DataSource = null;
                comboBoxBreakSound.DataSource = audioBreakWavFiles;
                comboBoxBreakSound.SelectedIndex = audioBreakWavFiles.Count - 1;
            }
            else
            {
                comboBoxBreakSound.SelectedItem = Path.GetFileName(filePath);
            }
        }

        /// <summary>
        /// Scans every entry without stopping early and returns true if any entry equals the file
        /// name of fileName, ignoring case under the current culture. For "D:\a\Ding.wav" against
        /// ["ding.wav"], the result is true.
        /// </summary>
        private bool CheckFileExist(List<string> audioFileCollection, string fileName)
        {
            bool retValue = false;
            foreach (string file in audioFileCollection)
            {
                if (file.Equals(Path.GetFileName(fileName), StringComparison.CurrentCultureIgnoreCase))
                    retValue = true;
            }
            return retValue;
        }

        /// <summary>
        /// The stop image is shown first; if a sound is already playing, PlayWavFile sets the play
        /// image straight back.
        /// </summary>
        private void buttonPlayResume_Click(object sender, EventArgs e)
        {
            if (comboBoxResumeSound.SelectedItem == null) return;
            buttonPlayResume.Image = Resources.stop;
            PlayWavFile(comboBoxResumeSound.SelectedItem.ToString(), sender);
        }

        private void buttonPlayBreak_Click(object sender, EventArgs e)
        {
            if (comboBoxBreakSound.SelectedItem == null) return;
            buttonPlayBreak.Image = Resources.stop;
            PlayWavFile(comboBoxBreakSound.SelectedItem.ToString(), sender);
        }

        /// <summary>
        /// Returns the chosen full path, or null on cancel. The dialog opens at the root of the
        /// %SystemRoot% drive, for example "C:\".
        /// </summary>
        public string OpenWaveFileDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = ApplicationResources.wav_File_Format;
            openFileDialog.InitialDirectory = Path.GetPathRoot(GetWindowsFolderPath());
            openFileDialog.Title = ApplicationResources.msg_Select_Wav_File;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// The button toggles. A click while m_PlayState.isPlaying is set stops the sound, shows
        /// the play image again and starts nothing.
        /// </summary>
        private void PlayWavFile(string soundFile, object sender)
        {
            // Because the state is shared, a click on either button while any preview plays stops
            // that preview.
            if (m_PlayState.isPlaying == true)
            {
                m_PlayState.isPlaying = false;
                m_SoundPlayer.Stop();
                ((Button) sender).Image = Resources.play;
                return;
            }
            m_PlayState.isPlaying = true;
            // Path.Combine returns soundFile alone when it is rooted, so a browsed full path plays
            // from where it is, while a bare name such as "notify.wav" resolves under the media
            // folder in %SystemRoot%.
            var windowsFolderPath = GetWindowsFolderPath();
            windowsFolderPath = Path.Combine(windowsFolderPath, ApplicationResources.media_Folder_Name);
            windowsFolderPath = Path.Combine(windowsFolderPath, soundFile);
            m_PlayState.soundFileName = windowsFolderPath;
            m_PlayState.stateInfo = sender;
            // Delegate BeginInvoke runs PlayFileAsync on a thread-pool thread.
            // PlayFileAsyncCompleted then runs on that thread once playback returns.
            m_dlgAsyncFilePlay.BeginInvoke(m_PlayState, new AsyncCallback(PlayFileAsyncCompleted), m_PlayState);
        }

        /// <summary>
        /// Runs off the UI thread. PlaySync blocks this worker until the sound ends, which keeps
        /// the UI responsive. A file that can't be played is logged.
        /// </summary>
        private void PlayFileAsync(PlayState playState)
        {
            try
            {
                // SoundLocation is set on the worker thread just before playback.
                m_SoundPlayer.SoundLocation = playState.soundFileName;
                m_SoundPlayer.PlaySync();
            }
            catch (Exception ex)
            {
                m_logger.Error(ex.Message);
            }
            // Cleared whether playback finished or failed, so the next click starts a new play
            // instead of stopping.
            playState.isPlaying = false;
        }

        /// <summary>
        /// Runs on the worker after PlayFileAsync returns. The button image is changed through
        /// Invoke on the UI thread that owns the control, and any exception from that call is
        /// swallowed.
        /// </summary>
        private void PlayFileAsyncCompleted(IAsyncResult objState)
        {
            try
            {
                this.Invoke(m_dlgPlayUpdate, objState.AsyncState);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// stateInfo holds the button that started the preview.
        /// </summary>
        private void PlayCompleteChangeImage(PlayState playState)
        {
            if (playState != null)
                ((Button) (playState.stateInfo)).Image = Resources.play;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Lists the .wav files directly in %SystemRoot%'s media folder by name only, and binds one
        /// copy of the names to each combo box.
        /// </summary>
        private void SetAudioAlertsValues()
        {
            try
            {
                string[] fileEntries = Directory.GetFiles(Path.Combine(GetWindowsFolderPath(), ApplicationResources.media_Folder_Name), "*.wav");
                // New lists are created only after GetFiles succeeds, so a missing folder leaves
                // the previous lists in place.
                audioBreakWavFiles = new List<string>();
                audioResumeWavFiles = new List<string>();
                for (int i = 0; i < fileEntries.Length; i++)
                {
                    audioBreakWavFiles.Add(Path.GetFileName(fileEntries[i]));
                    audioResumeWavFiles.Add(Path.GetFileName(fileEntries[i]));
                }
                comboBoxBreakSound.DataSource = audioBreakWavFiles;
                comboBoxResumeSound.DataSource = audioResumeWavFiles;
                // With no .wav files found, index 0 is out of range and throws; the catch logs it.
                comboBoxBreakSound.SelectedIndex = 0;
                comboBoxResumeSound.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                m_logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Returns null if SystemRoot is not set in the environment.
        /// </summary>
        private static string GetWindowsFolderPath()
        {
            return Environment.GetEnvironmentVariable("SystemRoot");
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the image list and the tooltip, which Dispose releases.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxBreak;
        private CheckBox checkBoxBreakReminder;
        private CheckBox checkBoxBreakVisualAlert;
        private Label labelbreakMin;
        private TextBox textBoxBreakMinutes;
        private Label labelBreakEvery;
        private Label labelBreakReminder;
        private CheckBox checkBoxBreakAudioAlert;
        private Button buttonBreakBrowse;
        private Button buttonPlayBreak;
        private ComboBox comboBoxBreakSound;
        private GroupBox groupBoxResume;
        private Button buttonResumeBrowse;
        private Button buttonPlayResume;
        private ComboBox comboBoxResumeSound;
        private CheckBox checkBoxResumeAudioAlert;
        private Label labelRemMin;
        private TextBox textBoxResumeMinutes;
        private Label labelResumeAfter;
        private Label labelResume;
        private CheckBox checkBoxResumeReminder;
        private CheckBox checkBoxResumeVisualAlert;
        private ImageList imageListstopPlay;
        private ToolTip toolTip1;

        /// <summary>
        /// Disposes the components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: two 434 by 124 group boxes, minute boxes limited to 3 characters, and
        /// play buttons whose images the click handlers and PlayCompleteChangeImage switch between
        /// Resources.play and Resources.stop.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (BreakPanel));
            this.imageListstopPlay = new ImageList(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.groupBoxResume = new GroupBox();
            this.buttonResumeBrowse = new Button();
            this.buttonPlayResume = new Button();
            this.comboBoxResumeSound = new ComboBox();
            this.checkBoxResumeAudioAlert = new CheckBox();
            this.labelRemMin = new Label();
            this.textBoxResumeMinutes = new TextBox();
            this.labelResumeAfter = new Label();
            this.labelResume = new Label();
            this.checkBoxResumeReminder = new CheckBox();
            this.checkBoxResumeVisualAlert = new CheckBox();
            this.groupBoxBreak = new GroupBox();
            this.buttonBreakBrowse = new Button();
            this.buttonPlayBreak = new Button();
            this.comboBoxBreakSound = new ComboBox();
            this.checkBoxBreakAudioAlert = new CheckBox();
            this.labelbreakMin = new Label();
            this.textBoxBreakMinutes = new TextBox();
            this.labelBreakEvery = new Label();
            this.labelBreakReminder = new Label();
            this.checkBoxBreakReminder = new CheckBox();
            this.checkBoxBreakVisualAlert = new CheckBox();
            this.groupBoxResume.SuspendLayout();
            this.groupBoxBreak.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListstopPlay
            // 
            this.imageListstopPlay.ImageStream = ((ImageListStreamer) (resources.GetObject("imageListstopPlay.ImageStream")));
            this.imageListstopPlay.TransparentColor = Color.Transparent;
            this.imageListstopPlay.Images.SetKeyName(0, "play.png");
            this.imageListstopPlay.Images.SetKeyName(1, "stop.png");
            // 
            // groupBoxResume
            // 
            this.groupBoxResume.Controls.Add(this.buttonResumeBrowse);
            this.groupBoxResume.Controls.Add(this.buttonPlayResume);
            this.groupBoxResume.Controls.Add(this.comboBoxResumeSound);
            this.groupBoxResume.Controls.Add(this.checkBoxResumeAudioAlert);
            this.groupBoxResume.Controls.Add(this.labelRemMin);
            this.groupBoxResume.Controls.Add(this.textBoxResumeMinutes);
            this.groupBoxResume.Controls.Add(this.labelResumeAfter);
            this.groupBoxResume.Controls.Add(this.labelResume);
            this.groupBoxResume.Controls.Add(this.checkBoxResumeReminder);
            this.groupBoxResume.Controls.Add(this.checkBoxResumeVisualAlert);
            this.groupBoxResume.Location = new Point(7, 138);
            this.groupBoxResume.Name = "groupBoxResume";
            this.groupBoxResume.Size = new Size(434, 124);
            this.groupBoxResume.TabIndex = 1;
            this.groupBoxResume.TabStop = false;
            this.groupBoxResume.Text = "                                   ";
            // 
            // buttonResumeBrowse
            // 
            this.buttonResumeBrowse.Location = new Point(318, 88);
            this.buttonResumeBrowse.Name = "buttonResumeBrowse";
            this.buttonResumeBrowse.Size = new Size(54, 23);
            this.buttonResumeBrowse.TabIndex = 6;
            this.buttonResumeBrowse.Text = "Browse";
            this.buttonResumeBrowse.UseVisualStyleBackColor = true;
            // 
            // buttonPlayResume
            // 
            this.buttonPlayResume.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonPlayResume.Image = Resources.play;
            this.buttonPlayResume.Location = new Point(288, 88);
            this.buttonPlayResume.Margin = new Padding(0);
            this.buttonPlayResume.Name = "buttonPlayResume";
            this.buttonPlayResume.Size = new Size(23, 23);
            this.buttonPlayResume.TabIndex = 5;
            this.buttonPlayResume.TextAlign = ContentAlignment.TopLeft;
            this.buttonPlayResume.UseVisualStyleBackColor = true;
            // 
            // comboBoxResumeSound
            // 
            this.comboBoxResumeSound.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxResumeSound.FormattingEnabled = true;
            this.comboBoxResumeSound.Location = new Point(92, 89);
            this.comboBoxResumeSound.Name = "comboBoxResumeSound";
            this.comboBoxResumeSound.Size = new Size(190, 21);
            this.comboBoxResumeSound.TabIndex = 4;
            // 
            // checkBoxResumeAudioAlert
            // 
            this.checkBoxResumeAudioAlert.AutoSize = true;
            this.checkBoxResumeAudioAlert.Location = new Point(9, 92);
            this.checkBoxResumeAudioAlert.Name = "checkBoxResumeAudioAlert";
            this.checkBoxResumeAudioAlert.Size = new Size(76, 17);
            this.checkBoxResumeAudioAlert.TabIndex = 3;
            this.checkBoxResumeAudioAlert.Text = "Audio alert";
            this.checkBoxResumeAudioAlert.UseVisualStyleBackColor = true;
            // 
            // labelRemMin
            // 
            this.labelRemMin.AutoSize = true;
            this.labelRemMin.Location = new Point(145, 46);
            this.labelRemMin.Name = "labelRemMin";
            this.labelRemMin.Size = new Size(43, 13);
            this.labelRemMin.TabIndex = 8;
            this.labelRemMin.Text = "minutes";
            // 
            // textBoxResumeMinutes
            // 
            this.textBoxResumeMinutes.Location = new Point(86, 43);
            this.textBoxResumeMinutes.MaxLength = 3;
            this.textBoxResumeMinutes.Name = "textBoxResumeMinutes";
            this.textBoxResumeMinutes.Size = new Size(52, 20);
            this.textBoxResumeMinutes.TabIndex = 1;
            // 
            // labelResumeAfter
            // 
            this.labelResumeAfter.AutoSize = true;
            this.labelResumeAfter.Location = new Point(6, 46);
            this.labelResumeAfter.Name = "labelResumeAfter";
            this.labelResumeAfter.Size = new Size(73, 13);
            this.labelResumeAfter.TabIndex = 6;
            this.labelResumeAfter.Text = "Resume after:";
            // 
            // labelResume
            // 
            this.labelResume.AutoSize = true;
            this.labelResume.Location = new Point(6, 23);
            this.labelResume.Name = "labelResume";
            this.labelResume.Size = new Size(146, 13);
            this.labelResume.TabIndex = 5;
            this.labelResume.Text = "Reminds you to resume work.";
            // 
            // checkBoxResumeReminder
            // 
            this.checkBoxResumeReminder.AutoSize = true;
            this.checkBoxResumeReminder.Location = new Point(9, -1);
            this.checkBoxResumeReminder.Name = "checkBoxResumeReminder";
            this.checkBoxResumeReminder.Size = new Size(108, 17);
            this.checkBoxResumeReminder.TabIndex = 0;
            this.checkBoxResumeReminder.Text = "Resume reminder";
            this.checkBoxResumeReminder.UseVisualStyleBackColor = true;
            // 
            // checkBoxResumeVisualAlert
            // 
            this.checkBoxResumeVisualAlert.AutoSize = true;
            this.checkBoxResumeVisualAlert.Location = new Point(9, 69);
            this.checkBoxResumeVisualAlert.Margin = new Padding(3, 0, 3, 0);
            this.checkBoxResumeVisualAlert.Name = "checkBoxResumeVisualAlert";
            this.checkBoxResumeVisualAlert.Size = new Size(77, 17);
            this.checkBoxResumeVisualAlert.TabIndex = 2;
            this.checkBoxResumeVisualAlert.Text = "Visual alert";
            this.checkBoxResumeVisualAlert.UseVisualStyleBackColor = true;
            // 
            // groupBoxBreak
            // 
            this.groupBoxBreak.Controls.Add(this.buttonBreakBrowse);
            this.groupBoxBreak.Controls.Add(this.buttonPlayBreak);
            this.groupBoxBreak.Controls.Add(this.comboBoxBreakSound);
            this.groupBoxBreak.Controls.Add(this.checkBoxBreakAudioAlert);
            this.groupBoxBreak.Controls.Add(this.labelbreakMin);
            this.groupBoxBreak.Controls.Add(this.textBoxBreakMinutes);
            this.groupBoxBreak.Controls.Add(this.labelBreakEvery);
            this.groupBoxBreak.Controls.Add(this.labelBreakReminder);
            this.groupBoxBreak.Controls.Add(this.checkBoxBreakReminder);
            this.groupBoxBreak.Controls.Add(this.checkBoxBreakVisualAlert);
            this.groupBoxBreak.Location = new Point(7, 7);
            this.groupBoxBreak.Name = "groupBoxBreak";
            this.groupBoxBreak.Size = new Size(434, 124);
            this.groupBoxBreak.TabIndex = 0;
            this.groupBoxBreak.TabStop = false;
            this.groupBoxBreak.Tag = "    ";
            this.groupBoxBreak.Text = "                               ";
            // 
            // buttonBreakBrowse
            // 
            this.buttonBreakBrowse.Location = new Point(318, 88);
            this.buttonBreakBrowse.Name = "buttonBreakBrowse";
            this.buttonBreakBrowse.Size = new Size(54, 23);
            this.buttonBreakBrowse.TabIndex = 6;
            this.buttonBreakBrowse.Text = "Browse";
            this.buttonBreakBrowse.UseVisualStyleBackColor = true;
            // 
            // buttonPlayBreak
            // 
            this.buttonPlayBreak.BackgroundImageLayout = ImageLayout.None;
            this.buttonPlayBreak.Image = ((Image) (resources.GetObject("buttonPlayBreak.Image")));
            this.buttonPlayBreak.Location = new Point(288, 88);
            this.buttonPlayBreak.Name = "buttonPlayBreak";
            this.buttonPlayBreak.Size = new Size(23, 23);
            this.buttonPlayBreak.TabIndex = 5;
            this.buttonPlayBreak.UseVisualStyleBackColor = true;
            // 
            // comboBoxBreakSound
            // 
            this.comboBoxBreakSound.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBreakSound.FormattingEnabled = true;
            this.comboBoxBreakSound.Location = new Point(92, 89);
            this.comboBoxBreakSound.Name = "comboBoxBreakSound";
            this.comboBoxBreakSound.Size = new Size(190, 21);
            this.comboBoxBreakSound.TabIndex = 4;
            // 
            // checkBoxBreakAudioAlert
            // 
            this.checkBoxBreakAudioAlert.AutoSize = true;
            this.checkBoxBreakAudioAlert.Location = new Point(9, 92);
            this.checkBoxBreakAudioAlert.Name = "checkBoxBreakAudioAlert";
            this.checkBoxBreakAudioAlert.Size = new Size(76, 17);
            this.checkBoxBreakAudioAlert.TabIndex = 3;
            this.checkBoxBreakAudioAlert.Text = "Audio alert";
            this.checkBoxBreakAudioAlert.UseVisualStyleBackColor = true;
            // 
            // labelbreakMin
            // 
            this.labelbreakMin.AutoSize = true;
            this.labelbreakMin.Location = new Point(145, 46);
            this.labelbreakMin.Name = "labelbreakMin";
            this.labelbreakMin.Size = new Size(43, 13);
            this.labelbreakMin.TabIndex = 8;
            this.labelbreakMin.Text = "minutes";
            // 
            // textBoxBreakMinutes
            // 
            this.textBoxBreakMinutes.Location = new Point(86, 43);
            this.textBoxBreakMinutes.MaxLength = 3;
            this.textBoxBreakMinutes.Name = "textBoxBreakMinutes";
            this.textBoxBreakMinutes.Size = new Size(52, 20);
            this.textBoxBreakMinutes.TabIndex = 1;
            // 
            // labelBreakEvery
            // 
            this.labelBreakEvery.AutoSize = true;
            this.labelBreakEvery.Location = new Point(6, 45);
            this.labelBreakEvery.Name = "labelBreakEvery";
            this.labelBreakEvery.Size = new Size(67, 13);
            this.labelBreakEvery.TabIndex = 6;
            this.labelBreakEvery.Text = "Break every:";
            // 
            // labelBreakReminder
            // 
            this.labelBreakReminder.AutoSize = true;
            this.labelBreakReminder.Location = new Point(6, 23);
            this.labelBreakReminder.Name = "labelBreakReminder";
            this.labelBreakReminder.Size = new Size(251, 13);
            this.labelBreakReminder.TabIndex = 5;
            this.labelBreakReminder.Text = "Reminds you to take a break and stretch your body.";
            // 
            // checkBoxBreakReminder
            // 
            this.checkBoxBreakReminder.AutoSize = true;
            this.checkBoxBreakReminder.Location = new Point(9, -1);
            this.checkBoxBreakReminder.Name = "checkBoxBreakReminder";
            this.checkBoxBreakReminder.Size = new Size(97, 17);
            this.checkBoxBreakReminder.TabIndex = 0;
            this.checkBoxBreakReminder.Text = "Break reminder";
            this.checkBoxBreakReminder.UseVisualStyleBackColor = true;
            // 
            // checkBoxBreakVisualAlert
            // 
            this.checkBoxBreakVisualAlert.AutoSize = true;
            this.checkBoxBreakVisualAlert.Location = new Point(9, 69);
            this.checkBoxBreakVisualAlert.Name = "checkBoxBreakVisualAlert";
            this.checkBoxBreakVisualAlert.Size = new Size(77, 17);
            this.checkBoxBreakVisualAlert.TabIndex = 2;
            this.checkBoxBreakVisualAlert.Text = "Visual alert";
            this.checkBoxBreakVisualAlert.UseVisualStyleBackColor = true;
            // 
            // BreakPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.groupBoxResume);
            this.Controls.Add(this.groupBoxBreak);
            this.Name = "BreakPanel";
            this.Size = new Size(448, 510);
            this.groupBoxResume.ResumeLayout(false);
            this.groupBoxResume.PerformLayout();
            this.groupBoxBreak.ResumeLayout(false);
            this.groupBoxBreak.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
