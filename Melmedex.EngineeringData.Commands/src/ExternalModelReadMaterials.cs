/*
 * Imports materials from an external model source into an engineering data container and returns
 * data references to them. Execute builds the source string, takes a write lock on the container
 * and passes the command's container and file ids, wrapped in a LookUpId, down to ReadMaterials.
 * ReadMaterials loads the collection through DoReadMaterials and, if a preference asks for it,
 * merges duplicates in GetUniqueMaterialColl. CompleteRead then has AddMaterialsToContainer
 * rename, tag and add each material not already in the library, and collects the references.
 * Lookup ids come from trailing digits of source names, or from one-based positions when
 * UseMatOrder is set.
 */
using Melmedex.Core.Preference.Queries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core; //Entity class and EnumED

namespace Melmedex.EngineeringData.Commands
{
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ExternalModelImport")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ExternalModelImport")]
    public class ExternalModelReadMaterials : ICommand
    {
        [Parameter(DeprecatedAlias = "EngDataContainer")]
        public DataContainerReference Container;
        [Parameter(SpecType = typeof(Attributes.UniqueIDSpec))]
        public string Source;
        public void Execute(IFullContext context)
        {
            // If the add-in has not initialised, the command returns without reading anything and
            // leaves Materials unset.
            if (!Addin.hasInitialized)
                return;
			
            string source;
            // Source is combined with the optional Company and ProviderName, which both default to
            // empty strings.
            source = Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);
			
            // The container lookup, the import and the populated flag all happen inside this write
            // lock.
            using (LockingHelper.ContainerWriteLockAndGC(context, Container))
            {
                EDContainer edContainer = Util.GetEDContainer(context.Project, Container, false);
                // A missing container ends the command with no output.
                if (edContainer == null)
                    return;

                LookUpId id = new LookUpId() { ContainerId = ContainerId, FileId = FileId };
                string format; //don't use this
                // materialsToRemove receives a reference for each material reused or added. The
                // returned list, which becomes the Materials output, holds one reference per
                // material in the imported (possibly consolidated) collection, or is null if
                // nothing loaded.
                List<DataReference> mat_list = ReadMaterials(context, edContainer, source, out format, materialsToRemove, id, UseMatOrder);
                // The container is marked populated even when ReadMaterials returned null.
                edContainer.Populated = true;

                Materials.Set(mat_list);
            }
        } // Execute

        public static List<DataReference> ReadMaterials(IFullContext cmdContext, EDContainer edContainer, string source, out string format,
            List<DataReference> materialList, LookUpId id, bool useOrder)
        {
            IMaterialColl materialColl;

            // The migration message handler is attached only around the load and detached right
            // after it.
            MigrationPublishEvent.handleMigrationMessage += MigrationPublishEvent.SendMigrationMessage;
            materialColl = DoReadMaterials(source, out format);
            MigrationPublishEvent.handleMigrationMessage -= MigrationPublishEvent.SendMigrationMessage;
            // A null collection returns null before the container is touched.
            if (materialColl == null)
                return null;

            IMaterialColl consolidatedMatColl;
            // The preference is unboxed straight to bool, so it must yield a boolean value.
            if ((bool)GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsCommandContext, "EngData_ConsolidateMaterialsOnImport"))
            {
                //Filter out relevant materials - i.e. remove duplicates
                consolidatedMatColl = GetUniqueMaterialColl(materialColl, useOrder, id);
            }
            else {
                consolidatedMatColl = materialColl;
            }
            return CompleteRead(cmdContext, edContainer, source, materialList, id, consolidatedMatColl, useOrder);
        }

        private static bool CompareMaterials(IMaterial mat1, IMaterial mat2)
        {
            // Both arguments must be MaterialClass instances, since the results of the as casts
            // are used without a null check.
            MaterialClass m1 = mat1 as MaterialClass;
            MaterialClass m2 = mat2 as MaterialClass;


            IMaterialProperty prop1 = m1.GetPropertyByType("Unsupported Models for Import");
            IMaterialProperty prop2 = m2.GetPropertyByType("Unsupported Models for Import");
            // A material that has this property is never treated as a duplicate, so it always
            // survives consolidation.
            if (prop1 != null || prop2 != null){
                return false;
            }

            m1.EqualsTo(m2);
            EnumEDChangedType currState = 0;
            string lastState = string.Empty;
            // The outcome is read back through GetLastState after the EqualsTo call, whose return
            // value is not used. Materials that are identical or differ only in item order count
            // as duplicates.
            m1.GetLastState(ref currState, ref lastState);
            if (currState == EnumEDChangedType.Identical || currState == EnumEDChangedType.ItemOrderChanged)
            {
                return true;
            }
            return false;
        }

        private static IMaterialColl GetUniqueMaterialColl(IMaterialColl materialColl, bool useOrder, LookUpId id)
        {
            MaterialCollClass outputMatColl = new MaterialCollClass();
            //Look for duplicates.
            MaterialCollClass matColl = materialColl as MaterialCollClass;
            // visited[k] becomes true once material k is found to duplicate an earlier kept
            // material; duplicates are left out of the output.
            List<bool> visited = new List<bool>(matColl.Count);
            for (int i = 0; i < matColl.Count; i++)
            {
                visited.Add(false);
            }
            //Compare materials to find duplicates and add additional LookUpData to unique materials if duplicate exist.
            for (int i=0; i < matColl.Count; i++)
            {
                for (int j=i+1; j < matColl.Count; j++)
                {
                    // A material already marked as a duplicate is not used as the reference for
                    // later comparisons.
                    if (!visited[i])
                    {
                        MaterialClass mat1 = matColl.Get(i) as MaterialClass;
                        MaterialClass mat2 = matColl.Get(j) as MaterialClass;
                        if (CompareMaterials(mat1, mat2))
                        {
                            // The kept material also gets the duplicate's lookup id, taken from
                            // the trailing digits of its source name. For example "Steel12" gives
                            // "12". With no digits, or in order mode, the duplicate's one-based
                            // position j + 1 is used instead.
                            string usIndex = Regex.Match(mat2.NameInSource, @"\d+$").Value;
                            if (String.IsNullOrEmpty(usIndex) || useOrder)
                                mat1.AddLookUpData(id.ContainerId, id.FileId, (j + 1).ToString());
                            else
                                mat1.AddLookUpData(id.ContainerId, id.FileId, usIndex);
                            visited[j] = true; //The duplicate
                        }
                    }
                }
            }
            int index = 0;
            foreach (MaterialClass mat in matColl)
            {
                // index is post-incremented, so inside the branch it is the one-based position.
                // For example, with consolidation merging the second of "Steel1", "Steel2" and
                // "Alu3" into the first, "Steel1" gets lookup ids "2" and then "1", and the output
                // holds "Steel1" and "Alu3".
                if (!visited[index++])
                {
                    string usIndex = Regex.Match(mat.NameInSource, @"\d+$").Value;
                    if (String.IsNullOrEmpty(usIndex) || useOrder)
                        mat.AddLookUpData(id.ContainerId, id.FileId, index.ToString());
                    else
                        mat.AddLookUpData(id.ContainerId, id.FileId, usIndex);
                    outputMatColl.Add(mat);
                }
            }
            return outputMatColl;
        }

        public static List<DataReference> CompleteRead(IFullContext cmdContext, EDContainer edContainer, string source,
            List<DataReference> materialList, LookUpId id, IMaterialColl materialColl, bool useOrder)
        {

            AddMaterialsToContainer(cmdContext, edContainer, source, materialColl, materialList, id, useOrder);

            List<DataReference> matParams = new List<DataReference>();
            // Read after the additions, so the library already holds the renamed imports.
            IMaterialColl libraryColl = edContainer.Library.GetMaterials();
            foreach (IMaterial importedMat in materialColl)
            {
                // The same material object was renamed in place when added, so its new name finds
                // it in the library. A material that matched an existing entry kept its name and
                // resolves to that entry. Otherwise the imported object is used.
                IMaterial mat = libraryColl.GetByName(importedMat.DisplayName) ?? importedMat;
                IMaterialProperty prop = mat.GetPropertyByType("Elasticity");
                if (prop != null)
                {
                    IMaterialPropertyData isotropicElasticity = prop.GetMaterialPropertyDataByType(
                        "Elasticity", string.Empty, "Isotropic");
                    // Materials with isotropic elasticity data get the Hooke's law type spec
                    // applied to that property data.
                    if (isotropicElasticity != null) IsotropicElasticityHookesLaw.SetTypeSpec((IFullContext)CurrentContext.AsCommandContext, DataModel.Addin.GetPropertyDataDataReference(isotropicElasticity));
                }
                matParams.Add(DataModel.Addin.GetMaterialDataReference(mat));
            }
            return matParams;
        }

        internal static string ExternalModelMaterialName(string materialName, string externalModelContainerId, string externalModelFileId) {
            // Appends the setup suffix built from the trailing digits of the container id and the
            // file id. For example, "Steel" with "Container5" and "3" gives "Steel (Setup5, 3)",
            // and a container id without digits gives "Steel (Setup, 3)".
            return materialName + " (Setup" + (String.IsNullOrEmpty(Regex.Match(externalModelContainerId, @"\d+$").Value) ? ", " + externalModelFileId + ")" : Regex.Match(externalModelContainerId, @"\d+$").Value + ", " + externalModelFileId + ")");
        }
		
        internal static void AddMaterialsToContainer(IFullContext cmdContext, EDContainer edContainer, string source,
            IMaterialColl materialColl, List<DataReference> materialList, LookUpId id, bool useOrder)
        {
            IMaterialColl addedColl = edContainer.Library.GetMaterials();
            // Counts only materials whose id comes from position, starting at 1.
            int lookUpIndex = 1;
            foreach (IMaterial mat in materialColl)
            {
                // A library material with the same display name that compares equal is reused
                // instead of added.
                IMaterial duplicate = addedColl.GetByName(mat.DisplayName);
                if (duplicate != null && duplicate.EqualsTo(mat))
                {
                    if (materialList != null)
                        materialList.Add(DataModel.Addin.GetMaterialDataReference(duplicate));
                }
                else
                {
                    MaterialDataObject mdo = null;
                    mdo = new MaterialDataObject(mat, edContainer);

                    ReadMaterial.DoInitMaterialProperties(cmdContext, edContainer, mat);
                    // Same test as above, evaluated again after the data object is created and
                    // properties are initialised. It can only now be true if those calls changed
                    // the material, in which case the new data object is deleted and the material
                    // is neither added nor listed.
                    if (duplicate != null && duplicate.EqualsTo(mat))
                    {
                        mdo.PrepareForDeletion(edContainer);
                        edContainer.DeleteDataObject(mdo);
                    }
                    else
                    {
                        mat.NameInSource = mat.DisplayName;
                        string usIndex = Regex.Match(mat.NameInSource, @"\d+$").Value; //matches one or more digits at end of string
                        // A name made only of digits gets a prefix, so "12" becomes "MAT12" and an
                        // empty name becomes "MAT". "Steel12" is kept as it is.
                        string materialName = usIndex == mat.NameInSource ? "MAT" + usIndex : mat.NameInSource;
                        mat.DisplayName = addedColl.GetUniqueName(ExternalModelMaterialName(materialName, id.ContainerId, id.FileId));

                        // With order mode or no trailing digits, the running counter gives the id.
                        // Otherwise the name's digits do, so "Steel12" gets "12".
                        if (String.IsNullOrEmpty(usIndex) || useOrder)
                        {
                            id.MatId = lookUpIndex.ToString();
                            lookUpIndex++;
                        }
                        else
                            id.MatId = usIndex;

                        // Lookup data is added only when none is set yet. When consolidation ran,
                        // GetUniqueMaterialColl has already called AddLookUpData on each kept
                        // material.
                        if ((mat as MaterialClass).LookUpData == null)
                            mat.AddLookUpData(id.ContainerId, id.FileId, id.MatId);

                        // A plain path to an existing local file is converted to a data source
                        // string, a valid data source string is used as is, and anything else
                        // aborts the import with an exception.
                        if (!DataProviderManager.IsValidDataSourcePath(source) && System.IO.File.Exists(source))
                            mat.UniqueSource(cmdContext, DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true));
                        else if (DataProviderManager.IsValidDataSourcePath(source))
                            mat.UniqueSource(cmdContext, source);
                        else
                            throw new Exception("Invalid Source : " + source);

                        // A name clash with a different library material gets one more pass
                        // through GetUniqueName.
                        if (duplicate != null)
                            mat.DisplayName = addedColl.GetUniqueName(mat.DisplayName);

                        addedColl.Add(mat);
                        if (materialList != null)
                            materialList.Add(mdo.GetDataReference());

                        Addin.GraphingManager.CreateGraphableDataObject(cmdContext, mat);
                        Util.AddColorToMaterial(cmdContext, mat, true);
                    }
                }
            }
        }

        internal static IMaterialColl DoReadMaterials(string source, out string format)
        {
            IMaterialColl materialColl = new MaterialCollClass();

            string validSource = source;
            // Anything that is not already a data source string is treated as a local file path
            // and converted.
            if (!DataProviderManager.IsValidDataSourcePath(source))
            {
                validSource = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true);
            }

            if (String.IsNullOrEmpty(validSource))
                throw new Exception("Invalid source : " + validSource);

            DataProviderManager.GetDataSourceReader().Load(validSource, materialColl, null, false,Addin.MasterMaterial);

            //trim name of materials if spaces in front or behind
            foreach (IMaterial mat in materialColl)
            {
                string matName = mat.DisplayName;
                // Only names with leading or trailing whitespace are changed. The trimmed name is
                // made unique within the loaded collection, so " Steel" becomes "Steel" or a
                // unique variant if "Steel" already exists.
                if (!String.IsNullOrEmpty(matName) && (Char.IsWhiteSpace(matName[0]) || Char.IsWhiteSpace(matName[matName.Length - 1])))
                    mat.DisplayName = materialColl.GetUniqueName(matName.Trim());
            }

            // The format is worked out from the normalised source, not from the raw argument.
            format = DataProviderManager.GetFormat(validSource, EngineeringDataType.Material);

            return materialColl;
        }
        /// <summary>
        /// Passed to ReadMaterials as its material list, so it collects a reference for every
        /// material added or reused.
        /// </summary>
        protected List<DataReference> materialsToRemove = new List<DataReference>();
        [Parameter(IsOptional = true, Default = "", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
        public string Company;
        [Parameter(IsOptional = true, Default = "", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
        public string ProviderName;
        /// <summary>
        /// With FileId, this forms the LookUpId for every imported material and the setup suffix on
        /// its display name.
        /// </summary>
        [Parameter]
        public string ContainerId;
        [Parameter]
        public string FileId;
        /// <summary>
        /// When true, lookup ids are always one-based positions, even for names ending in digits.
        /// </summary>
        [Parameter]
        public bool UseMatOrder;
        [Parameter(IsReturnValue = true)]
        public Output<List<DataReference>> Materials;
    } // class ExternalModelReadMaterials
} // namespace Melmedex.EngineeringData.Commands
