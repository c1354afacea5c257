using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.IO;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// ExternalDataTraceOutput will provide the outputs generated from the external data generation components, which is why
    /// most members are read-only.
    /// </summary>
    [DataEntity(ExternalDataTraceOutput.Type, Exposure = ExposureLevel.Hidden)]
    public sealed class ExternalDataTraceOutput : DataObject, IResettable, IDeletable, ICleanable, ICopyableToContainer
    {
        /// <summary>
        /// The data type must match the Type in the <see cref="DataEntityAttribute"/> attibute
        /// above for the binding to work properly.
        /// </summary>
        public const string Type = "ExternalDataTraceOutput";

        /// <summary>
        /// Null means no transfer file is held; the copy constructor and UnregisterFileData test
        /// for it.
        /// </summary>
        private DataReference transferFile;
        private List<DataReference> inputFiles;
        /// <summary>
        /// New objects start at version 1; a loaded object takes its saved "CurrentVersion"
        /// instead.
        /// </summary>
        private int currentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataTraceOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        public ExternalDataTraceOutput(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataTraceOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container in which to create the new object.</param>
        public ExternalDataTraceOutput(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Copy constructor.  This helper constructor is called by the <see cref="CopyToContainer"/> method to do the deep copy.
        /// </summary>
        /// <param name="container">The container in which to create the copied object.</param>
        /// <param name="other">The other object from which to copy from.</param>
        private ExternalDataTraceOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, ExternalDataTraceOutput other)
            : base(other.Name, container)
        {
            this.inputFiles = new List<DataReference>();

            // Design point files are copied into the copy's working directory. Other input files
            // are registered again from their current location.
            foreach (DataReference fileReference in other.inputFiles ?? new List<DataReference>())
            {
                string inputFileLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileReference, ResourcePropertyNames.Location);
                if (CurrentContext.AsCommandContext.Project.FileManager.IsDesignPointFile(inputFileLocation))
                {
                    // The subfolder is named after the source file's parent folder, for example
                    // C:\p\dp0\SYS\a.inp with destination D:\dp1 gives D:\dp1\SYS\a.inp.
                    string designPointSpecDir = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(Path.GetDirectoryName(inputFileLocation)));
                    string inputTemplateFilePath = Path.Combine(designPointSpecDir, Path.GetFileName(inputFileLocation));
                    // CreateDirectory does nothing if the folder already exists.
                    Directory.CreateDirectory(designPointSpecDir);
                    // Copy does not overwrite, so an existing file at the target path raises
                    // IOException and stops the copy.
                    File.Copy(inputFileLocation, inputTemplateFilePath);
                    // Both kinds of input file are associated with the target container, not the
                    // source one.
                    this.inputFiles.Add(RegisterFile(inputTemplateFilePath, container.ContainerReference));
                }
                else
                {
                    this.inputFiles.Add(RegisterFile(fileReference, container.ContainerReference));
                }
            }

            if (other.transferFile != null)
            {
                string sourceTransferFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.transferFile, ResourcePropertyNames.Location);
                string destinationTransferFilePath = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(sourceTransferFilePath));

                // Overwrite is true here, unlike the input file copy above, so an existing
                // transfer file of that name is replaced.
                File.Copy(sourceTransferFilePath, destinationTransferFilePath, true);
                // Registered and associated with the target container in one step.
                this.transferFile = RegisterFile(destinationTransferFilePath, container.ContainerReference);
            }
        }

        /// <summary>
        /// The design point mapped parameterizable path displayed in the Transfer Properties panel for the transferFile
        /// specification.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Default = null)]
        public DataReference TransferFile
        {
            get { return this.transferFile; }
            set { this.transferFile = value; }
        }

        /// <summary>
        /// The design point mapped parameterizable path displayed in the Transfer Properties panel for the inputFiles
        /// specification.
        /// NOTE: Although users aren't supposed to change the default File Type, you can see 
        /// it from the Files list box when the specfile is in debug mode.  If you want to restrict
        /// changing the file style type, you could make the list box readonly.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec]
        public List<DataReference> InputFiles
        {
            get { return this.inputFiles; }
            set { this.inputFiles = value; }
        }

        /// <inheritdoc/>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The key must match the one read back in ProcessAugmentedPersistedData.
            dataPairs.Add("CurrentVersion", this.currentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <inheritdoc/>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            //// This will be used later when opening upgraded data
            this.currentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #region IResettable Interface Implementation

        /// <summary>
        /// Reset, Delete and Clean all release the same files, leaving transferFile null and
        /// inputFiles empty.
        /// </summary>
        void IResettable.Reset()
        {
            this.UnregisterFileData();
        }
        #endregion

        #region IDeleteable - Delete methods

        void IDeletable.Delete()
        {
            this.UnregisterFileData();
        }

        #endregion

        #region ICleanable - Clean methods

        void ICleanable.Clean()
        {
            this.UnregisterFileData();
        }
        #endregion

        /// <summary>
        /// Throws ArgumentNullException if copyArgs is NULL
        /// </summary>
        /// <param name="container">container into which to copy</param>
        /// <param name="copyArgs">The copy arguments, which must be of type CopyToContainerArguments.</param>
        /// <returns>DataReference to the ExternalDataTraceOutput that was copied</returns>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // Null gets ArgumentNullException; a wrong type gets ArgumentException below.
            if (copyArgs == null)
            {
                throw new ArgumentNullException("copyArgs");
            }

            CopyToContainerArguments copyToContainerArgs = copyArgs as CopyToContainerArguments;

            if (copyToContainerArgs == null)
            {
                throw new ArgumentException("The copyArgs argument must be of type CopyToContainerArguments.");
            }

            // Returns a reference to the new object in the target container.
            return new ExternalDataTraceOutput(container, copyToContainerArgs.DestinationAddinWorkingDirectory, this).GetDataReference();
        }

        #region Helper methods for this class

        /// <summary>
        /// Convenience method to register a file and associate with this data entity's container.
        /// </summary>
        /// <param name="fileReference">The DataReference of the file.</param>
        /// <returns>DataReference of the registered file.</returns>
        private static DataReference RegisterFile(DataReference fileReference, DataContainerReference container)
        {
            return RegisterFile(DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileReference, ResourcePropertyNames.Location), container);
        }

        /// <summary>
        /// Convenience method to register a file and associate with this data entity's container. 
        /// </summary>
        /// <param name="filePath">Registers the file in the filePath with the container for this ExternalDataGeneratorDataObject</param>
        /// <returns>DataReference of the registered file.</returns>
        private static DataReference RegisterFile(string filePath, DataContainerReference container)
        {
            // The file type is chosen only from the file's extension.
            DataReference externalDataFileType = GetFileTypeQuery.InvokeAndWait(CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(filePath)));
            DataReference fileReference = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, filePath, null, externalDataFileType);

            // A null container means the file is registered but not associated.
            if (container != null)
            {
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, fileReference, container);
            }

            return fileReference;
        }

        /// <summary>
        /// Each file is first disassociated from the container its own reference names, then
        /// unregistered.
        /// </summary>
        private void UnregisterFileData()
        {
            if (this.transferFile != null)
            {
                // Disassociation happens before unregistering, while the reference still names its
                // container.
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.transferFile, this.transferFile.Container);
                UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.transferFile, true, true);
                // Nulling stops a later Reset, Delete or Clean from releasing the file again.
                this.transferFile = null;
            }

            if (this.inputFiles != null)
            {
                foreach (DataReference file in this.inputFiles)
                {
                    // Null entries are skipped, so they reach neither command.
                    if (file != null)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, file.Container);
                        UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, false);
                    }
                }

                // The list is cleared in place and not replaced, so InputFiles still returns the
                // same instance.
                this.inputFiles.Clear();
            }
        }

        #endregion
    }
}
