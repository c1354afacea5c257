using System;
using System.Collections.Generic;
using System.IO;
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

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// ExternalDataOutput will provide the outputs generated from the external data generation components, which is why
    /// most members are read-only.
    /// </summary>
    [DataEntity(ExternalDataOutput.Type, Exposure = ExposureLevel.Hidden)]
    public sealed class ExternalDataOutput : DataObject, IResettable, IDeletable, ICleanable
    {
        /// <summary>
        /// The data type must match the Type in the <see cref="DataEntityAttribute"/> attibute
        /// above for the binding to work properly.
        /// </summary>
        public const string Type = "ExternalDataOutput";

        /// <summary>
        /// Null means no transfer file is held; UnregisterFileData and the copy constructor both
        /// test for null before using it.
        /// </summary>
        private DataReference transferFile;
        private List<DataReference> inputFiles;
        /// <summary>
        /// New objects start at version 1; on load, ProcessAugmentedPersistedData overwrites this
        /// with the saved "CurrentVersion" value.
        /// </summary>
        private int currentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        public ExternalDataOutput(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataOutput"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container in which to create the new object.</param>
        public ExternalDataOutput(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Copy constructor.  This helper constructor is called by the <see cref="CopyToContainer"/> method to do the deep copy.
        /// </summary>
        /// <param name="container">The container in which to create the copied object.</param>
        /// <param name="other">The other object from which to copy from.</param>
        private ExternalDataOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, ExternalDataOutput other)
            : base(other.Name, container)
        {
            // Input files are not copied on disk. Each one is registered again from the location
            // its reference reports.
            this.inputFiles = new List<DataReference>();
            foreach (DataReference fileReference in other.inputFiles ?? new List<DataReference>())
            {
                this.inputFiles.Add(RegisterFile(fileReference, this.Container));
            }

            // Only the transfer file is copied into the destination working directory, so the copy
            // has its own file there.
            if (other.transferFile != null)
            {
                string sourceTransferFilePath = DataModelHelper.GetProperty<string>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, other.transferFile, ResourcePropertyNames.Location);
                // Keeps the source file name, for example C:\w\dp0\out.csv with destination D:\dp1
                // gives D:\dp1\out.csv.
                string destinationTransferFilePath = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(sourceTransferFilePath));

                // Overwrite is true, so a file of the same name already in the destination is
                // replaced instead of raising IOException.
                File.Copy(sourceTransferFilePath, destinationTransferFilePath, true);

                // The file type comes from the extension of the copied file, so the store records
                // it as the same kind as the source.
                DataReference externalDataFileType = GetFileTypeQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(destinationTransferFilePath)));
                this.transferFile = RegisterFileCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, destinationTransferFilePath, null, externalDataFileType);
                // Associating with the new object's container ties the copied transfer file to the
                // copy rather than to the source.
                AssociateFileWithContainerCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, this.transferFile, this.Container.ContainerReference);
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
            // The key must match the one read in ProcessAugmentedPersistedData, or loading fails
            // on the lookup or the int cast.
            dataPairs.Add("CurrentVersion", this.currentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <inheritdoc/>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            //// This will be used later when opening upgraded data
            this.currentVersion = (int)dataPairs["CurrentVersion"];
            // The version is read before the base call, matching AugmentPersistedData, which
            // writes it before its base call.
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #region IResettable Interface Implementation

        /// <summary>
        /// Reset, Delete and Clean all release the same files. Afterwards transferFile is null and
        /// inputFiles is empty, so a second call unregisters nothing.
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
        /// <returns>DataReference to the ExternalDataOutput that was copied</returns>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // Null is checked on its own so callers get ArgumentNullException rather than the
            // wrong-type ArgumentException below.
            if (copyArgs == null)
            {
                throw new ArgumentNullException("copyArgs");
            }

            // The as cast yields null for any other type, which is handled just below.
            CopyToContainerArguments copyToContainerArgs = copyArgs as CopyToContainerArguments;

            if (copyToContainerArgs == null)
            {
                throw new ArgumentException("The copyArgs argument must be of type CopyToContainerArguments.");
            }

            // Returns a reference to the new object in the target container, never to this one.
            return new ExternalDataOutput(container, copyToContainerArgs.DestinationAddinWorkingDirectory, this).GetDataReference();
        }

        #region Helper methods for this class

        /// <summary>
        /// Convenience method to register a file and associate with this data entity's container.
        /// </summary>
        /// <param name="fileReference">The DataReference of the file.</param>
        /// <returns>DataReference of the registered file.</returns>
        private static DataReference RegisterFile(DataReference fileReference, DataObjectContainer containerToRegisterWith = null)
        {
            // The reference's Location is read and passed on, so the same path is registered again
            // as a new entry.
            return RegisterFile(DataModelHelper.GetProperty<string>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, fileReference, ResourcePropertyNames.Location), containerToRegisterWith);
        }

        /// <summary>
        /// Convenience method to register a file and associate with this data entity's container. 
        /// </summary>
        /// <param name="filePath">Registers the file in the filePath with the container for this ExternalDataGeneratorDataObject</param>
        /// <returns>DataReference of the registered file.</returns>
        private static DataReference RegisterFile(string filePath, DataObjectContainer containerToRegisterWith = null)
        {
            // The file type is chosen only from the extension, for example ".csv".
            DataReference externalDataFileType = GetFileTypeQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(filePath)));

            DataReference fileReference = RegisterFileCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, filePath, null, externalDataFileType);

            // With no container the file is registered but associated with nothing.
            if (containerToRegisterWith != null)
            {
                AssociateFileWithContainerCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, fileReference, containerToRegisterWith.ContainerReference);
            }

            return fileReference;
        }

        /// <summary>
        /// Releases every file this object registered. It is shared by Reset, Delete and Clean.
        /// </summary>
        private void UnregisterFileData()
        {
            if (this.transferFile != null)
            {
                // The transfer file and the input files are unregistered with different arguments.
                // The transfer file is the one this class copies, while input files are registered
                // in place.
                UnregisterFileCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, this.transferFile, true, true);
                // Nulling the field stops a later Reset, Delete or Clean from unregistering the
                // same file twice.
                this.transferFile = null;
            }

            if (this.inputFiles != null)
            {
                //// It's not necessary to disassociate the files with the container, because when an
                //// entity is deleted or reset, it is automatically disassociated.
                foreach (DataReference file in this.inputFiles)
                {
                    // Null entries in the list are skipped.
                    if (file != null)
                    {
                        UnregisterFileCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, file, false);
                    }
                }

                // The list is cleared rather than set to null, so InputFiles keeps returning the
                // same list instance.
                this.inputFiles.Clear();
            }
        }

        #endregion
    }
}
