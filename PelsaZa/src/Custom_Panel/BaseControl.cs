using System.Windows.Forms;

namespace PelsaZa.Custom_Panel
{
    /// <summary>
    /// A settings panel: it loads its settings, saves them, restores their defaults, and tells its
    /// host when the user changed one.
    /// </summary>
    public abstract class BaseControl : UserControl
    {
        public event delegateSettingsChanged SettingsChanged;

        public abstract void SaveChanges();

        public abstract void SetDefaultValues();

        public abstract void LoadData(bool freshinstallFlag);

        protected void FireSettingsChangedEvent()
        {
            if (SettingsChanged != null)
                SettingsChanged(this);
        }
    }
}
