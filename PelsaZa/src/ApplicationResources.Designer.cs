namespace PelsaZa
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of ApplicationResources.resx.
    /// </summary>
    internal class ApplicationResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelsaZa.ApplicationResources", typeof(ApplicationResources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>The sound dialog's filter: wave files.</summary>
        internal static string wav_File_Format
        {
            get { return ResourceManager.GetString("wav_File_Format", Culture); }
        }

        /// <summary>The sound dialog's title.</summary>
        internal static string msg_Select_Wav_File
        {
            get { return ResourceManager.GetString("msg_Select_Wav_File", Culture); }
        }

        /// <summary>The sounds' folder under %SystemRoot%.</summary>
        internal static string media_Folder_Name
        {
            get { return ResourceManager.GetString("media_Folder_Name", Culture); }
        }
    }
}
