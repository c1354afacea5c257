/*
 * Holds a transfer file and a list of input files registered through the file-management commands,
 * and releases them as the data model resets, deletes or cleans the object. All three lifecycle
 * calls route to one routine that disassociates each file from its container and unregisters it.
 * Copying into another container requires CopyToContainerArguments: input files are re-registered
 * from their existing locations, while the transfer file is first copied on disk into the
 * destination working directory and registered from there. A version number is written to and read
 * back from persisted data alongside the base class's pairs.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// Provides the info required across the DM for external material field data output
    /// </summary>
    [DataEntity("ExternalDataMaterialFieldDataOutput", Exposure = ExposureLevel.Exposed)]
    public sealed class ExternalDataMaterialFieldDataOutput : DataObject, IResettable, IDeletable, ICleanable, ICopyableToContainer
    {
        /// <summary>
        /// Data entity type
        /// </summary>
        public const string Type = "ExternalDataMaterialFieldDataOutput";

        private DataReference transferFile;
        private List<DataReference> inputFiles;

        /// <summary>
        /// Persisted under the key CurrentVersion; it starts at 1 and is replaced by whatever value
        /// is read back from persisted data.
        /// </summary>
        private int currentVersion = 1;

        #region Constructors
        public ExternalDataMaterialFieldDataOutput(string name) : base(name) { }

        public ExternalDataMaterialFieldDataOutput(string name, DataObjectContainer container) : base(name, container) { }
        /// <summary>
        /// C'tor for making a copy of the entity
        /// </summary>
        private ExternalDataMaterialFieldDataOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, ExternalDataMaterialFieldDataOutput other) : base(other.Name, container)
        {
            // Ensures the copy has a non-null input list even when the source's list is null.
            if (this.inputFiles == null)
            {
                this.inputFiles = new List<DataReference>();
            }
            if (other.inputFiles != null)
            {
                foreach (DataReference fileRef in other.inputFiles)
                {
                    // Input files are not duplicated on disk. Each is registered again from the
                    // source's Location and associated with the new container, so both objects
                    // refer to the same path.
                    this.inputFiles.Add(RegisterFile(fileRef, this.Container));
                }
            }
            if (other.transferFile != null)
            {
                // Unlike the inputs, the transfer file is physically copied. It keeps its file
                // name and moves into the destination directory, overwriting any file already
                // there: a Location of C:\work\out.dat with destination D:\run becomes
                // D:\run\out.dat.
                string originalFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.transferFile, "Location");
                string newFilePath = System.IO.Path.Combine(destinationAddinWorkingDirectory, System.IO.Path.GetFileName(originalFilePath));
                System.IO.File.Copy(originalFilePath, newFilePath, true);
                // The file type is chosen from the new file's extension, as RegisterFile does. The
                // file is then registered and associated with this copy's container.
                DataReference fileType = GetFileTypeQuery.InvokeAndWait(CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(System.IO.Path.GetExtension(newFilePath)));
                this.transferFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, newFilePath, null, fileType);
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.transferFile, this.Container.ContainerReference);
            }
        }
        #endregion

        #region Public Properties

        [DesignPointFile(DesignPointMap = true)]
        [SpecAttribute(Default = null)]
        public DataReference TransferFile
        {
            get
            {
                return this.transferFile;
            }
            set
            {
                this.transferFile = value;
            }
        }

        [DesignPointFile(DesignPointMap = true)]
        [SpecAttribute]
        public List<DataReference> InputFiles
        {
            get
            {
                return this.inputFiles;
            }
            set
            {
                this.inputFiles = value;
            }
        }

        #endregion

        #region Public methods
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // IDictionary.Add throws if dataPairs already holds a CurrentVersion key.
            dataPairs.Add("CurrentVersion", this.currentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The cast requires the stored value to be a boxed int; any other type throws
            // InvalidCastException.
            this.currentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
        #endregion
        #region Interfaces
        #region IResettable

        void IResettable.Reset()
        {
            // Reset, Delete and Clean behave identically: every registered file is released.
            UnregisterFileData();
        }
        #endregion
        #region IDeletable
        void IDeletable.Delete()
        {
            UnregisterFileData();
        }
        #endregion
        #region ICleanable
         void ICleanable.Clean()
         {
            UnregisterFileData();
         }
        #endregion
        #region ICopyableToContainer
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // A null or wrongly typed copyArgs throws before any new object is created. The
            // providers pass their copyArgs straight through, so their copies fail the same way.
            if(copyArgs ==null)
            {
                throw new ArgumentNullException("copyArgs");
            }
            CopyToContainerArguments args = copyArgs as CopyToContainerArguments;
            if (args == null)
            {
                throw new ArgumentException("The copyArgs argument must be of type CopyToContainerArguments.");
            }

            return new ExternalDataMaterialFieldDataOutput(container, args.DestinationAddinWorkingDirectory, this).GetDataReference();
        }
        #endregion
        #endregion

        #region Private Methods
        private static DataReference RegisterFile(DataReference fileReference, DataObjectContainer containerToRegisterWith = null)
        {
            // Resolves the reference to its Location path and registers that path as a new file.
            return RegisterFile(DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, fileReference, "Location"), containerToRegisterWith);
        }

        private static DataReference RegisterFile(string filePath, DataObjectContainer containerToRegisterWith = null)
        {
            // The file type comes from the path's extension. The new registration is associated
            // only when a container is given; otherwise it stays unattached.
            DataReference newType = GetFileTypeQuery.InvokeAndWait(CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(System.IO.Path.GetExtension(filePath)));
            DataReference fileRef = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, filePath, null, newType);
            if (containerToRegisterWith != null)
            {
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, fileRef, containerToRegisterWith.ContainerReference);                
            }

            return fileRef;
        }

        private void UnregisterFileData()
        {
            if (this.TransferFile != null)
            {
                // The transfer file is disassociated from the container its reference records,
                // unregistered with both flags true, and then cleared.
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.TransferFile, this.TransferFile.Container);
                UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.TransferFile, true, true);
                this.TransferFile = null;
            }
            if (this.inputFiles != null)
            {
                foreach (DataReference input in this.inputFiles)
                {
                    if(input != null)
                    {
                        // Each non-null input is disassociated from its own recorded container and
                        // unregistered with both flags false, which differs from the transfer
                        // file's handling.
                        DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, input, input.Container);
                        UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, input, false, false);
                    }
                }
                // The list is emptied rather than set to null, so InputFiles stays usable after a
                // reset.
                this.inputFiles.Clear();
            }
        }
        #endregion
    }
}
