/*
 * Imports mixtures from a data source into an engineering-data container as an undoable command.
 * Execute resolves the source string and takes the container's write lock. It then reads the
 * mixtures, skips any whose source name the container already holds, and imports only the
 * materials those mixtures use. Each mixture is rebound to the container's copy of its materials.
 * The references of the created mixtures are kept in mixturesToRemove, together with the
 * container's earlier populated flag in hasLoaded, so that Undo can delete them and restore the
 * flag; Redo simply runs Execute again.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    [Command("ReadMixtures", Exposure= ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ImportMixtures")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ImportMixtures")]
    public partial class ReadMixtures : ICommand, IUndoRedo
    {
        #region parameters
        [Parameter] public DataContainerReference Container;

        /// <summary>
        /// Source, Company and ProviderName are combined into one data-source string at the start
        /// of Execute.
        /// </summary>
        [Parameter(SpecType= typeof(UniqueIDSpec))] public string Source;

        [Parameter(IsOptional = true, Default = "", Exposure = ExposureLevel.Invisible)]
        public string Company;

        [Parameter(IsOptional = true, Default = "", Exposure = ExposureLevel.Invisible)]
        public string ProviderName;

        /// <summary>
        /// Receives the references of the mixtures created by the most recent Execute.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReferenceSet> MixtureList;
        #endregion

        public void Execute(IFullContext context)
        {
            // Until the addin has initialized, the command does nothing and sets no output.
            if (!Addin.hasInitialized)
            {
                return;
            }
            string source = Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);

            // All reading and object creation happens under the container write lock, so the
            // existing-mixture check and the additions see a consistent container.
            using (LockingHelper.ContainerWriteLockAndGC(context, Container))
            {
                EDContainer edContainer = Util.GetEDContainer(context.Project, Container, false);
                if (edContainer == null)
                {
                    return;
                }

                // Saves the populated flag before it is forced to true below, so Undo can put the
                // old value back.
                hasLoaded = edContainer._isPopulated;
                string format;
                // The list is cleared before reading, so a Redo records only the mixtures it
                // creates itself and not those from an earlier run.
                mixturesToRemove.Clear();
                ReadMixturesWithoutUndo(context, edContainer, source, out format, mixturesToRemove);

                MixtureList.Set(new DataReferenceSet(mixturesToRemove));

                edContainer.Populated = true;
            }
        }

        /// <summary>
        /// Returns false when no mixture collection was read; otherwise it appends a reference for
        /// each newly created mixture to mixtureList and returns true.
        /// </summary>
        public static bool ReadMixturesWithoutUndo(IFullContext cmdContext, EDContainer edContainer, string source, out string format, List<DataReference> mixtureList)
        {
            Mixture.IMixtureColl mixtureColl = DoReadMixtures(source, out format);
            if (mixtureColl == null)
            {
                return false;
            }

            // A mixture is matched to the container by NameInSource, so re-importing the same
            // source adds only the mixtures that are not yet present.
            IList<MixtureDataObject> existingMixtures = edContainer.GetDataObjectsByType<MixtureDataObject>();
            foreach (MixtureDataObject mixtureDataObject in existingMixtures)
            {
                Mixture.IMixture mixToRemove = mixtureColl.GetByName(mixtureDataObject.NameInSource);
                if (mixToRemove != null)
                {
                    mixtureColl.Remove(mixToRemove);
                }
            }

            // Materials must be added and rebound before the MixtureDataObjects are built, so each
            // new mixture points at container materials rather than the source's copies.
            AddMixtureMaterials(cmdContext, edContainer, mixtureColl, source);

            foreach (Mixture.IMixture mixture in mixtureColl)
            {
                MixtureDataObject mix = new MixtureDataObject(mixture, edContainer);
                mixtureList.Add(mix.GetDataReference());
            }

            return true;
        }

        /// <summary>
        /// Reads the full material list from the mixtures' source and keeps only the materials some
        /// mixture uses. Those are added to the container, and each mixture's material list is then
        /// replaced by the container-bound copies.
        /// </summary>
        internal static void AddMixtureMaterials(IFullContext cmdContext, EDContainer edContainer, Mixture.IMixtureColl mixtureColl, string materialSource)
        {
            if (mixtureColl.Count == 0)
            {
                return;
            }

            string format = string.Empty;
            Material.IMaterialColl materials = ReadMaterials.DoReadMaterials(materialSource, out format);

            // Maps each used material name to its unique source. For example, if two mixtures both
            // use "Steel" from the same source, that gives one entry; if one mixture's Steel comes
            // from a different source, the command throws.
            Dictionary<string, string> materialSources = new Dictionary<string, string>();
            foreach (Mixture.IMixture mix in mixtureColl)
            {
                foreach (Material.IMaterial mat in mix.MaterialList)
                {
                    if (materialSources.ContainsKey(mat.NameInSource) && materialSources[mat.NameInSource] != mat.UniqueSource(cmdContext))
                    {
                        throw new System.ApplicationException("Materials of different sources were used by the mixtures.");
                    }
                    materialSources[mat.NameInSource] = mat.UniqueSource(cmdContext);
                }
            }

            // Materials are collected first and removed afterwards so the collection is not
            // changed while being enumerated. If the source holds Steel, Copper and Air but only
            // Steel is used, Copper and Air are dropped.
            List<Material.IMaterial> materialsToRemove = new List<Material.IMaterial>();
            foreach (Material.IMaterial mat in materials)
            {
                if (materialSources.ContainsKey(mat.NameInSource))
                {
                    continue;
                }

                materialsToRemove.Add(mat);
            }

            foreach (Material.IMaterial mat in materialsToRemove)
            {
                materials.Remove(mat);
            }

            List<DataReference> materialReferences = new List<DataReference>();
            ReadMaterials.AddMaterialsToContainer(cmdContext, edContainer, materialSource, materials, materialReferences);

            // Each mixture material is matched by NameInSource against the materials just added.
            // The source copy is taken out of the mixture, and the bound copies are added back
            // after the loop.
            foreach (Mixture.IMixture mix in mixtureColl)
            {
                List<Material.IMaterial> materialsInContainer = new List<Material.IMaterial>();
                foreach (Material.IMaterial mat in mix.MaterialList)
                {
                    foreach (DataReference dat in materialReferences)
                    {
                        Material.IMaterial boundMat = cmdContext.Project.TryBind<Material.IMaterial>(dat);
                        if (boundMat.NameInSource == mat.NameInSource)
                        {
                            materialsInContainer.Add(boundMat);
                            break;
                        }
                    }

                    mix.Remove(mat);
                }

                foreach (Material.IMaterial mat in materialsInContainer)
                {
                    mix.Add(mat);
                }
            }
        }

        internal static Mixture.IMixtureColl DoReadMixtures(string source, out string format)
        {
            Mixture.IMixtureColl mixtureColl = new Mixture.MixtureCollClass();

            format = string.Empty;

            string dataSourcePath = source;
            // A string that is not already a valid data-source path is treated as a local file and
            // converted into a source string.
            if (!DataProvider.DataProviderManager.IsValidDataSourcePath(source))
            {
                dataSourcePath = DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true);
            }

            if (string.IsNullOrEmpty(dataSourcePath))
            {
                throw new Exception("Invalid source : " + dataSourcePath);
            }

            DataProvider.DataProviderManager.GetDataSourceReader().Load(dataSourcePath, mixtureColl, arg: null, foundations: false, progressMon: null);

            // The format is looked up after loading and returned through the out parameter.
            format = DataProvider.DataProviderManager.GetFormat(dataSourcePath, EngineeringDataType.Mixture);

            return mixtureColl;
        }
        /// <summary>
        /// Holds the references of the mixtures created by the last Execute; Undo deletes exactly
        /// these.
        /// </summary>
        protected List<DataReference> mixturesToRemove = new List<DataReference>();
        /// <summary>
        /// Deletes the recorded mixtures under the container write lock, restores the populated
        /// flag saved in Execute and signals the container as updated. Nothing happens if the
        /// container cannot be found.
        /// </summary>
        internal void UndoReadMaterials(IFullContext context)
        {
            EDContainer edContainer = Util.GetEDContainer(context.Project, Container, false);
            if (edContainer != null)
            {
                using (LockingHelper.ContainerWriteLockAndGC(context, Container))
                {
                    foreach (DataReference mixtureReference in mixturesToRemove)
                    {
                        DeleteMaterial.DoDeleteMaterial(context, mixtureReference);
                    }
                    edContainer._isPopulated = hasLoaded;
                    edContainer.SignalUpdated();
                }
            }
        }

        /// <summary>
        /// Redo re-reads the source rather than replaying stored objects, so it picks up the
        /// source's current contents.
        /// </summary>
        public void Redo(IFullContext context)
        {
            Execute(context);
        }

        public void Undo(IFullContext context)
        {
            UndoReadMaterials(context);
        }


        /// <summary>
        /// The container's populated state as it was before the last Execute.
        /// </summary>
        bool hasLoaded;
    }
}
