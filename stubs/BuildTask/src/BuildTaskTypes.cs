// Stand-in for the outside build task's plug-in interface, written from its caller (008 PreProcessor).
using System.Collections.Generic;

namespace Melviren.PreProcessFilesBuildTask
{
    /// <summary>A plug-in that writes source files from source files before the compile.</summary>
    public interface IBuildTimeFileProcessor
    {
        /// <summary>Writes or updates the outputs in platformOutputDir and returns their paths.</summary>
        List<string> CreateOrUpdateFiles(string platformOutputDir, List<string> inputSourceList,
            BuildConfigInfo buildInfo, IMessageReporter messageReporter);
    }

    /// <summary>Receives the messages of a processor.</summary>
    public interface IMessageReporter
    {
        void ReportMessage(bool isDebug, string message);
    }

    /// <summary>The build's configuration; no processor here reads it.</summary>
    public class BuildConfigInfo
    {
    }

    /// <summary>Formats a processor's messages and hands them to the reporter.</summary>
    public class LogHandler
    {
        private readonly IMessageReporter _reporter;
        private readonly string _source;

        public LogHandler(IMessageReporter reporter, string source)
        {
            _reporter = reporter;
            _source = source;
        }

        public void LogDebug(string format, params object[] args)
        {
            if (_reporter != null) _reporter.ReportMessage(true, _source + ": " + string.Format(format, args));
        }

        public void LogInfo(string format, params object[] args)
        {
            if (_reporter != null) _reporter.ReportMessage(false, _source + ": " + string.Format(format, args));
        }
    }
}
