using System.Collections.Generic;
using System.IO;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// This class provides helper functions to register and unregister external files.
    /// </summary>
    public static class ExternalLoadFileRegistrationHelper
    {
        /// <summary>
        /// Helper function to register input files with components. 
        /// </summary>
        /// <param name="fileReference">File reference.</param>
        /// <param name="containerToRegisterWith">Container to associate the file with.</param>
        /// <returns>File reference.</returns>
        public static Core.DataModel.DataReference RegisterFile(Core.DataModel.DataReference fileReference, DataObjectContainer containerToRegisterWith = null)
        {
            // Reads the reference's Location and registers that path as a new entry.
            return RegisterFile(DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileReference, ResourcePropertyNames.Location), containerToRegisterWith);
        }

        /// <summary>
        /// Helper function to register input files with components. 
        /// </summary>
        /// <param name="filePath">File path of the external file.</param>
        /// <param name="containerToRegisterWith">Container to associate the file with.</param>
        /// <returns>File reference.</returns>
        public static DataReference RegisterFile(string filePath, DataObjectContainer containerToRegisterWith = null)
        {
            // The file type comes only from the extension of filePath.
            DataReference externalDataFileType = GetFileTypeQuery.InvokeAndWait(CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(filePath)));
            DataReference fileReference = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, filePath, null, externalDataFileType);

            // With a null container the file is registered but not associated.
            if (containerToRegisterWith != null)
            {
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, fileReference, containerToRegisterWith.ContainerReference);
            }

            return fileReference;
        }
  
        /// <summary>
        /// Helps to unregister external files.
        /// </summary>
        /// <param name="transferFile">Transfer file reference.</param>
        /// <param name="inputFiles">Collection of input file references.</param>
        public static void UnregisterFileData(DataReference transferFile,List<DataReference> inputFiles)
        {
            // Each file is disassociated from the container its reference names before it is
            // unregistered.
            if (transferFile != null)
            {
                // The transfer file is unregistered with different arguments from the input files
                // below.
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, transferFile, transferFile.Container);
                UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, transferFile, true, true);
                transferFile = null;
            }

            if (inputFiles != null)
            {
                foreach (DataReference file in inputFiles)
                {
                    // Null entries are skipped.
                    if (file != null)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, file.Container);
                        UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, false);
                    }
                }

                // The caller's list is emptied, because the method clears the list object itself.
                inputFiles.Clear();
            }
        }
    }
}
