/*
 * Turns an ISimpleCommandsXmlAdapter into an AddinCommandsXmlFile carrying the adapter's job name
 * and cores. It can also wrap that file in a SecCommandsXmlFile with bootstrap settings and save
 * it to a directory. Applications and arguments come from iterator methods that skip null or empty
 * strings. These methods run lazily, only when the sequences are enumerated.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Rsm.Client.CommandsXml;

namespace Melmedex.Addins.Infrastructure.Solving.Xml.Adapters
{
    public static class CommandsXmlConverter
    {
        /// <summary>
        /// Job name and cores pass through unchanged; the application and argument sequences are
        /// deferred iterators, evaluated only when the file enumerates them.
        /// </summary>
        public static AddinCommandsXmlFile ConvertSimpleAdapterToNormalCommandsXmlFile(
            ISimpleCommandsXmlAdapter adapter)
        {
            return new AddinCommandsXmlFile(adapter.JobName,
                                            adapter.Cores,
                                            CreateApplicationsForSimpleCommandsXmlAdapter(adapter),
                                            CreateArgumentsForSimpleCommandsXmlAdapter(adapter));
        }

        /// <summary>
        /// Builds the plain file first and wraps it; nothing is returned, so the only result is
        /// what SaveToDirectory writes into workingDirectory.
        /// </summary>
        public static void ConvertSimpleAdapterToSecCommandsXmlFileAndSaveToDirectory(
            ISimpleCommandsXmlAdapter adapter,
            IProvideSecInteractionSettings secInteractionSettings,
            string workingDirectory)
        {
            CommandsXmlFile uninteractiveCommandsXmlFile =
                ConvertSimpleAdapterToNormalCommandsXmlFile(adapter);

            var secCommandsXmlFile = new SecCommandsXmlFile(uninteractiveCommandsXmlFile,
                                                            secInteractionSettings.BootstrapApplication,
                                                            secInteractionSettings.BootstrapArguments);

            secCommandsXmlFile.SaveToDirectory(workingDirectory);
        }

        /// <summary>
        /// Yields zero, one or two applications: a Windows path with an empty Linux path gives one
        /// application for all Windows platforms only.
        /// </summary>
        internal static IEnumerable<Application> CreateApplicationsForSimpleCommandsXmlAdapter(
            ISimpleCommandsXmlAdapter adapter)
        {
            if (!string.IsNullOrEmpty(adapter.ApplicationPathWindows))
            {
                yield return new Application(adapter.ApplicationPathWindows, Platforms.AllWindows);
            }

            if (!string.IsNullOrEmpty(adapter.ApplicationPathLinux))
            {
                yield return new Application(adapter.ApplicationPathLinux, Platforms.AllLinux);
            }
        }

        /// <summary>
        /// The whole argument string becomes one argument for all platforms, or none when it is
        /// null or empty.
        /// </summary>
        internal static IEnumerable<Argument> CreateArgumentsForSimpleCommandsXmlAdapter(
            ISimpleCommandsXmlAdapter adapter)
        {
            if (!string.IsNullOrEmpty(adapter.Arguments))
            {
                yield return new Argument(adapter.Arguments, Platforms.AllPlatforms);
            }
        }
    }
}
