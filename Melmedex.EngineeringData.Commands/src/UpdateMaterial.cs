using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This will repopulate the contents of a material with data from a given source.
    /// The NameInSource property of a Material will be used to find a match in the source to pull data from.
    /// In the event that NameInSource is not set, the DisplayName property will be used instead.
    /// <para>Note: This operation will cause destruction of any data currently in the material.</para>
    /// <example>
    /// template = GetTemplate(TemplateName="EngData")
    /// system = template.CreateSystem(Position="Default")
    /// container = system.GetContainer(ComponentName="Engineering Data")
    /// structSteel = container.GetMaterial(Name="Structural Steel")
    /// density = structSteel.GetProperty(Name="Density")
    /// density.Delete()
    /// structSteel.UpdateMaterial(Source="General_Materials.xml")
    /// restoredDensity = structSteel.GetProperty(Name="Density")
    /// restoredDensity.SetData(SheetName="", Index=0, Variables=["Density"], Values=[["8000 [kg m^-3]"]])
    /// </example>
    /// </summary>
    [Command("UpdateMaterial", Exposure = ExposureLevel.SolutionSetupAdvanced)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "Refresh")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "Refresh")]
    public class UpdateMaterial : ICommand
    {
        /// <summary>
        /// The material to refresh.
        /// </summary>
        [Parameter] //Always must be specified
        public DataReference Material;

        /// <summary>
        /// The path of the source file.
        /// </summary>
        [Parameter(SpecType = typeof(Attributes.UniqueIDSpec))]
        public string Source;

        /// <summary>
        /// <B>BETA</B>The company which published the data provider which can access the Source.
        /// </summary>
        [Parameter(IsOptional = true, Default = "MELMEDEX", Exposure = ExposureLevel.Hidden)]
        public string Company;

        /// <summary>
        /// <B>BETA</B>The name of the data provider which is to be used to access the Source.
        /// </summary>
        [Parameter(IsOptional = true, Default = "Disk", Exposure = ExposureLevel.Hidden)]
        public string ProviderName;

        /// <summary>
        /// Snapshot taken before the material is wiped, so Undo can rebuild the previous contents
        /// through the same reset path.
        /// </summary>
        DataReference materialToUndo;
        IMaterial materialContents;

        /// <summary>
        /// Does nothing until the addin has initialized. Redo also calls this, so it re-reads the
        /// source rather than replaying stored data.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
            {
                return;
            }
            string dSourceStr = Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);
            using (Utilities.Locking.LockHelper.ContainerWriteLock(context, Material.Container))
            {
                // A reference that no longer binds to a material ends the command with an
                // exception before anything is read or changed.
                IMaterial addinMat = Util.TryBind<IMaterial>(context, Material);
                if (addinMat == null)
                {
                    throw new ArgumentNullException();
                }
                // The source is read into a scratch material first, so a failed read leaves the
                // stored material untouched.
                IMaterial tempMat = new MaterialClass();
                string nameToRead = addinMat.NameInSource;
                if (string.IsNullOrEmpty(nameToRead))
                {
                    nameToRead = addinMat.DisplayName;
                }
                // Only a successful read clears and replaces the stored material. A false result
                // raises NotSupportedException with nothing changed.
                if (ReadMaterial.DoReadMaterial(tempMat, dSourceStr, nameToRead))
                {
                    ResetMaterialsContents(context, addinMat, tempMat, dSourceStr);
                }
                else
                {
                    throw new System.NotSupportedException(Locale.NoReaderSupport);
                }
            }
        }

        /// <summary>
        /// Wipes addinMat and refills it from tempMat. Undo reuses this with the saved snapshot as
        /// tempMat, so each step must work whichever way it runs.
        /// </summary>
        private void ResetMaterialsContents(IFullContext context, IMaterial addinMat, IMaterial tempMat, string dSourceStr)
        {
            // This is for safety, since we must acquire a write lock on the graphics tree before the dispose early binding release lock
            // and we don't want to alter the lock order
            using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
            {
                EDContainer edContainer = Util.GetEDContainer(context.Project, Material.Container, false);
                // Overwritten on every run, so after Redo the undo snapshot holds the state from
                // just before that Redo.
                materialToUndo = Material;
                materialContents = new MaterialClass();

                // The snapshot must be cloned before properties are excluded below. Otherwise it
                // would capture an already emptied material.
                UtilHelper.CloneMaterialWithDataTransferID(materialContents, addinMat);
                // Walks backwards so removals made during the loop do not shift the indexes still
                // to be visited.
                for (int i = addinMat.MaterialProperties.Count - 1; i >= 0; i--)
                {
                    IMaterialProperty property = addinMat.MaterialProperties.Get(i);
                    if (property != null && DataModel.Addin.GetPropertyDataReference(property.ID) != null)
                    {
                        DeleteMaterialProperty.DoExcludeMaterialProperty(context, DataModel.Addin.GetPropertyDataReference(property.ID), addinMat);
                    }
                }


                // When DisplayName differs after the clone, the snapshot's non-empty name is put
                // back, so the material keeps its pre-update name.
                addinMat.Clone(tempMat);
                if (addinMat.DisplayName != materialContents.DisplayName && !string.IsNullOrEmpty(materialContents.DisplayName))
                {
                    addinMat.DisplayName = materialContents.DisplayName;
                }
                // Records the source that was read, which Undo later passes back in when it
                // restores.
                addinMat.UniqueSource((IProtectedContext)context, dSourceStr);
                // The new properties must be linked to their parent material again, because the
                // old relations went with the excluded properties.
                foreach (IMaterialProperty x in addinMat.MaterialProperties)
                {
                    DataModel.Addin.AddParentRelation(new DataModel.MaterialPropertyDataObject(x, edContainer).GetDataReference(), DataModel.Addin.GetMaterialDataReference(addinMat));
                }

                // Suppression handling applies only to project libraries. Other library types keep
                // the qualifiers they were read with.
                if (edContainer.ContainerType == ContainerType.Project)
                {
                    foreach (IMaterialProperty property in addinMat.MaterialProperties)
                    {
                        if (!String.IsNullOrEmpty(property.TypeName))
                        {
                            foreach (Core.IVariableTable variableTable in property.MaterialPropertyDatas)
                            {
                                Melviren.TabularData.IQualifier suppressed = variableTable.QualifierColl.GetByName("Suppressed");

                                if(suppressed != null)
                                {
                                    DataReference variableTableRef = DataModel.Addin.GetPropertyDataDataReference(variableTable);

                                    // A "Suppressed" qualifier from the source becomes a real
                                    // suppression through the command, and the qualifier is then
                                    // removed so the two do not overlap.
                                    SetSuppression.DoSuppression(context, variableTableRef, true);
                                    variableTable.QualifierColl.Remove(suppressed);
                                    suppressed = null;
                                }
                            }
                        }
                    }

                    // This runs as a separate pass after every table's suppression is applied, so
                    // mutual-exclusion checks see the final state.
                    foreach(IMaterialProperty property in addinMat.MaterialProperties)
                    {
                        if(!String.IsNullOrEmpty(property.TypeName))
                        {
                            Util.SuppressMutuallyExclusive(context, addinMat.MaterialProperties, property);
                        }

                    }
                }

                Utilities.DependencyManager.ResetDependency(addinMat);

                Addin.GraphingManager.CreateGraphableDataObject(context, addinMat);
            }
        }

        public void Redo(IFullContext context)
        {
            //just call execute
            Execute(context);
        }

        public void Undo(IFullContext context)
        {
            using (Utilities.Locking.LockHelper.ContainerWriteLock(context, Material.Container))
            {
                EDContainer edContainer = Util.GetEDContainer(context.Project, Material.Container, false);
                if (edContainer != null)
                {
                    IMaterial newMaterial = Util.TryBind<IMaterial>(context, Material);
                    // The material's current unique source is passed through, so an undo restores
                    // contents without changing where the material points.
                    ResetMaterialsContents(context, newMaterial, materialContents, newMaterial.UniqueSource(context));
                }
            }
        }
    }
}
