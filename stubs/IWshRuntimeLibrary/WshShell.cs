// Stands in for the COM interop IWshRuntimeLibrary (Windows Script Host: WshShell, IWshShortcut),
// which does not exist under Mono. Only the members ComputerManager.RegCompStartRun uses.
// Save() writes the shortcut as a small "key=value" text file at the shortcut's path.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string fullName;

            public WshShortcut(string fullName)
            {
                this.fullName = fullName;
            }

            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllText(fullName, "[Shortcut]\r\nTargetPath=" + TargetPath + "\r\nWorkingDirectory=" + WorkingDirectory
                    + "\r\nWindowStyle=" + WindowStyle + "\r\nDescription=" + Description + "\r\nIconLocation=" + IconLocation + "\r\n", Encoding.UTF8);
            }
        }
    }
}
