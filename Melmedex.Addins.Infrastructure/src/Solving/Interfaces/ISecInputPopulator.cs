/*
 * Populates an input file through an AddinSecInputWriter, using UADP and component information, a
 * DataContainerReference, a working directory, and flags for container locking and partial writes.
 */
#region

using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface ISecInputPopulator
    {
        void PopulateInputFile(IUadpInformationProvider uadpInformation,
            IComponentInformationProvider componentInformation,
            DataContainerReference containerReference, AddinSecInputWriter inputWriter, string workingDirectory,
            bool containerLocked, bool writePartialInformation);
    }
}
