// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary): the shell's CreateShortcut
// and the shortcut's properties and Save. A shortcut is saved as a small text file of "Name=value"
// lines, one for each property.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShellClass : WshShell
    {
        /// <summary>
        /// Returns the shortcut to be saved at PathLink; nothing is written before its Save.
        /// </summary>
        public virtual object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    public class WshShortcut : IWshShortcut
    {
        string fullName;

        public WshShortcut(string fullName)
        {
            this.fullName = fullName;
        }

        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// Writes the shortcut file, replacing an existing one. The folder must exist.
        /// </summary>
        public void Save()
        {
            File.WriteAllLines(fullName, new string[]
            {
                "TargetPath=" + TargetPath,
                "Description=" + Description,
                "IconLocation=" + IconLocation,
                "WorkingDirectory=" + WorkingDirectory
            });
        }
    }
}
