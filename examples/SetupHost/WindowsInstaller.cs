using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace SetupHost
{
    /// <summary>
    /// What Windows Installer and the .NET Framework do with an installer class: the context built
    /// from the custom action's parameters, the steps with their events, the saved state.
    /// </summary>
    public static class WindowsInstaller
    {
        /// <summary>
        /// The context of the custom action data ("/olk=1", "/pia=..."). The Framework takes the
        /// leading '/' or '-' off each name; Mono's InstallContext keeps it, so it is taken off here.
        /// </summary>
        public static InstallContext Context(params string[] parameters)
        {
            string[] args = new string[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                args[i] = parameters[i].StartsWith("/") || parameters[i].StartsWith("-") ? parameters[i].Substring(1) : parameters[i];
            return new InstallContext(null, args);
        }

        // The Framework's Installer.Install, Commit and Uninstall raise the Before and After events
        // around the work of the installer; Mono's leave them out, so each step raises them here.

        public static void Install(Installer installer, IDictionary savedState)
        {
            Raise(installer, "OnBeforeInstall", savedState);
            installer.Install(savedState);
            Raise(installer, "OnAfterInstall", savedState);
        }

        public static void Commit(Installer installer, IDictionary savedState)
        {
            Raise(installer, "OnCommitting", savedState);
            installer.Commit(savedState);
            Raise(installer, "OnCommitted", savedState);
        }

        public static void Uninstall(Installer installer, IDictionary savedState)
        {
            Raise(installer, "OnBeforeUninstall", savedState);
            installer.Uninstall(savedState);
            Raise(installer, "OnAfterUninstall", savedState);
        }

        static void Raise(Installer installer, string handler, IDictionary savedState)
        {
            MethodInfo method = typeof(Installer).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            ((Action<IDictionary>)Delegate.CreateDelegate(typeof(Action<IDictionary>), installer, method))(savedState);
        }

        /// <summary>
        /// The saved state is kept beside the custom action assembly, as "&lt;name&gt;.InstallState".
        /// </summary>
        public static void SaveState(string path, IDictionary savedState)
        {
            using (FileStream file = File.Create(path))
                new BinaryFormatter().Serialize(file, savedState);
        }

        /// <summary>
        /// An install without a saved state uninstalls with an empty one.
        /// </summary>
        public static IDictionary LoadState(string path)
        {
            if (!File.Exists(path))
                return new Hashtable();
            using (FileStream file = File.OpenRead(path))
                return (IDictionary)new BinaryFormatter().Deserialize(file);
        }
    }
}
