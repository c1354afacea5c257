// Stand-in for the outside CFX Foundation library: messages to the user, editor titles, file
// names, duplication and the application information of the external programs.
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>An object that copies its internals when its cell is duplicated.</summary>
    public interface ICustomDuplicate { }

    /// <summary>Messages to the user; headless they go to the console.</summary>
    public static class ErrorMessage
    {
        public static bool SupressErrorMessages { get; set; }

        public static void showMessage(MessageType type, string source, string message) { showMessage(null, type, source, message); }
        public static void showMessage(MessageType type, string source, string message, string details) { showMessage(null, type, source, message, details); }

        public static void showMessage(IQueryContext context, MessageType type, string source, string message, string details = "")
        {
            if (!SupressErrorMessages) Console.WriteLine("{0}: {1}: {2}", type, source, message);
        }
    }

    /// <summary>The parts of an editor window title.</summary>
    public class EditorTitleInfo
    {
        private string _systemName, _coordinates;
        private bool _modified;
        public string SystemName { get { return _systemName; } set { _modified |= value != _systemName; _systemName = value; } }
        public string Coordinates { get { return _coordinates; } set { _modified |= value != _coordinates; _coordinates = value; } }
        /// <summary>Whether a part of the title changed since the last Reset.</summary>
        public bool HasBeenModified() { return _modified; }
        /// <summary>Marks the title as applied; the parts are kept.</summary>
        public void Reset() { _modified = false; }
    }

    /// <summary>Whether BladeGen is installed: its executable is found.</summary>
    public static class BGApp
    {
        public static bool Installed { get { return File.Exists(new BGAppInfo(".", "BladeGen").GetExecutablePath(Environment.OSVersion.Platform)); } }
    }

    /// <summary>Where an external program of the CFX family lives: under the directory named by its
    /// root variable (or the CFX_PROGRAMS_DIR setting), in the product subdirectory's bin folder.</summary>
    public abstract class AppInfoBase : App.ICUEAppRunInfo
    {
        protected readonly string Program;
        public string WorkingDirectory { get; private set; }
        protected AppInfoBase(string workingDirectory, string program) { WorkingDirectory = workingDirectory; Program = program; }

        public virtual string ProductSubdirectory() { return "CFX"; }
        public virtual string RootVariable() { return "CFX_ROOT"; }
        public virtual string LocalRootVariable() { return "CFX_LOCAL_ROOT"; }
        public virtual string DebugVariable() { return "CFX_DEBUG"; }
        public virtual string NoGuiModeVariable() { return "CFX_NOGUI"; }
        protected virtual string OverrideExecutableVariable { get { return null; } }

        public string GetExecutablePath(PlatformID platform)
        {
            string over = OverrideExecutableVariable == null ? null : Environment.GetEnvironmentVariable(OverrideExecutableVariable);
            if (!string.IsNullOrEmpty(over)) return over;
            string root = Environment.GetEnvironmentVariable(LocalRootVariable()) ?? Environment.GetEnvironmentVariable(RootVariable())
                ?? Environment.GetEnvironmentVariable("CFX_PROGRAMS_DIR") ?? ".";
            return Path.Combine(root, ProductSubdirectory(), "bin", Program);
        }
    }

    public class CFXAppInfo : AppInfoBase
    {
        public CFXAppInfo(string workingDirectory, string program) : base(workingDirectory, program) { }
    }
}

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>Raises an editor's window (no windows headless).</summary>
    public static class WinOsWinMgr
    {
        public static void BringWindowToTop(IntPtr handle) { }
    }
}

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>File names of a cell's files in its folder.</summary>
    public static class FileNameUtils
    {
        /// <summary>directory/systemID + extension; with unique, "_1", "_2", ... is added until no such file exists.</summary>
        public static string UserFileNameFromItem(string directory, string systemID, string extension, bool unique)
        {
            string path = Path.Combine(directory, systemID + extension);
            for (int i = 1; unique && File.Exists(path); i++) path = Path.Combine(directory, systemID + "_" + i + extension);
            return path;
        }

        /// <summary>The file a message names, or null when the text is no usable path.</summary>
        public static FileInfo GetFileInfo(string path)
        {
            try { return string.IsNullOrEmpty(path) ? null : new FileInfo(path.Trim().Trim('"')); }
            catch (ArgumentException) { return null; }
            catch (NotSupportedException) { return null; }
        }

        /// <summary>A file name from a container's display name: characters not allowed in names become "_".</summary>
        public static string CalculateFileNameFromDisplayName(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            string name = container.Name ?? "Cell";
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            return name.Replace(' ', '_');
        }
    }
}
