using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using System.IO;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// ExternalModelOutput will provide the outputs generated from the external data generation components, which is why
    /// most members are read-only.
    /// </summary>
    [DataEntity(ExternalModelOutput.Type, Exposure = ExposureLevel.Hidden)]
    public sealed class ExternalModelOutput : DataObject, IResettable, IDeletable, ICleanable, ICopyableToContainer
    {
        /// <summary>
        /// The data type must match the Type in the <see cref="DataEntityAttribute"/> attibute
        /// above for the binding to work properly.
        /// </summary>
        public const string Type = "ExternalModelOutput";

        private DataReference transferFile;
        private List<DataReference> inputFiles;
        /// <summary>
        /// In a copy this list receives the source's input files and its assembly files.
        /// </summary>
        private List<DataReference> inputAssemblyFiles;
        private int currentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalModelOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        public ExternalModelOutput(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalModelOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container in which to create the new object.</param>
        public ExternalModelOutput(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Copy constructor.  This helper constructor is called by the <see cref="CopyToContainer"/> method to do the deep copy.
        /// </summary>
        /// <param name="container">The container in which to create the copied object.</param>
        /// <param name="other">The other object from which to copy from.</param>
        private ExternalModelOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, ExternalModelOutput other) 
            : base(other.Name, container)
        {
            this.inputAssemblyFiles = new List<DataReference>();

            // Entries from the source's InputFiles and InputAssemblyFiles both go into the copy's
            // InputAssemblyFiles. The copy's InputFiles is not filled here.
            foreach (DataReference fileReference in other.inputFiles ?? new List<DataReference>())
            {
                AddToInputAssemblyFiles(fileReference, destinationAddinWorkingDirectory);
            }

            foreach (DataReference fileReference in other.inputAssemblyFiles ?? new List<DataReference>())
            {
                AddToInputAssemblyFiles(fileReference, destinationAddinWorkingDirectory);
            }

            // Only a present transfer file is copied. It keeps its file name in the destination
            // working directory.
            if (other.transferFile != null)
            {
                string sourceTransferFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.transferFile, ResourcePropertyNames.Location);
                string destinationTransferFilePath = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(sourceTransferFilePath));

                // Overwrite is true, so an existing file of the same name in the destination is
                // replaced.
                File.Copy(sourceTransferFilePath, destinationTransferFilePath, true);
                // Registered against this.Container, which the base constructor set to the target
                // container.
                this.transferFile = RegisterFile(destinationTransferFilePath, this.Container.ContainerReference);
            }
        }

        /// <summary>
        /// Adds one source file to inputAssemblyFiles. Design point files are copied into the
        /// working directory first; others are registered where they are.
        /// </summary>
        private void AddToInputAssemblyFiles(DataReference inputFileReference, string destinationAddinWorkingDirectory)
        {
            string inputAssemblyFileLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, inputFileReference, ResourcePropertyNames.Location);

            if (CurrentContext.AsCommandContext.Project.FileManager.IsDesignPointFile(inputAssemblyFileLocation))
            {
                // The subfolder takes the parent folder's name, for example C:\p\dp0\GEOM\a.agdb
                // with destination D:\dp1 gives D:\dp1\GEOM\a.agdb.
                string designPointSpecDir = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(Path.GetDirectoryName(inputAssemblyFileLocation)));
                string inputTemplateFilePath = Path.Combine(designPointSpecDir, Path.GetFileName(inputAssemblyFileLocation));

                try
                {
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(designPointSpecDir);
                    // Copy does not overwrite an existing file at the target path.
                    File.Copy(inputAssemblyFileLocation, inputTemplateFilePath);
                }
                catch (DirectoryNotFoundException)
                {

                }
                catch (FileNotFoundException)
                {

                }

                // The new path is registered and associated with this object's container.
                this.inputAssemblyFiles.Add(RegisterFile(inputTemplateFilePath, this.Container.ContainerReference));
            }
            else
            {
                // A file that is not a design point file is registered again from its current
                // location.
                this.inputAssemblyFiles.Add(RegisterFile(inputFileReference, Container.ContainerReference));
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

        /// <summary>
        /// The design point mapped parameterizable path displayed in the Transfer Properties panel for the inputAssemblyFiles
        /// specification.
        /// NOTE: Although users aren't supposed to change the default File Type, you can see 
        /// it from the Files list box when the specfile is in debug mode.  If you want to restrict
        /// changing the file style type, you could make the list box readonly.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec]
        public List<DataReference> InputAssemblyFiles
        {
            get { return this.inputAssemblyFiles; }
            set { this.inputAssemblyFiles = value; }
        }

        /// <inheritdoc/>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The key must match the one read in ProcessAugmentedPersistedData.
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
        /// Reset, Delete and Clean release the same three sets of files. Afterwards transferFile is
        /// null and both lists are empty.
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
        /// <returns>DataReference to the ExternalModelOutput that was copied</returns>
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

            // Returns a reference to the new object, which is built in the target container.
            return new ExternalModelOutput(container, copyToContainerArgs.DestinationAddinWorkingDirectory, this).GetDataReference();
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
            // The file type is chosen only from the extension.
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
        /// Releases the transfer file, the input files and the assembly files, disassociating each
        /// before unregistering it.
        /// </summary>
        private void UnregisterFileData()
        {
            if (this.transferFile != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.transferFile, this.transferFile.Container);
                UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.transferFile, true, true);
                // Nulling stops a second release on a later Reset, Delete or Clean.
                this.transferFile = null;
            }

            if (this.inputFiles != null)
            {
                foreach (DataReference file in this.inputFiles)
                {
                    // Null entries in inputFiles are skipped.
                    if (file != null)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, file.Container);
                        UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, false);
                    }
                }

                // The list is cleared in place, so InputFiles still returns the same instance.
                this.inputFiles.Clear();
            }

            if (this.inputAssemblyFiles != null)
            {
                foreach (DataReference file in this.inputAssemblyFiles)
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, file.Container);
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, false);
                }

                // Cleared in place, so InputAssemblyFiles keeps the same list instance.
                this.inputAssemblyFiles.Clear();
            }
        }

        #endregion
    }
}
