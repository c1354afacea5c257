namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Melmedex.Addins.Infrastructure.DesignPoints;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Persistence;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Copy to container arguments.
    /// </summary>
    public class CopyToContainerArguments
    {
        private string destinationAddinWorkingDirectory;

        /// <summary>
        /// Initializes a new instance of the CopyToContainerArguments class.
        /// </summary> 
        /// <param name="destinationAddinWorkingDirectory">A <see cref="String"/> type object
        /// with destination addin working directory.</param>
        public CopyToContainerArguments(string destinationAddinWorkingDirectory)
        {
            // Stored as given, with no check for null or empty.
            this.destinationAddinWorkingDirectory = destinationAddinWorkingDirectory;
        }

        /// <summary>
        /// Gets A <see cref="String"/> object with destination addin working directory.
        /// </summary>
        public string DestinationAddinWorkingDirectory
        {
            get { return this.destinationAddinWorkingDirectory; }
        }
    }

    /// <summary>
    /// CdbOutput to be completely replaced by FEModelerOutput.
    /// </summary>
    [DataEntity(ExternalDataCdbOutput.Type, Exposure = ExposureLevel.Internal)]
    public sealed class ExternalDataCdbOutput : DataObject, IResettable, IDeletable, ICleanable
    {
        /// <summary>
        /// The type of this entity as seen by the data model.
        /// </summary>
        public const string Type = "ExternalDataCdbOutput";

        /// <summary>
        /// Null when there is no transfer file. UnregisterFileData and the copy constructor both
        /// check for this.
        /// </summary>
        private DataReference transferFile;

        /// <summary>
        /// May be null. UnregisterFileData checks for null before it walks the list.
        /// </summary>
        private List<DataReference> inputFiles;

        /// <summary>
        /// The version written with persisted data. It starts at 1 and is replaced by the stored
        /// value when data is loaded.
        /// </summary>
        private int currentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <strong>ExternalDataCdbOutput</strong> class.
        /// </summary>
        /// <param name="name">The name of this external data.CdbOutput.</param>
        public ExternalDataCdbOutput(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExternalDataCdbOutput class.
        /// </summary>
        /// <param name="name">A <see cref="String"/> type argument with name of the entity object.</param>
        /// <param name="container">A <see cref="DataObjectContainer"/> type object whose container the 
        /// entity object belongs to.</param>
        public ExternalDataCdbOutput(string name, DataObjectContainer container)
            : base(name, container)
         {
         }
        
        /// <summary>
        /// Initializes a new instance of the ExternalDataCdbOutput class.
        /// </summary>
        /// <param name="container">A <see cref="DataObjectContainer"/> type object whose container the 
        /// entity object belongs to.</param>
        /// <param name="destinationAddinWorkingDirectory">A <see cref="String"/> type parameter with 
        /// destination addin working directory.</param>
        /// <param name="other">An <see cref="ExternalDataCdbOutput"/> type object which is used to
        /// create a new one.</param>
        private ExternalDataCdbOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, ExternalDataCdbOutput other)
            : base(other.Name, container)
        {
            // Input files are registered again at their existing locations, not copied. The new
            // object and the source therefore refer to the same files on disk.
            this.inputFiles = new List<DataReference>();
            foreach (var inputFile in other.inputFiles ?? new List<DataReference>())
            {
                this.inputFiles.Add(RegisterFile(inputFile));
            }

            // With no transfer file on the source, the copy also has none.
            if (other.transferFile != null)
            {
                string otherLocation = DataModelHelper.GetProperty<string>(Core.Commands.CurrentContext.AsQueryContext, other.transferFile, "Location");
                string newLocation = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(otherLocation));
                // Overwrites any file of the same name already at the destination, so that copying
                // into a folder that already holds it, as in design point export, does not throw.
                // Only the file name is kept, so two sources with the same name in different
                // folders end up in one destination file.
                File.Copy(otherLocation, newLocation, true); // overwrite for the design point export functionality
                // The file type comes from the extension of the copied path. An unmapped extension
                // gives an empty type name to the query.
                var fileType = GetFileTypeQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(newLocation)));
                // The copy is registered as a new file, so the copy owns its own transfer file
                // rather than the source's.
                this.transferFile = RegisterFileCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext, newLocation, null, fileType);
                // Ties the registered copy to the destination container, so the file follows that
                // container.
                AssociateFileWithContainerCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext, this.transferFile, this.Container.ContainerReference);
            }
        }

        /// <summary>
        /// Gets or sets the TransferFile.  Outbound file used to send output data to data loaders.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Default = null)]        
        public DataReference TransferFile
        {
            get { return this.transferFile; }
            // Assigning here sets the reference only. It does not register or unregister any file.
            set { this.transferFile = value; }
        }

        /// <summary>
        /// Gets or sets the InputFiles.  Collection of the input file(s) received by CdbOutput object.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec]
        public List<DataReference> InputFiles
        {
            get { return this.inputFiles; }
            set { this.inputFiles = value; }
        }

        /// <summary>
        /// Augments persisted Data.
        /// </summary> 
        /// <param name="dataPairs">An<see cref="IDictionary"/> type with key, values pair.</param>
        /// <param name="context">An <see cref="IProtectedContext"/> type object.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Stored under "CurrentVersion", which is the key that ProcessAugmentedPersistedData
            // reads back. Both methods must use the same key.
            dataPairs.Add("CurrentVersion", this.currentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// To store the augment data based on input dictonary.
        /// </summary> 
        /// <param name="dataPairs">An <see cref="ReadOnlyDictionary"/> type object.</param>
        /// <param name="context">An <see cref="IProtectedContext"/> type object.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The key must be present and must hold a boxed int. A missing key throws
            // KeyNotFoundException, and another boxed type throws InvalidCastException.
            this.currentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Resets the CdbOutput.
        /// </summary>
        void IResettable.Reset()
        {
            // Reset, Delete and Clean all do the same thing: they release the transfer file and
            // input file registrations.
            this.UnregisterFileData();
        }

        /// <summary>
        /// Deletes the CdbOutput.
        /// </summary>
        void IDeletable.Delete()
        {
            this.UnregisterFileData();
        }

        /// <summary>
        /// Cleans the CdbOutput.
        /// </summary>
        void ICleanable.Clean()
        {
            this.UnregisterFileData();
        }

        /// <summary>
        /// Copy To Container.
        /// </summary>
        /// <param name="container">An <see cref="DataObjectContainer"/> type object whose
        /// container the entity object belongs to.</param>
        /// <param name="copyArgs">Copy operation arguments.</param>
        /// <returns>A <see cref="DataReference"/> type object after copying the data.</returns>
        internal DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // The null check runs before the type check, so a null argument gives
            // ArgumentNullException and a wrong type gives ArgumentException.
            if (copyArgs == null)
            {
                throw new ArgumentNullException("copyArgs");
            }

            CopyToContainerArguments args = copyArgs as CopyToContainerArguments;
            if (args == null)
            {
                throw new ArgumentException("The copyArgs argument must be of type CopyToContainerArguments.");
            }

            // Builds the copy in the target container and returns only its data reference.
            return new ExternalDataCdbOutput(container, args.DestinationAddinWorkingDirectory, this).GetDataReference();
        }

        /// <summary>
        /// File Registration.
        /// </summary>
        /// <param name="fileReference">A <see cref="DataReference"/> type object which is used to register 
        /// the file for this entity.</param>
        /// <returns>A <see cref="DataReference"/> type object of file got registered to the entity.</returns>
        private static DataReference RegisterFile(DataReference fileReference)
        {
            // Registers the file at its current location under a type derived from its extension.
            // This is used to give a copied object its own registration of each input file.
            string location = DataModelHelper.GetProperty<string>(Core.Commands.CurrentContext.AsQueryContext, fileReference, "Location");
            var fileType = GetFileTypeQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, ExternalDataFileTypes.GetFileType(Path.GetExtension(location)));
            return RegisterFileCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext, location, null, fileType);
        }

        /// <summary>
        /// To unregister the file data from input file and transfer file.
        /// </summary>
        private void UnregisterFileData()
        {
            if (this.transferFile != null)
            {
                // Passes true for both flags of the transfer file, unlike the input files below.
                // The field is set to null afterwards, so a second reset, delete or clean does not
                // unregister it again.
                UnregisterFileCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext, this.transferFile, true, true);
                this.transferFile = null;
            }

            // A null input file list is tolerated, and only the transfer file is handled.
            if (this.inputFiles != null)
            {
                foreach (var fileReference in this.inputFiles)
                {
                    // Null entries in the list are skipped rather than passed to the unregister
                    // command.
                    if (fileReference != null)
                    {
                        // inputFile is file.  Do not release for cases where inputFile has been deleted (abandoned).
                        UnregisterFileCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext, fileReference, null, false);
                    }
                }

                // Clearing the list after unregistering means a later call finds nothing to
                // unregister. The same list instance is kept.
                this.inputFiles.Clear();
            }
        }
    }

    /// <summary>
    /// External data File types.
    /// </summary>
    public static class ExternalDataFileTypes
    {
        /// <summary>
        /// Represents Text type.
        /// </summary>
        public const string TextFileType = "TextFileType";

        /// <summary>
        /// Represents Text file type extension.
        /// </summary>
        public const string TextFileTypeExtension = "txt";

        /// <summary>
        /// Represents CSV file type.
        /// </summary>
        public const string CSVFileType = "CSVFileType";

        /// <summary>
        /// Represents CSV file type extension.
        /// </summary>
        public const string CSVFileTypeExtension = "csv";

        /// <summary>
        /// Represents CDB file type.
        /// </summary>
        public const string CDBFileType = "CDBFileType";

        /// <summary>
        /// Represents CDB file type extension.
        /// </summary>
        public const string CDBFileTypeExtension = "cdb";

        /// <summary>
        /// Represents ANF file type.
        /// </summary>
        public const string ANFFileType = "ANFFileType";

        /// <summary>
        /// Represents ANF file type extension.
        /// </summary>
        public const string ANFFileTypeExtension = "anf";

        /// <summary>
        /// Represents TGZ file type.
        /// </summary>
        public const string TGZFileType = "TGZFileType";

        /// <summary>
        /// Represents TGZ file type extension.
        /// </summary>
        public const string TGZFileTypeExtension = "tgz";

        /// <summary>
        /// Represents BRD file type.
        /// </summary>
        public const string BRDFileType = "BRDFileType";

        /// <summary>
        /// Represents BRD file type extension.
        /// </summary>
        public const string BRDFileTypeExtension = "brd";

        /// <summary>
        /// Represents MCM file type.
        /// </summary>
        public const string MCMFileType = "MCMFileType";

        /// <summary>
        /// Represents MCM file type extension.
        /// </summary>
        public const string MCMFileTypeExtension = "mcm";

        /// <summary>
        /// Represents SIP file type.
        /// </summary>
        public const string SIPFileType = "SIPFileType";

        /// <summary>
        /// Represents SIP file type extension.
        /// </summary>
        public const string SIPFileTypeExtension = "sip";

        /// <summary>
        /// Represents BOOL file type.
        /// </summary>
        public const string BOOLFileType = "BOOLFileType";

        /// <summary>
        /// Represents BOOL file type extension.
        /// </summary>
        public const string BOOLFileTypeExtension = "bool";

        /// <summary>
        /// Represents COND file type.
        /// </summary>
        public const string CONDFileType = "CONDFileType";

        /// <summary>
        /// Represents COND file type extension.
        /// </summary>
        public const string CONDFileTypeExtension = "cond";

        /// <summary>
        /// Represents ICEMCFD File Type.
        /// </summary>
        public const string ICEMCFDMeshFileType = "ICEMCFDMeshFileType";

        /// <summary>
        /// Represents ICEMCFD File Type Extension.
        /// </summary>
        public const string ICEMCFDMeshFileTypeExtension = "uns";

        /// <summary>
        /// Represents Fluent Mesh File Type.
        /// </summary>
        public const string FluentMeshFileType = "FluentMeshFileType";

        /// <summary>
        /// Represents Fluent Mesh File Type Extension.
        /// </summary>
        public const string FluentMeshFileTypeExtension = "msh";

        /// <summary>
        /// Represents Fluent case File Type.
        /// </summary>
        public const string FluentCaseFileType = "FluentCaseFileType";

        /// <summary>
        /// Represents Fluent case File Type Extension.
        /// </summary>
        public const string FluentCaseFileTypeExtension = "cas";

        /// <summary>
        /// Represents Nastran bulk data File Type.
        /// </summary>
        public const string NastranBulkDataFileType = "NastranBulkDataFileType";

        /// <summary>
        /// Represents Nastran bulk data File Type Extension.
        /// </summary>
        public const string NastranBulkDataFileTypeExtension = "bdf";

        /// <summary>
        /// Represents Nastran data File Type.
        /// </summary>
        public const string NastranDataFileType = "NastranDataFileType";

        /// <summary>
        /// Represents Nastran data File Type Extension.
        /// </summary>
        public const string NastranDataFileTypeExtension = "dat";

        /// <summary>
        /// Represents Nastran File Type.
        /// </summary>
        public const string NastranFileType = "NastranFileType";

        /// <summary>
        /// Represents Nastran File Type Extension.
        /// </summary>
        public const string NastranFileTypeExtension = "nas";

        /// <summary>
        /// Represents Nastran results File Type.
        /// </summary>
        public const string NastranResultsFileType = "NastranResultsFileType";

        /// <summary>
        /// Represents Nastran results File Type Extension.
        /// </summary>
        public const string NastranResultsFileTypeExtension = "NastranResultsFileTypeNA";

        /// <summary>
        /// Represents Abaqus input File Type.
        /// </summary>
        public const string AbaqusInputFileType = "AbaqusInputFileType";

        /// <summary>
        /// Represents Abaqus input File Type Extension.
        /// </summary>
        public const string AbaqusInputFileTypeExtension = "inp";

        /// <summary>
        /// Represents Abaqus include File Type.
        /// </summary>
        public const string AbaqusIncludeFileType = "AbaqusIncludeFileType";

        /// <summary>
        /// Represents Abaqus include File Type Extension.
        /// </summary>
        public const string AbaqusIncludeFileTypeExtension = "inc";

        /// <summary>
        /// Represents Abaqus output File Type.
        /// </summary>
        public const string AbaqusOutputFileType = "AbaqusOutputFileType";

        /// <summary>
        /// Represents Abaqus output File Type Extension.
        /// </summary>
        public const string AbaqusOutputFileTypeExtension = "AbaqusOutputFileTypeNA";

        /// <summary>
        /// Represents Abaqus results File Type.
        /// </summary>
        public const string AbaqusResultsFileType = "AbaqusResultsFileType";

        /// <summary>
        /// Represents Abaqus results File Type Extension.
        /// </summary>
        public const string AbaqusResultsFileTypeExtension = "AbaqusResultsFileTypeNA";

        /// <summary>
        /// Represents AXDT File Type.
        /// </summary>
        public const string AXDTFileType = "AXDTFileType";

        /// <summary>
        /// Represents AXDT File Type Extension.
        /// </summary>
        public const string AXDTFileTypeExtension = "axdt";
        
        /// <summary>
        /// Represents Info File Type.
        /// </summary>
        public const string InfoFileType = "InfoFileType";

        /// <summary>
        /// Represents Info File Type Extension.
        /// </summary>
        public const string InfoFileTypeExtension = "info";

        /// <summary>
        /// Represents FEModelerOutput File Type.
        /// </summary>
        public const string FEModelerParsedOutputFileType = "FECDBType";

        /// <summary>
        /// Represents FEModelerOutput File Type Extension.
        /// </summary>
        public const string FEModelerParsedOutputFileTypeExtension = "fecdb";

        /// <summary>
        /// Represents an external load File Type.
        /// </summary>
        public const string ExternalLoadFileType = "ExternalLoadFileType";

        /// <summary>
        /// Represents an external load File Type Extension.
        /// </summary>
        public const string ExternalLoadFileTypeExtension = "xml";

        /// <summary>
        /// Represents external load Ouput XML File Type.
        /// </summary>
        public const string ExternalLoadOuputXmlFileType = "ExternalLoadOuputXmlFileType";

		/// <summary>
		/// Represents an external load trace ouput XML File Type.
		/// </summary>
		public const string ExternalLoadTraceOuputXmlFileType = "ExternalLoadTraceOuputXmlFileType";

		/// <summary>
        /// Method to get the file type for the input file extension.
        /// </summary>
        /// <param name="fileExtension">A <see cref="String"/> type object referring to the extension of file with '.'</param>
        /// <returns>A <see cref="String"/> object value.</returns>
        public static string GetFileType(string fileExtension)
        {
            // Every branch of the switch, including the default, assigns this variable.
            string fileTypeToReturn;

            // Make sure to remove '.' from the fileExtension parameter.
            switch (fileExtension.Trim(new char[] { '.' }))
            {
                case TextFileTypeExtension:
                fileTypeToReturn = TextFileType;
                break;

                case CSVFileTypeExtension:
                fileTypeToReturn = CSVFileType;
                break;

                case CDBFileTypeExtension:
                fileTypeToReturn = CDBFileType;
                break;

                case ANFFileTypeExtension:
                fileTypeToReturn = ANFFileType;
                break;

                case TGZFileTypeExtension:
                fileTypeToReturn = TGZFileType;
                break;

                case BRDFileTypeExtension:
                fileTypeToReturn = BRDFileType;
                break;

                case MCMFileTypeExtension:
                fileTypeToReturn = MCMFileType;
                break;

                case SIPFileTypeExtension:
                fileTypeToReturn = SIPFileType;
                break;

                case BOOLFileTypeExtension:
                fileTypeToReturn = BOOLFileType;
                break;

                case CONDFileTypeExtension:
                fileTypeToReturn = CONDFileType;
                break;

                case ICEMCFDMeshFileTypeExtension:
                fileTypeToReturn = ICEMCFDMeshFileType;
                break;

                case FluentMeshFileTypeExtension:
                fileTypeToReturn = FluentMeshFileType;
                break;

                case FluentCaseFileTypeExtension:
                fileTypeToReturn = FluentCaseFileType;
                break;

                case NastranBulkDataFileTypeExtension:
                fileTypeToReturn = NastranBulkDataFileType;
                break;

                case NastranDataFileTypeExtension:
                fileTypeToReturn = NastranDataFileType;
                break;

                case NastranFileTypeExtension:
                fileTypeToReturn = NastranFileType;
                break;

                // The "...NA" extension constants are not ordinary extensions, so
                // Path.GetExtension output will normally not reach these cases. They match only
                // when the caller passes the exact constant text.
                case NastranResultsFileTypeExtension:
                fileTypeToReturn = NastranResultsFileType;
                break;

                case AbaqusInputFileTypeExtension:
                fileTypeToReturn = AbaqusInputFileType;
                break;

                case AbaqusIncludeFileTypeExtension:
                fileTypeToReturn = AbaqusIncludeFileType;
                break;

                case AbaqusOutputFileTypeExtension:
                fileTypeToReturn = AbaqusOutputFileType;
                break;

                case AbaqusResultsFileTypeExtension:
                fileTypeToReturn = AbaqusResultsFileType;
                break;

                case AXDTFileTypeExtension:
                fileTypeToReturn = AXDTFileType;
                break;

                case InfoFileTypeExtension:
                fileTypeToReturn = InfoFileType;
                break;

                case FEModelerParsedOutputFileTypeExtension:
                fileTypeToReturn = FEModelerParsedOutputFileType;
                break;

                // "xml" always maps to ExternalLoadFileType. The two output XML file types have no
                // extension constant, so this method never returns them.
                case ExternalLoadFileTypeExtension:
                fileTypeToReturn = ExternalLoadFileType;
                break;

                // Unknown extensions, including an empty one, give an empty string rather than an
                // exception. Callers pass that result on to the file type query.
                default:
                fileTypeToReturn = string.Empty;
                break;
            }

            return fileTypeToReturn;
        }
    }
}
