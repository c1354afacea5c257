using Melmedex.Units.Queries;
using Melviren.TabularData;
using Melviren.ComponentSystem;
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.MatMLReaderWriter;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Units.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para> Exports engineering data to the specified file. </para>
    /// <list>
    /// <listheader> <description> The following type of file format is supported for export:</description></listheader> 
    /// <item><description>MatML 3.1 schema for Material(s)</description> </item>
    /// </list> 
    /// </summary>
    /// <example>
    /// <code language="python">
    /// <![CDATA[
    /// template = GetTemplate(TemplateName="EngData")
    /// system = template.CreateSystem(Position="Default")
    /// container = system.GetContainer(ComponentName="Engineering Data")
    /// materials = container.GetMaterials()
    /// EngData.WriteMaterials(MaterialList=materials, 
    ///     FilePath=r"d:\data\OutputMaterials.xml", 
    ///     Format="MatML31", 
    ///     UnitSystem="MKS_STANDARD",
    ///     ReplaceMaterial=true)
    /// ]]>
    /// </code>
    /// </example>
    [Command("WriteMaterials", Exposure = ExposureLevel.Undocumented)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Export")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "Export")]
    public class WriteMaterials : ICommand
    {
        /// <summary>
        /// Datum value that marks an undefined entry.
        /// </summary>
        private const double UndefinedDatumValue = 7.888609052210118e-31;

        #region "Command Parameters"

        /// <summary>
        /// The collection of materials that will be exported.
        /// </summary>
        [Parameter]
        public DataReferenceSet MaterialList;

        /// <summary>
        /// The target path for the Engineering Data file ("*.xml"). 
        /// </summary>
        [Parameter(DeprecatedAlias = "Target", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// The file format in which engineering data will be exported.
        /// </summary>
        [Parameter]
        public string Format;

        /// <summary>
        /// The unit system in which engineering data will be exported.
        /// </summary>
        [Parameter(IsOptional = false)]
        public string UnitSystem;

        /// <summary>
        /// The flag to specify if suppressed engineering data will be ignored during export.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool IgnoreSuppressed;

        /// <summary>
        /// The flag to specify if the earlier material data will be replaced in case of similar material names.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ReplaceMaterial;

        /// <summary>
        /// The flag to specify if the target file will be overwritten.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool OverwriteTarget;

        /// <summary>
        /// The flag to specify if the scale factor and offset value will be applied during export.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ApplyScaleOffset;

        /// <summary>
        /// This causes the GUID to be on the transfer file.  The GUID is a pseudo pointer to the material to
        /// keep it in sync between two processes.
        /// </summary>
        [Parameter(IsOptional = true, Default = false, Exposure = ExposureLevel.ExpertAdminOnly)]
        public bool WriteDataTransferIDs;
        #endregion

        /// <summary>
        /// Takes action to the specified project.
        /// </summary>
        /// <param name="context"> Command context provides environment and utility that is used by command.</param>
        public void Execute(IFullContext context)
        {            
            WriteMaterialColl(context, MaterialList, Format, FilePath, UnitSystem, ReplaceMaterial, OverwriteTarget, IgnoreSuppressed, ApplyScaleOffset, false, WriteDataTransferIDs);
        }

        /// <summary>
        /// Writes the given material collection to disk in given format.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="MaterialList">Collection of materials to be exported.</param>
        /// <param name="Format">Format in which material data should be exported.</param>
        /// <param name="Target">Destination path including destination file name.</param>
        /// <param name="UnitSystem">Unit System with which materials should be exported.</param>
        /// <param name="ReplaceMaterial">If true, any existing material with the same name as a new material will be replaced.</param>
        /// <param name="OverwriteTarget">If true, existing destination file will be overwritten, else appended.</param>
        /// <param name="IgnoreSuppressed">If true, suppressed materials will not be exported.</param>
        /// <param name="ApplyScaleOffset">Multiples scale and subtracts offset from the source data.</param>
        /// <param name="projectSave">Indicates a project save action, as opposed to a normal export.</param>
        /// <param name="WriteDataTransferIDs">Determines if EngData=data transfer GUIDs are saved in the transfer file.</param>
        internal static void WriteMaterialColl(IFullContext context, DataReferenceSet MaterialList, string Format, string Target, string UnitSystem, bool ReplaceMaterial, bool OverwriteTarget, bool IgnoreSuppressed, bool ApplyScaleOffset, bool projectSave, bool WriteDataTransferIDs)
        {
            // Validation runs before any locking or writing, so bad input leaves no partial file
            // behind.
            if (!Addin.hasInitialized)
                throw new ApplicationException();
            if (MaterialList == null)
                throw new ArgumentNullException();
            if(string.IsNullOrEmpty(UnitSystem))
                throw new ArgumentNullException();
            if(string.IsNullOrEmpty(Target))
                throw new ArgumentNullException();
            if (String.IsNullOrEmpty(Format))
                throw new ArgumentNullException();

            string resolvedDestination;
            // A data source path must come from the disk provider and is resolved to its file
            // path. Any other string is treated as an ordinary path relative to the current
            // directory.
            if (DataProviderManager.IsValidDataSourcePath(Target))
            {
                if (!DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(Target))
                    throw new Exception("Expected source to be from the Disk Provider, but it was from " + DataProviderManager.CreateProviderIDFromSourceString(Target));

                resolvedDestination = DataProviderManager.DiskUtil.GetFullFilePathForDataSource(Target);
            }
            else
            {
                resolvedDestination = Path.GetFullPath(Target);
            }

            // Each distinct container is collected only once, even when several materials share
            // it.
            List<DataContainerReference> readLockContainers = new List<DataContainerReference>();
            foreach (DataReference materialReference in MaterialList)
            {
                if (!readLockContainers.Contains(materialReference.Container))
                {
                    readLockContainers.Add(materialReference.Container);
                }
            }

            // Read locks are held on every container that owns a listed material, for the whole
            // clone-and-save step. Each container is locked only once.
            using (LockHelper.MultiContainerReadLock(context, readLockContainers))
            {
                var persistence = PersistenceUtil.GetWriter(Format, EngineeringDataType.Material);

                string destinationUsed = resolvedDestination;
                if (persistence != null)
                {
                    foreach (var desc in PersistenceUtil.GetInstalledWriters(EngineeringDataType.Material))
                    {
                        // The extension is appended only when the path does not already end with
                        // it. For example, "out" becomes "out.xml", while "out.xml" stays as it
                        // is. The check is a plain EndsWith, so "outxml" would also be left
                        // unchanged.
                        if (desc.Format == Format && !destinationUsed.EndsWith(desc.Extension))
                        {
                            destinationUsed += "." + desc.Extension;
                        }
                    }
                }
                else
                {
                    throw new NotSupportedException(Locale.NotSupportedWriterFormat(Format));
                }

                IMaterialColl materialCollFromInputContainer = CreateInclusiveCollection(context, MaterialList);
                // Writers only ever see this clone. Blanking transfer IDs or removing suppressed
                // entries therefore never touches the project's own materials.
                materialCollFromInputContainer = CloneAndRemoveSuppressed(context, materialCollFromInputContainer, IgnoreSuppressed, WriteDataTransferIDs);

                try
                {
                    // "AS_DEFINED" is passed to the writer as an empty unit system. The comparison
                    // is case-sensitive, so "as_defined" is passed through unchanged.
                    if (string.Compare(UnitSystem, "AS_DEFINED") == 0)
                        UnitSystem = string.Empty;

                    // A project save requires the writer to be a MatMLReaderWriterClass. With any
                    // other writer the cast yields null and the call throws, and the catch below
                    // wraps that failure.
                    if (projectSave)
                        (persistence as MatMLReaderWriterClass).ProjectSave(materialCollFromInputContainer, destinationUsed, UnitSystem);
                    else
                        persistence.Save(materialCollFromInputContainer, destinationUsed, ReplaceMaterial, OverwriteTarget, ApplyScaleOffset, UnitSystem);
                }
                catch (Exception ex)
                {
                    throw new Exception(Locale.FailedToWriteInFormat(Format), ex);
                }
            }

            // The events go out after the read lock is released and only if the write did not
            // throw. One pair is published for each material, so a container holding several
            // exported materials receives the same events several times.
            foreach (var materialDataReference in MaterialList)
            {
                EDAStandardDataEvent msg = new EDAStandardDataEvent("Data Saved", "WriteMaterials command", materialDataReference.Container);
                EDAStandardDataEvent msg2 = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", materialDataReference.Container);

                context.EventManager.PublishAndWait(msg);
                context.EventManager.PublishAndWait(msg2);
            }
        }

        /// <summary>
        /// Writes a container to a share for transfer between systems.
        /// </summary>
        /// <param name="cmdContext">Command context.</param>
        /// <param name="edContainerRef">Engineering Data container.</param>
        /// <param name="format">Format of the transfer file.</param>
        /// <param name="destination">Path and file name for data transfer.</param>
        /// <param name="unitSystem">Unit system being exported to.</param>
        /// <param name="replaceMaterial">Used for formats with previously saved information to determine if it should be replaced if found.</param>
        /// <param name="overwriteDestination">Flag to determine if the destination should be overwritten.</param>
        /// <param name="ignoreSuppressed">Flag to determine if suppressed entries should not be exported.</param>
        /// <param name="applyScaleOffset">Flag to determine if offsets should be applied or just saved as parameters in transfer file.</param>
        /// <param name="projectSave">Flag that indicates this project is being saved.  Math added commands are saved into the project instead of exported externally.</param>
        /// <param name="exportDesignPoint">Flag that indicates this design point is being exported.</param>
        internal static void WriteMaterialForContainer(IFullContext cmdContext, DataContainerReference edContainerRef, string format, string destination, string unitSystem,
            bool replaceMaterial, bool overwriteDestination, bool ignoreSuppressed, bool applyScaleOffset, bool projectSave, bool exportDesignPoint)
        {
            EDContainer container = Util.GetEDContainer(cmdContext, edContainerRef, false);
            if (container == null)
                return;

            List<DataReference> libraryMaterials = new List<DataReference>();
            IEnumeratorCpp di = container.Library.GetMaterials().GetEnumerator();
            while (di.MoveNext())
            {
                IMaterial mat = (IMaterial)di.Current;
                libraryMaterials.Add(DataModel.Addin.GetMaterialDataReference(mat.ID));
            }

            var materialList = new DataReferenceSet(libraryMaterials);

            if (String.IsNullOrEmpty(unitSystem))
            {
                // Locks are suspended here because the unit system query runs without lock
                // protection. If no unit system entity is bound, unitSystem stays empty and is
                // passed on as it is.
                using (LockHelper.SuspendLocks(cmdContext)) // GetProjectUnitSystemQuery is an unprotected query
                {
                    DataReference udu = GetProjectUnitSystemQuery.InvokeAndWait(cmdContext);
                    UnitSystemEntity unitMetric = cmdContext.Project.Bind<UnitSystemEntity>(udu);
                    if (unitMetric != null)
                    {
                        unitSystem = unitMetric.UnitSystemName;
                    }
                }
            }

            try
            {
                using (LockHelper.SuspendLocks(cmdContext))
                {
                    // On a project save the same flag also enables writing data transfer IDs, so
                    // saved projects keep their GUIDs.
                    WriteMaterialColl(cmdContext, materialList, format, destination, unitSystem,
                        replaceMaterial, overwriteDestination, ignoreSuppressed, applyScaleOffset, projectSave, projectSave);
                }
                // The container's Source and Format are updated only after a successful write that
                // was not a design point export. If the write fails, the container still points at
                // its previous source.
                if (!exportDesignPoint)
                {
                    container.Source = destination;
                    container.Format = format;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Locale.FailedToWriteInFormat(format), ex);
            }
        }

        /// <summary>
        /// Writes an EngData container for transfer.
        /// </summary>
        /// <param name="cmdContext">Command context.</param>
        /// <param name="edContainerRef">EngData container.</param>
        /// <param name="format">Data format</param>
        /// <param name="destination">Path and file name of transfer file.</param>
        /// <param name="unitSystem">Unit system to export to in the file.</param>
        internal static void WriteMaterialForTransfer(IFullContext cmdContext, DataContainerReference edContainerRef, string format, string destination, string unitSystem)
        {
            EDContainer container = Util.GetEDContainer(cmdContext, edContainerRef, false);
            if (container == null)
                return;

            List<DataReference> libraryMaterials = new List<DataReference>();
            IEnumeratorCpp di = container.Library.GetMaterials().GetEnumerator();
            while (di.MoveNext())
            {
                IMaterial mat = (IMaterial)di.Current;
                DataReference dr = DataModel.Addin.GetMaterialDataReference(mat.ID);
                libraryMaterials.Add(dr);
                // Any library material without a transfer ID gets a new GUID here. This changes
                // the live material, not a clone, so the ID persists for later transfers.
                if (string.IsNullOrEmpty(mat.DataTransferID))
                    mat.DataTransferID = Guid.NewGuid().ToString();
            }

            var materialList = new DataReferenceSet(libraryMaterials);

            if(String.IsNullOrEmpty(unitSystem))
            {
                DataReference udu = GetProjectUnitSystemQuery.InvokeAndWait(cmdContext);
                UnitSystemEntity unitMetric = cmdContext.Project.Bind<UnitSystemEntity>(udu);
                if (unitMetric != null)
                {
                    unitSystem = unitMetric.UnitSystemName;
                }
            }

            try
            {
                var persistence = PersistenceUtil.GetWriter(format, EngineeringDataType.Material);

                string destinationUsed = destination;
                if (persistence != null)
                {
                    foreach (var desc in PersistenceUtil.GetInstalledWriters(EngineeringDataType.Material))
                    {
                        if (desc.Format == format && !destinationUsed.EndsWith(desc.Extension))
                        {
                            destinationUsed += "." + desc.Extension;
                        }
                    }
                }
                else
                {
                    throw new NotSupportedException(Locale.NotSupportedWriterFormat(format));
                }

                IMaterialColl materialCollFromInputContainer = null;
                materialCollFromInputContainer = CreateInclusiveCollection(cmdContext, materialList);
                // Transfer always drops suppressed data and always keeps transfer IDs.
                materialCollFromInputContainer = CloneAndRemoveSuppressed(cmdContext, materialCollFromInputContainer, true, true);
                // The computed defaults and field variables are added to the cloned collection
                // only, after suppressed data has been removed.
                CheckForComputedDefaults(ref materialCollFromInputContainer);
                AddFieldVariables(materialCollFromInputContainer);

                IMaterial mat = null;
                // The default materials are looked up by name in the filtered clone. A default
                // that was suppressed and removed is not found, so it is simply not set.
                if (!String.IsNullOrEmpty(container.DefaultSolidMaterial))
                    mat = materialCollFromInputContainer.GetByName(container.DefaultSolidMaterial);
                if (mat != null)
                    materialCollFromInputContainer.SetDefault("DefaultSolidMaterial", mat);

                if (!String.IsNullOrEmpty(container.DefaultFluidMaterial))
                {
                    mat = materialCollFromInputContainer.GetByName(container.DefaultFluidMaterial);
                    if (mat != null)
                        materialCollFromInputContainer.SetDefault("DefaultFluidMaterial", mat);
                }

                try
                {
                    if (persistence is MatMLReaderWriterClass)
                    {
                        ((MatMLReaderWriterClass)persistence).SaveForTransfer(materialCollFromInputContainer,
                            destinationUsed, true, true, true, true, unitSystem);
                    }
                    else
                    {
                        persistence.Save(materialCollFromInputContainer, destinationUsed, true, true, true, unitSystem);
                    }
                }
                catch (Exception ex2)
                {
                    throw new Exception(Locale.FailedToWriteInFormat(format), ex2);
                }
            }
            catch (Exception ex)
            {
                // Errors from the inner catch are wrapped a second time here, so the outermost
                // exception carries the same message twice.
                throw new Exception(Locale.FailedToWriteInFormat(format), ex);
            }
        }

        /// <summary>
        /// Checks that computed defaults have correct values before writing.
        /// </summary>
        /// <param name="matColl">Material collection being transferred.</param>
        internal static void CheckForComputedDefaults(ref IMaterialColl matColl)
        {
            foreach (var m in matColl)
            {
                IMaterialProperty mp = ((IMaterial)m).GetPropertyByType("Material Dependent Damping");
                if (mp != null)
                {
                    IMaterialPropertyData data = mp.GetMaterialPropertyDataByType("Material Dependent Damping", string.Empty, String.Empty);
                    if (data != null)
                    {
                        // Only the first datum (index 0) of each variable is read and written.
                        IDatum dataRatio = data.GetVariableByType("Damping Ratio").GetConvertedDatum(0u, String.Empty, true);
                        IDataVariable violation = data.GetVariableByType("Constant Structural Damping Coefficient");
                        IDatum datumViolation = violation.GetConvertedDatum(0u, String.Empty, true);
                        // When the structural damping coefficient is undefined, it is derived as
                        // twice the damping ratio in the ratio's unit. For example, a ratio of
                        // 0.02 gives 0.04. A coefficient that is already defined is left
                        // untouched.
                        if (Core.Util.IsUndefinedValue(datumViolation.Value))
                        {
                            var consCoff = dataRatio.Value * 2;
                            violation.SetDatum(0u, consCoff, dataRatio.Unit, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters the fields that do not applicable for ACT container. 
        /// </summary>
        /// <param name="container">Container whose filter decides which properties are supported.</param>
        /// <param name="originalCollection">Collection to be copied and filtered.</param>
        /// <returns>A copy of the collection without the unsupported properties.</returns>
        protected static IMaterialColl RemoveFiltered(DataContainerReference container, IMaterialColl originalCollection)
        {
            if (originalCollection == null)
                return null;

            IMaterialColl newCollection = new MaterialCollClass();
            IEnumeratorCpp iterator = originalCollection.GetEnumerator();
            while (iterator.MoveNext())
            {
                IMaterial material = (IMaterial)iterator.Current;
                // Every material is cloned first. Filtering then works by matching index
                // positions, which relies on AddNew appending clones in the same order as the
                // original collection.
                UtilHelper.CloneMaterialWithDataTransferID(newCollection.AddNew(), material);
            }

            // If the container's filter does not restrict properties, the unfiltered copy is
            // returned.
            if (!FilterInformation.FilterMaterialProperties(FilterInformation.GetContainerFilter(container)))
                return newCollection;

            for (int i = 0; i < originalCollection.Count; ++i)
            {
                IMaterial material = originalCollection.Get(i);
                IMaterial matCopy = newCollection.Get(i);

                iterator = material.MaterialProperties.GetEnumerator();
                while (iterator.MoveNext())
                {
                    IMaterialProperty prop = (IMaterialProperty)iterator.Current;
                    if (!FilterInformation.IsSupportedMaterialProperty(FilterInformation.GetContainerFilter(container), material, prop.TypeName, prop.QualifierColl))
                    {
                        // The property is looked up in the copy by type name. If two properties
                        // share a type name, the first match in the copy is the one removed.
                        IMaterialProperty copyProp = matCopy.GetPropertyByType(prop.TypeName);
                        matCopy.MaterialProperties.Remove(copyProp);
                    }
                }
            }

            return newCollection;

        }

        /// <summary>
        /// Creates field variable property data variables when field variables exist.
        /// </summary>
        /// <param name="matColl">Material collection to modify.</param>
        protected static void AddFieldVariables(IMaterialColl matColl)
        {
            // Qualifications that are not predefined field variables receive sequential user field
            // names in the order they are first seen, shared across all materials. The first
            // becomes "UF01", the second "UF02", and so on.
            Dictionary<string, string> qualToUF = new Dictionary<string, string>();
            IEnumeratorCpp matenum = matColl.GetEnumerator();
            while (matenum.MoveNext())
            {
                IMaterial mat = (IMaterial)matenum.Current;
                QualifierCollClass newQualColl = new QualifierCollClass();
                IEnumeratorCpp matpropenum = mat.MaterialProperties.GetEnumerator();
                while (matpropenum.MoveNext())
                {
                    IMaterialProperty matprop = (IMaterialProperty)matpropenum.Current;
                    IEnumeratorCpp matpropdataenum = matprop.MaterialPropertyDatas.GetEnumerator();
                    while (matpropdataenum.MoveNext())
                    {
                        IMaterialPropertyData matpropdata = (IMaterialPropertyData)matpropdataenum.Current;
                        // Limit and Puck constant data are never scanned for field variables.
                        if ((matpropdata.TypeName != "Strain Limits") && (matpropdata.TypeName != "Stress Limits") && (matpropdata.TypeName != "Puck Constants"))
                        {
                            IEnumeratorCpp varenum = matpropdata.Variables.GetEnumerator();
                            while (varenum.MoveNext())
                            {
                                IDataVariable matpropvar = (IDataVariable)varenum.Current;
                                bool isProductName = MaterialVariableTypeName.DefinedFieldVariables.ContainsKey(matpropvar.Name);
                                IQualifier fvqual = matpropvar.GetQualifierByName("Field Variable");
                                if (fvqual != null)
                                {
                                    // A predefined field variable is recorded only once per
                                    // material. Other variables are always considered, and the
                                    // Contains check below drops exact duplicates.
                                    if ((isProductName == false) || (newQualColl.GetByName(matpropvar.Name) == null))
                                    {
                                        bool isValuesValid = false;
                                        IEnumeratorCpp datumenum = matpropvar.DatumColl.GetEnumerator();
                                        while (datumenum.MoveNext())
                                        {
                                            // A variable counts only if at least one of its datums
                                            // differs from the undefined marker. Variables where
                                            // every datum is undefined produce no qualifier.
                                            if (((IDatum)datumenum.Current).Value != UndefinedDatumValue)
                                            {
                                                isValuesValid = true;
                                                break;
                                            }
                                        }

                                        if (isValuesValid)
                                        {
                                            if ((!isProductName) && (!qualToUF.ContainsKey(fvqual.Qualification)))
                                                qualToUF.Add(fvqual.Qualification, string.Format("UF{0:00}", (qualToUF.Count) + 1));
                                            string uf = isProductName ? MaterialVariableTypeName.DefinedFieldVariables[matpropvar.Name] : qualToUF[fvqual.Qualification];
                                            IQualifier fieldQual = new QualifierClass()
                                            {
                                                Name = matpropvar.Name,
                                                Qualification = fvqual.Qualification + ":" + uf,
                                            };
                                            if (!newQualColl.Contains(fieldQual))
                                                newQualColl.Add(fieldQual);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                if (newQualColl.Count != 0)
                {
                    // Any existing Field Variable property is replaced completely rather than
                    // merged, so the qualifiers rebuilt here are the only ones written.
                    IMaterialProperty prop = mat.GetPropertyByType("Field Variable");
                    if (prop != null)
                        mat.MaterialProperties.Remove(prop);

                    VariableTable matpropdata = new MaterialPropertyDataClass();
                    matpropdata.QualifierColl = newQualColl;
                    matpropdata.Name = "Field Variable";
                    matpropdata.DefinitionMethod = "";
                    matpropdata.Behavior = "";

                    MaterialPropertyClass newProp = new MaterialPropertyClass();
                    newProp.MaterialPropertyDatas.Add(matpropdata);
                    newProp.Name = "Field Variable";
                    newProp.DefinitionMethod = string.Empty;
                    newProp.Behavior = string.Empty;
                    mat.MaterialProperties.Add(newProp);
                }
            }
        }

        /// <summary>
        /// Clones the material collection and removes suppressed materials and properties if needed.
        /// </summary>
        /// <param name="cmdContext">Command context.</param>
        /// <param name="originalCollection">Collection that needs to have suppressed materials removed.</param>
        /// <param name="IgnoreSuppressed">Flag indicating if suppressed materials should be removed.</param>
        /// <param name="WriteDataTransferIDs">Flag indicating if data transfer guids should be included in the clones.</param>
        /// <returns>Cloned collection with suppressed materials and properties removed.</returns>
        protected static IMaterialColl CloneAndRemoveSuppressed(IFullContext cmdContext, IMaterialColl originalCollection,
            bool IgnoreSuppressed, bool WriteDataTransferIDs)
        {
            if (originalCollection == null)
                return null;

            IMaterialColl newCollection = new MaterialCollClass();

            // clone collection
            IEnumeratorCpp iterator = originalCollection.GetEnumerator();
            while (iterator.MoveNext())
            {
                IMaterial material = (IMaterial)iterator.Current;
                DataReference materialReference = DataModel.Addin.GetMaterialDataReference(material);
                MaterialDataObject matDataObject = cmdContext.Project.Bind<MaterialDataObject>(materialReference);
                // A material is kept when suppression is not being ignored, or when the material
                // is not suppressed. Suppressed materials are left out entirely.
                if (!IgnoreSuppressed || matDataObject.Suppressed == false)
                {
                    IMaterial clone = newCollection.AddNew();
                    UtilHelper.CloneMaterialWithDataTransferID(clone, material);
                    if (!WriteDataTransferIDs)
                    {
                        // Without transfer IDs, both the current ID and any earlier IDs are
                        // cleared on the clone, so the written file carries no link to the
                        // material.
                        clone.DataTransferID = string.Empty;
                        clone.ResetPreviousTransferIds();
                    }

                    IEnumeratorCpp propIter = material.MaterialProperties.GetEnumerator();
                    while (propIter.MoveNext())
                    {
                        IMaterialProperty prop = (IMaterialProperty)propIter.Current;

                        DataReference propertyReference = DataModel.Addin.GetPropertyDataReference(prop);
                        MaterialPropertyDataObject propDataObject = cmdContext.Project.Bind<MaterialPropertyDataObject>(propertyReference);

                        // The matching property is found in the clone by type name. Suppressed
                        // property data is then removed from the clone by type and qualifiers,
                        // while the source material is only ever read.
                        IMaterialProperty cloneprop = clone.GetPropertyByType(prop.TypeName);

                        if (IgnoreSuppressed && propDataObject.Suppressed)
                        {
                            clone.MaterialProperties.Remove(cloneprop);
                        }
                        else
                        {
                            // look at the data too
                            IEnumeratorCpp propertyIterator = prop.MaterialPropertyDatas.GetEnumerator();
                            while (propertyIterator.MoveNext())
                            {
                                IMaterialPropertyData propData = (IMaterialPropertyData)propertyIterator.Current;

                                DataReference propertyDataReference = DataModel.Addin.GetPropertyDataDataReference(propData);
                                MaterialPropertyDataDataObject propertyDataObject = cmdContext.Project.Bind<MaterialPropertyDataDataObject>(propertyDataReference);

                                if (IgnoreSuppressed && propertyDataObject.Suppressed)
                                {
                                    IMaterialPropertyData clonePropertyData = cloneprop.MaterialPropertyDatas.GetByQualifier(propData.TypeName, propData.QualifierColl, true, true) as IMaterialPropertyData;
                                    cloneprop.MaterialPropertyDatas.Remove(clonePropertyData);
                                }
                            }
                        }
                    }
                }
            }

            return newCollection;
        }

        /// <summary>
        /// Creates a collection to work from that should contain all material references.
        /// </summary>
        /// <param name="cmdContext">Command context.</param>
        /// <param name="matlDataReferenceSet">References to materials that need to be added to the collection.</param>
        /// <returns>A collection containing all the materials as read.</returns>
        protected static IMaterialColl CreateInclusiveCollection(IFullContext cmdContext, DataReferenceSet matlDataReferenceSet)
        {
            IMaterialColl ret = new MaterialCollClass();
            foreach (DataReference matReference in matlDataReferenceSet)
            {
                // A reference that cannot be bound to a material throws before anything is cloned
                // or written. The collection holds the bound materials themselves, not copies.
                IMaterial mat = cmdContext.Project.TryBind<IMaterial>(matReference);
                if (mat == null)
                    throw new ArgumentException();

                ret.Add(mat);
            }

            return ret;
        }
    }
}
