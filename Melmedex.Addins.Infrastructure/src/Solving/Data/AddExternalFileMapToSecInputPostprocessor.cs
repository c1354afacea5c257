/*
 * Connects the external file map postprocessing interface to a SEC input writer fixed at
 * construction, so each map handed in is passed as is to that writer.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Sec;

    /// <summary>
    /// The default postprocessor of the external file map: it writes the map into the SEC input.
    /// </summary>
    internal class AddExternalFileMapToSecInputPostprocessor : IPostProcessSandboxExternalFileMap
    {
        private readonly AddinSecInputWriter secInputWriter;

        internal AddExternalFileMapToSecInputPostprocessor(AddinSecInputWriter secInputWriter)
        {
            // A null writer fails here, when the postprocessor is created, rather than later when
            // a map is posted.
            if (secInputWriter == null)
            {
                throw new System.ArgumentNullException("secInputWriter");
            }

            this.secInputWriter = secInputWriter;
        }

        public void PostProcessExternalFileMap(Dictionary<string, string> externalFileMap)
        {
            secInputWriter.WriteExternalFileMap(externalFileMap);
        }
    }
}
