using System;
using System.Drawing;
using System.Windows.Forms;
using PelsaZa.Custom_Panel;

namespace PelsaZa
{
    /// <summary>
    /// The settings program's window: the break panel, with Apply and Defaults.
    /// </summary>
    public class MainForm : Form
    {
        private readonly BreakPanel breakPanel = new BreakPanel();
        private readonly Button buttonApply = new Button();
        private readonly Button buttonDefaults = new Button();

        public MainForm()
        {
            Text = "Mouse Settings - Break Reminder";
            ClientSize = new Size(480, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            breakPanel.Dock = DockStyle.Fill;
            // Apply stays disabled until the panel reports a change.
            breakPanel.SettingsChanged += delegate { buttonApply.Enabled = true; };

            buttonDefaults.Name = "buttonDefaults";
            buttonDefaults.Text = "Defaults";
            buttonDefaults.Click += delegate { breakPanel.SetDefaultValues(); };

            buttonApply.Name = "buttonApply";
            buttonApply.Text = "Apply";
            buttonApply.Enabled = false;
            buttonApply.Click += delegate { breakPanel.SaveChanges(); };

            // Right-to-left flow puts Apply, added first, at the right edge.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(buttonApply);
            buttons.Controls.Add(buttonDefaults);
            // Docking runs in reverse add order, so the bottom bar claims its strip first and the
            // panel fills the rest.
            Controls.Add(breakPanel);
            Controls.Add(buttons);
            Load += delegate { breakPanel.LoadData(false); };
        }
    }
}
