using Melviren.ComponentSystem;
using Melviren.TabularData;
using System;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;
using System.ComponentModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Reads the data for a single material into the requested container.</para>
    /// </summary>
    /// <example>
    /// <para>This code shows how to read the Copper Alloy material from the provided samples, into Engineering Data to use in an analysis.</para>
    /// <code>
    /// installDir = r&quot;C:\Program Files\MELMEDEX Inc\v121&quot;
    /// matl1 = engineeringData1.ReadMaterial(
    ///    Name=\&quot;Copper Alloy\&quot;,
    ///    Source=installDir+r&quot;\Addins\EngineeringData\Samples\General_Materials.xml&quot;)
    /// </code>
    /// </example>
    [CommandAttribute("ReadMaterial")]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ImportMaterial")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ImportMaterial")]
    public class ReadMaterial : ICommand
    {
        #region parameters

        #region TargetContainer

        /// <summary>
        /// Add the new material to this container.
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference TargetContainer;

        #endregion

        #region Name

        /// <summary>
        /// <para>The name of the material to read from the source.</para>
        /// </summary>
        [ParameterAttribute()]
        public string Name;

        #endregion

        #region Source

        /// <summary>
        /// <para>The source which contains the requested material.</para>
        /// </summary>
        [ParameterAttribute(SpecType = typeof(UniqueIDSpec))]
        public string Source;

        #endregion

        #region Company

        /// <summary>
        /// <para><B>BETA</B>The company which published the data provider which can access the Source.</para>
        /// </summary>
        [ParameterAttribute(IsOptional=true, Default="MELMEDEX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Limited)]
        public string Company;

        #endregion

        #region ProviderName

        /// <summary>
        /// <para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>
        /// </summary>
        [ParameterAttribute(IsOptional=true, Default="Disk", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Limited)]
        public string ProviderName;

        #endregion

        #region Material

        /// <summary>
        /// A DataReference for the material that was read.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true, ReturnValueVariableName="matl")]
        public Output<DataReference> Material;

        #endregion

        #endregion

        #region Execute Methods

        /// <summary>
        /// Execute the command described by the parameters and settings within this object.
        /// </summary>
        /// <param name="context">The current context.</param>
        public void Execute(IFullContext context)
        {
            // Don't show an error message if the Engineering Data library is not initialized
            if (!Addin.hasInitialized)
            {
                // Returns without creating a material and without setting Material, so there is
                // nothing for Undo to delete.
                return;
            }

            // TargetContainer, Source and Name are all required; Company and ProviderName fall
            // back to their defaults.
            if (TargetContainer == null
            || String.IsNullOrEmpty(Source)
            || String.IsNullOrEmpty(Name))
            {
                throw new ArgumentNullException();
            }

            string dataSourceString = Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);

            // The write lock is held for the whole create, read and initialization sequence, and
            // it is released even if a step throws.
            using (var scopedWriteLock = LockingHelper.ContainerWriteLockAndGC(context, TargetContainer))
            {
                var edContainer = Util.GetEDContainer(context.Project, TargetContainer, false);
                // The unique name is computed before the material is created, so the new material
                // does not yet sit in the collection it is checked against.
                String matDisplayName = edContainer.Library.GetMaterials().GetUniqueName(Locale.LocalizeString(Name));

                // The material is created under the trimmed Name. The unique display name is only
                // assigned after the read.
                DataReference matlDataRef = CreateMaterial.DoCreateMaterial(context, TargetContainer,
                                                                                Name.Trim(),
                                                                                false);

                 // set commit data ref
                Material.Set(matlDataRef);

                IMaterial material = context.Project.TryBind<IMaterial>(matlDataRef);

                // All of the reading, naming and content setup below runs inside a single batch
                // update on the material. The cast assumes the bound material is a MaterialClass;
                // otherwise the using statement fails on a null reference.
                using ((material as MaterialClass).BeginBatchUpdate())
                {
                    // DoReadMaterial as shown either returns true or throws, so a failed read
                    // reaches the caller as the reader's own exception.
                    if (!DoReadMaterial(material, dataSourceString, Name))
                    {
                        throw new NotSupportedException(Locale.NoReaderSupport);
                    }
                    if (ProviderName == "LicensedMatML")
                    {
                        // For this provider, the display name is rebuilt from the name just read
                        // into the material. This replaces the unique name computed before the
                        // read.
                        matDisplayName = GetUniqueLicensedMatMLName(edContainer, material);
                    }
                    material.DisplayName = matDisplayName;
                    DoCreateMaterialContents(context, edContainer, material);
                    // Only isotropic elasticity data gets its type spec set here; other elasticity
                    // forms are left alone.
                    IMaterialProperty isotropicElasticityMatProp = material.GetPropertyByType("Elasticity");
                    if (isotropicElasticityMatProp != null)
                    {
                        IMaterialPropertyData isotropicElasticityMatPropData = isotropicElasticityMatProp.GetMaterialPropertyDataByType("Elasticity", string.Empty, "Isotropic");
                        if(isotropicElasticityMatPropData != null)
                        {
                            IsotropicElasticityHookesLaw.SetTypeSpec((IFullContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext,
                                DataModel.Addin.GetPropertyDataDataReference(isotropicElasticityMatPropData));
                        }
                    }
                }
                // Runs after the batch update has been disposed, but still under the container
                // write lock.
                material.UniqueSource(context, dataSourceString);
            }
        }

        #endregion

        #region Redo, Undo

        /// <summary>
        /// Redo the command.
        /// </summary>
        /// <param name="context">The current context.</param>
        public void Redo(IFullContext context)
        {
            // Redo runs the whole import again, including a fresh read from the source and a new
            // material. It therefore depends on the source still being available.
            Execute(context);
        }

        /// <summary>
        /// Undo the command.
        /// </summary>
        /// <param name="context">The current context.</param>
        public void Undo(IFullContext context)
        {
            using (LockingHelper.ContainerWriteLockAndGC(context, TargetContainer))
            {
                // Deletes whichever material Execute last stored in the Material output.
                DeleteMaterial.DoDeleteMaterial(context, Material.Get());
            }
        }

        #endregion

        #region Do/Init Methods

        /// <summary>
        /// Initialize the new material.
        /// Add properties to match the materials library.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="edContainer">The library container in which the property data will be stored/retrieved.</param>
        /// <param name="newMaterial">The new material to be initialized.</param>
        public static void DoCreateMaterialContents(IFullContext context,
                                            EDContainer edContainer,
                                            IMaterial newMaterial)
        {
            // Each property is given a data object and a parent relation to the material before
            // any suppression or response runs on it.
            foreach (IMaterialProperty materialProperty in newMaterial.MaterialProperties)
            {
                var matPropertyDataObject = new MaterialPropertyDataObject(materialProperty, edContainer);
                DataModel.Addin.AddParentRelation(matPropertyDataObject.GetDataReference(), DataModel.Addin.GetMaterialDataReference(newMaterial));
            }

            DoInitMaterialProperties(context, edContainer, newMaterial);

            // Dependencies are reset only after suppression has been applied and responses have
            // run, so they reflect the final state of the properties.
            DependencyManager.ResetDependency(newMaterial);
            Addin.GraphingManager.CreateGraphableDataObject(context, newMaterial);
            Util.AddColorToMaterial(context, newMaterial);

        }

        /// <summary>
        /// A function to suppress/unsuppress and respond to material properties after reading a new material.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="edContainer">The library container in which the property data will be stored/retrieved.</param>
        /// <param name="material">The Material of the given material property data.</param>
        public static void DoInitMaterialProperties(IFullContext context, EDContainer edContainer, IMaterial material)
        {
            // 1st iteration - suppress and respond to any suppressed (inf data) since they might not contain the mutuallyExclusiveProperty qualifier
            // we would want to always respond to any suppressed
            foreach (IMaterialProperty matProperty in material.MaterialProperties)
            {
                if (!string.IsNullOrEmpty(matProperty.TypeName))
                {
                    foreach (IMaterialPropertyData matPropData in matProperty.MaterialPropertyDatas)
                    {
                        var matPropDataRef = DataModel.Addin.GetPropertyDataDataReference(matPropData);
                        // The "Suppressed" qualifier is only acted on in library containers.
                        // Anywhere else it stays on the data and no suppression is applied.
                        if(edContainer.ContainerType==ContainerType.Project)
                        {
                            IQualifier qualifier = matPropData.QualifierColl.GetByName("Suppressed");
                            if (qualifier != null)
                            {
                                // suppressed and inf data so id can be anywhere, colour needs to remain same
                                SetSuppression.DoSuppression(context, matPropDataRef, true);
                                // The qualifier is removed once it has been applied, so it is not
                                // written back as plain data.
                                matPropData.QualifierColl.Remove(qualifier);
                                qualifier = null;
                            }
                        }

                        // Locks are suspended only for the duration of the response call, and the
                        // holder is disposed right after it.
                        using (var tempLocksHolder = LockHelper.SuspendLocks(context))
                            DataResponseController.ExecutePropertyData(context, matPropDataRef, true);
                    }
                }
            }

            // 2nd iteration - suppress mutually exclusive properties and strip the localized name qualifiers from the properties
            foreach (IMaterialProperty matProperty in material.MaterialProperties)
            {
                if (!string.IsNullOrEmpty(matProperty.TypeName))
                {
                    // This needs the first pass to have finished first, so that suppression taken
                    // from the file is already in place before mutually exclusive properties are
                    // resolved.
                    Util.SuppressMutuallyExclusive(context, material.MaterialProperties, matProperty);
                }

                // Localized names are stripped from the data and from its variables even when the
                // property has no type name.
                foreach (IMaterialPropertyData matPropData in matProperty.MaterialPropertyDatas)
                {
                    if (matPropData.QualifierColl != null)
                    {
                        IQualifier qualifier = matPropData.QualifierColl.GetByName("Localized Name");
                        if (qualifier != null)
                        {
                            matPropData.QualifierColl.Remove(qualifier);
                            qualifier = null;
                        }
                    }

                    foreach (IDataVariable var in matPropData.Variables)
                    {
                        if (var.QualifierColl != null)
                        {
                            IQualifier qualifier = var.QualifierColl.GetByName("Localized Name");
                            if (qualifier != null)
                            {
                                var.QualifierColl.Remove(qualifier);
                                qualifier = null;
                            }
                        }
                    }
                }

                // Unlike the data-level checks above, this assumes the property's qualifier
                // collection is never null.
                IQualifier matPropQualifier = matProperty.QualifierColl.GetByName("Localized Name");
                if (matPropQualifier != null)
                {
                    matProperty.QualifierColl.Remove(matPropQualifier);
                    matPropQualifier = null;
                }
            }
        }

        #endregion

        #region Read Functions

        /// <summary>
        /// Read the material data from the specified source.
        /// </summary>
        /// <param name="mat">The material to be filled with data.</param>
        /// <param name="source">The source of the material.</param>
        /// <param name="name">The name of the material in the source.</param>
        /// <returns>True, if the data could be read.... false otherwise.</returns>
        public static bool DoReadMaterial(IMaterial mat, string source, string name)
        {
            // source could passed in as a full path string and will have to check here
            string newSource = source;
            // A value that is not already a data-source path is treated as a local file and
            // converted into a source string.
            if (!DataProviderManager.IsValidDataSourcePath(source))
            {
                newSource = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true);
            }

            if (String.IsNullOrEmpty(newSource))
            {
                throw new Exception("Invalid source : " + newSource);
            }

            IReaderWriterItf readerWriter = DataProviderManager.GetDataSourceReader();
            // The migration handler is attached only while Load runs. If Load throws, the removal
            // below is skipped and the handler stays attached.
            MigrationPublishEvent.handleMigrationMessage += MigrationPublishEvent.SendMigrationMessage;
            readerWriter.Load(newSource,
                              mat,
                              name,
                              false, //this causes us to always do a read... we could improve upon this in later builds - the quality of the EA affects performance
                              Addin.MasterMaterial);

            // Surrounding whitespace that came from the source is trimmed off the name, since
            // later uniqueness checks compare names exactly.
            mat.DisplayName = mat.DisplayName.Trim();
            MigrationPublishEvent.handleMigrationMessage -= MigrationPublishEvent.SendMigrationMessage;
            return true;
        }
        #endregion

        #region Supporting Methods
        /// <summary>
        /// Get a display name unique within the library. Loose the end string parts (" ##"). If nothing left after stripping.... use the suppressed name again.
        /// </summary>
        /// <param name="edContainer">The container.</param>
        /// <param name="materialNotUnique">The material whose name is not unique.</param>
        /// <returns>The adjusted display name.</returns>
        private static string GetUniqueLicensedMatMLName(EDContainer edContainer, IMaterial materialNotUnique)
        {
            // The candidate is built from the display name that the reader stored on the material,
            // not from the requested Name parameter.
            String displayNameToBe = Locale.LocalizeString(materialNotUnique.DisplayName);

            IMaterialColl materialColl = edContainer.Library.GetMaterials();
            // The name counts as unique only when the lookup returns this same material, so the
            // name is kept unchanged.
            if (materialColl.GetByName(displayNameToBe) == materialNotUnique)  // unique
            {
                return displayNameToBe;
            }

            // determine the next available name sequence
            // need to take off the  " ##" portions and possible changes from deleting a material 
            // then rebuild the string
            int nameSequence = 1; //use 1 instead of 0 so it's easier to do checking
            string numbering;
            // Strips a trailing " #" part, putting the removed suffix in numbering. Trimming a
            // second time shows whether more than one such part was present.
            String uniquePrefix = Util.GetTrimmedString(displayNameToBe, " #", out numbering);
            String twiceTrimmedPrefix = Util.GetTrimmedString(uniquePrefix, " #", out numbering);
            bool lookForOtherNames = false;
            // The prefix changes on a second trim only when the name carried more than one " #"
            // part. Only in that case is the library scanned for a sibling's numbering.
            if (uniquePrefix != twiceTrimmedPrefix)
            {
                foreach (IMaterial mat in materialColl) // not unique so we need to get the numbering sequence
                {
                    if (mat != materialNotUnique && (Util.GetTrimmedString(mat.DisplayName, " #", out numbering) == uniquePrefix))
                    {
                        // Starts the search from the suffix of the first other material that
                        // shares this prefix, not from the highest suffix in use. The loop below
                        // then counts upward from there. Int32.Parse throws if that suffix is not
                        // a whole number.
                        nameSequence = Int32.Parse(numbering);
                        lookForOtherNames = true;
                        break;
                    }
                }
            }

            // When no sibling numbering was found and the stripped prefix is itself free, the full
            // localized name is used as the base instead of the stripped one.
            if (!lookForOtherNames && materialColl.GetByName(uniquePrefix) == null)
            {
                uniquePrefix = displayNameToBe;
            }
            // Tries the prefix alone first, then the prefix plus " 2", " 3" and so on, returning
            // the first name no material in the library holds. For example, if "Steel" and "Steel
            // 2" are taken, this returns "Steel 3". The loop only ends once a free name is found.
            while (true)
            {
                string uniqueAttemptString = uniquePrefix;
                if (nameSequence != 1)
                {
                    uniqueAttemptString += " " + nameSequence.ToString();
                }

                if (materialColl.GetByName(uniqueAttemptString) == null)
                {
                    return uniqueAttemptString;
                }

                nameSequence++;
            }
        }
        #endregion
    }
}
