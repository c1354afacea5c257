#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Persistence;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.ContainerService;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;
using State = Melmedex.EngineeringData.State;

#endregion

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This is a data object container within the Engineering Data addin.
    /// </summary>
    public class EDContainer : DataObjectContainer, IDisposable
    {
        #region Constructors

        #region Construct

        protected static readonly object IdCounterLock = new object();
        private static uint _idCounter = 1;

        /// <summary>
        /// Performs a thread-safe, wrap-around counter increment
        /// </summary>
        public void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                // The counter is static, so the lock serializes ids across every instance. Ids run
                // from 1 to UInt32.MaxValue - 1. When the counter reaches MaxValue it restarts at
                // 1, so 0 and MaxValue are never assigned and ids repeat after a wrap. Example:
                // after 4294967294 is issued, the next call resets the counter and issues 1.
                if (_idCounter == UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("DatumClass ID reached MaxValue");
                }

                ID = _idCounter++;
            }
        }

        #endregion Construct

        /// <summary>
        /// Simple constructor
        /// </summary>
        public EDContainer() : base()
        {
            // Defaults to a project container. Data-object types are loaded from
            // Melviren.EngineeringData.DataModel.dll in this assembly's directory, and
            // Assembly.LoadFrom throws if that file is missing.
            CounterConstruct();
            _type = ContainerType.Project;
            _key = "MaterialKey";
            ConstructHelperEntities();
            AddEntityTypesFromAssembly(Assembly.LoadFrom(Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "Melviren.EngineeringData.DataModel.dll")));
        }

        /// <summary>
        /// The type string for the generic container
        /// </summary>
        /// <param name="typeString"></param>
        public EDContainer(string typeString) : base(typeString)
        {
            CounterConstruct();

            //add the data objects to the container
            if (typeString == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                _type = ContainerType.Project;
                _key = "MaterialKey";
                _isEditable = true;
            }
            else if (typeString == "ignore:Engineering Data Favorite Library")
            {
                _type = ContainerType.ExternalLibrary;
                _key = "EngineeringDataLibrary";
            }
            else if (typeString == "ignore:Engineering Data Generated Chart Data Container")
            {
                _type = ContainerType.GeneratedChartData;
                _key = "EngineeringDataGeneratedChartData";
            }
            else if (typeString == "ignore:Engineering Data Curve Fit Container")
            {
                _type = ContainerType.CurveFit;
                _key = "EngineeringDataCurveFit";
            }
            else if (typeString == "ignore:Engineering Data Favorite Items Container")
            {
                _type = ContainerType.FavoriteItemsContainer;
                _key = "EngineeringDataFavoriteItems";
            }

            //add a material category
            ConstructHelperEntities();

            AddEntityTypesFromAssembly(Assembly.LoadFrom(Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "Melviren.EngineeringData.DataModel.dll")));
        }

        /// <summary>
        /// The full constructor
        /// </summary>
        /// <param name="assembly"></param>
        public EDContainer(Assembly assembly) : base(assembly)
        {
            CounterConstruct();
            _type = ContainerType.Project;
            _key = "MaterialKey";
            ConstructHelperEntities();
        }

        /// <summary>
        /// The full constructor
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="typeString"></param>
        public EDContainer(Assembly assembly, string typeString) : base(assembly, typeString)
        {
            CounterConstruct();
            //add the data objects to the container
            if (typeString == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                _type = ContainerType.Project;
                _key = "MaterialKey";
            }
            else if (typeString == "ignore:Engineering Data Favorite Library")
            {
                _type = ContainerType.ExternalLibrary;
                _key = "MaterialKey";
            }
            ConstructHelperEntities();
        }

        #region ConstructContents

        private void ConstructHelperEntities()
        {
            // Each object is given this container when constructed, and the locals are not kept.
            EngineeringDataCategoryDataObject materialCategory = new EngineeringDataCategoryDataObject(Locale.Materials, this, EngineeringDataType.Material);
            EngineeringDataCategoryDataObject loadCategory = new EngineeringDataCategoryDataObject(Locale.Loads, this, EngineeringDataType.Load);
            EngineeringDataCategoryDataObject beamSectionCategory = new EngineeringDataCategoryDataObject(Locale.BeamSections, this, EngineeringDataType.BeamSection);
            EDContainerPropertyDataObject edContainerProperty = new EDContainerPropertyDataObject("Property", this);
        }

        #endregion ConstructContents

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // After the first call, repeated calls do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_library != null)
                    {
                        _library.Dispose();
                    }

					// Cached results and data objects are released only when the container has a
					// reference and a context is available. The context cache and the container
					// filter are cleared whenever disposing.
					if (ContainerReference != null && CurrentContext.IsAvailable)
					{
                        ResultCache.RemoveCachedValidationResult(CurrentContext.AsCommandContext, ContainerReference);
                        State.ResultCache.RemoveCachedState(CurrentContext.AsCommandContext, ContainerReference);
                        foreach (DataObject dataObject in GetAllDataObjects())
                        {
                            if (dataObject is IDisposable)
                            {
                                (dataObject as IDisposable).Dispose();
                            }
                        }
					}

                    DataProviderManager.ClearContextCache();

                    FilterInformation.RemoveContainerFilter(ContainerReference);
                }
            }

            _disposed = true;
        }

        #endregion IDisposable

        #endregion Constructors

        #region Public Methods

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// This is the root of the material library
        /// </summary>
        public ILibrary Library
        {
            get
            {
                // Created on first access. Save and LoadContainerContent read the _library field
                // directly, not this property.
                if (_library == null)
                {
                    _library = new Melmedex.EngineeringData.Library.Library();
                }
                return _library;
            }
        }

        /// <summary>
        /// Gets the type of container this instance is
        /// </summary>
        internal ContainerType ContainerType
        {
            get
            {
                return _type;
            }
        }

        internal List<string> SuppressionList
        {
            get
            {
                if (_suppressionList == null)
                    _suppressionList = new List<string>();
                return _suppressionList;
            }
        }

        private List<List<string>> MaterialSources
        {
            get
            {
                if (_matSources == null)
                    _matSources = new List<List<string>>();
                return _matSources;
            }
        }

        #region "Strings"

        /// <summary>
        /// The data source (either the full path to the library, a link, or URI, or DataSource)
        /// </summary>
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        /// <summary>
        /// Key used to discover what this container is from a container collection.
        /// </summary>
        internal string Key
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Access to the display name of this container
        /// </summary>
        public string DisplayName
        {
            get
            {
                // An explicit display name wins. Otherwise an external library with a source shows
                // its file name without extension, so "C:\Libs\Steel.xml" gives "Steel". If the
                // path is rejected, the container Name is used.
                if (_displayName != null)
                    return _displayName;
                else
                {
                    switch (_type)
                    {
                        case ContainerType.ExternalLibrary:
                            if (_source != string.Empty)
                            {
                                try
                                {
                                    return Path.GetFileNameWithoutExtension(_source);
                                }
                                catch (Exception)
                                {
                                    return Name;
                                }
                            }
                            else
                                return Name;
                        default:
                            return Name;
                    }
                }
            }
            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// Gets/Sets the format of the source data.
        /// </summary>
        public string Format
        {
            get
            {
                return _sourceFormat;
            }
            set
            {
                _sourceFormat = value;
            }
        }


        #endregion

        #region "Flags"

        /// <summary>
        /// A flag used to check validity of the container i.e. does it need to check its source.
        /// </summary>
        internal bool Dirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                _dirty = value;
            }
        }

        /// <summary>
        /// A flag used to determine if this container contains materials
        /// </summary>
        public bool IsMaterialContainer
        {
            get
            {
                // Once populated, the actual contents decide, and one Material object is enough.
                // Before that, the content type flags decide, and they default to Material.
                if (_isPopulated)
                {
                    foreach (DataObject dO in GetDataObjectsByType("Material"))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return (_contentType & ContainerContentType.Material) == ContainerContentType.Material;
                }
            }
        }

        /// <summary>
        /// A flag used to determine if this container contains loads
        /// </summary>
        public bool IsLoadContainer
        {
            get
            {
                // Same rule as IsMaterialContainer, applied to Load objects and the Load flag.
                if (_isPopulated)
                {
                    foreach (DataObject dO in GetDataObjectsByType("Load"))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return (_contentType & ContainerContentType.Load) == ContainerContentType.Load;
                }
            }
        }

        /// <summary>
        /// A flag used to determine if this container is populated with its contents
        /// </summary>
        public bool Populated
        {
            get
            {
                return _isPopulated;
            }
            internal set
            {
                _isPopulated = value;
            }
        }

        /// <summary>
        /// A flag to determine if this container can be edited.  This is independent of the 
        /// ContainerDirty flag which determines if a container is in the "dirty" state
        /// </summary>
        public bool InEditeMode
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
            }
        }

        /// <summary>
        /// A flag to determine if this container can't be edited by users.  This is independent of the 
        /// ContainerDirty flag which determines if a container is in the "dirty" state
        /// </summary>
        public bool IsAllowUserEdit
        {
            get
            {
                // Favorites are always editable. Project and external libraries are editable when
                // they have no source, or when their source is missing or writable. Every other
                // type is never editable.
                if (_type == ContainerType.FavoriteItemsContainer)
                {
                    return true;
                }
                else if ((_type == ContainerType.Project || _type == ContainerType.ExternalLibrary) &&
                         string.IsNullOrEmpty(_source))
                {
                    return true;
                }
                else if (_type == ContainerType.Project || _type == ContainerType.ExternalLibrary)
                {
                    if (DataProviderManager.IsValidDataSourcePath(_source))
                    {
                        return (!DataProviderManager.DataSourceExists(_source) || !DataProviderManager.DataSourceIsReadOnly(_source));
                    }
                    else
                    {
                        FileInfo file = new FileInfo(_source);
                        return (!file.Exists || !file.IsReadOnly);
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region "Settings"

        public string DefaultSolidMaterial
        {
            get
            {
                return _defaultSolidMaterial;
            }
            set
            {
                _defaultSolidMaterial = value;
            }
        }
        public string DefaultFluidMaterial
        {
            get
            {
                return _defaultFluidMaterial;
            }
            set
            {
                _defaultFluidMaterial = value;
            }
        }

        public IEnumerable<ItemRecord> GetContainerDefaultMaterials(Tuple<string, string> physicAnalysis)
        {
            // Returns an empty list when there is no FavoriteManager instance.
            if (FavoriteManager.Instance != null)
            {
                return (FavoriteManager.Instance.GetDefaultPhysicAnalysisMaterials(physicAnalysis));
            }
            
            return new List<ItemRecord>();            
        }


        public bool DefaultMaterialsChanged
        {
            get
            {
                return _defaultMaterialsChanged;
            }
            set
            {
                _defaultMaterialsChanged = value;
            }
        }
        /// <summary>
        /// Must be the active A-Sim container
        /// </summary>
        public DataContainerReference ASimContainer
        {
            get
            {
                return _drASimContainer;
            }
            set
            {
                _drASimContainer = value;
            }
        }

        #endregion

        #endregion Public Properties

        #region Protected Methods

        #endregion Protected Methods

        #region Internal Methods

        /// <summary>
        /// Writes out the container data to the StorageContainer using the Persistence mechanism for a save action
        /// </summary>
        /// <param name="projectStorage">The storage container where the Engineering Data will be written to</param>
	    public override void Save(IStorageObjectWriter projectStorage, PersistenceContext context)
        {
            // Keep the library in a read lock until the data file have been written, so they will have the correct names
            LibraryManager.Instance.CacheFiles(context.CommandContext);
            //if this is a New container, it does not have the container directory name set.  If we are saving
            //it has just been created so use a unique random name
            string engDContainerDirectory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context.CommandContext, ContainerReference);
            // When an A-Sim container is set, its directory replaces the one just queried, so the
            // data file is written beside that container's files.
            if (ASimContainer != null)
            {
                //Always place external data files in the same project directory as A-Sim
                engDContainerDirectory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context.CommandContext, ASimContainer);
            }
            string pathUsed = context.Project.FileManager.GetActiveAddinDirectoryPath(engDContainerDirectory, "ENGD");
            //by calling base.Save(), existing files will be registered to this container if they existed
            //otherwise, the system directory will be created.
            base.Save(projectStorage, context);
            // base.Save has already run, so an uninitialized addin still gets its base data
            // persisted. It gets no data file, source, defaults or lists.
            if (!Addin.HasInitialized)
            {
                return;
            }
            //write the xml file to disk with the materials
            if (!Directory.Exists(pathUsed))
            {
                Directory.CreateDirectory(pathUsed);
            }
            // Example: a pathUsed of "...\ENGD" gives "...\ENGD\EngineeringData.xml". Materials
            // and mixtures are both written into this one file.
            string filePath = pathUsed + Path.DirectorySeparatorChar + PersistedFileName + ".xml";
            string matSource = _source;

            // The existing source file is kept only when it is a plain file path that exists and
            // this is an ordinary save. An empty source, a data-source string, SaveAs,
            // SaveAndClose or a missing file all redirect to the file in the project directory.
            if (string.IsNullOrEmpty(matSource) ||
                DataProviderManager.IsValidDataSourcePath(matSource) ||
                context.ContextUsage == PersistenceContextUsage.SaveAs ||
                context.ContextUsage == PersistenceContextUsage.SaveAndClose ||
                !File.Exists(matSource))
            {
                matSource = filePath;
            }

            //can only save as matml31 because the file reference created won't know the difference.
            _sourceFormat = "MatML31";
            DataReference drEDFile = GetEDFileReference(context.CommandContext, matSource);
            // A new file is registered with the EngineeringData file type and associated with this
            // container only when no registered file of that type matches matSource.
            if (drEDFile == null)
            {
                DataReference drTyp = GetFileTypeQuery.InvokeAndWait(context.CommandContext, PersistedFileName);
                drEDFile = RegisterFileCommand.InvokeAndWait(context.CommandContext, matSource, null, drTyp);
                AssociateFileWithContainerCommand.InvokeAndWait(context.CommandContext, drEDFile, ContainerReference);
            }
            PersistentDataId emsId = context.Project.GetPersistentId(drEDFile);
            // The project stores a persistent id, not the path. Load resolves the id back to the
            // file's Location.
            projectStorage.WriteString("source", emsId.ToString());
            projectStorage.WriteString("format", _sourceFormat);
            projectStorage.WriteString("DefaultSolidMaterial", DefaultSolidMaterial);
            projectStorage.WriteString("DefaultFluidMaterial", DefaultFluidMaterial);
            // The flag is written only when true, and Load treats its absence as false.
            if (DefaultMaterialsChanged)
            {
                projectStorage.WriteBoolean("DefaultMaterialsChanged", DefaultMaterialsChanged);
            }
            // Always move material files to backup directory, as they are all saved indenpendently into location in filePath
            context.Project.FileManager.MoveFileToBackup(filePath);

            //save the materials and mixtures to the xml
            List<string> suppressedList = new List<string>();
            bool isSaveAndCloseProject = context.ContextUsage == PersistenceContextUsage.SaveAndClose;
            // Materials, suppression lists, sources and both maps are gathered under one read
            // lock, so they describe the same container state.
            using (LockHelper.ContainerReadLock(context.CommandContext, ContainerReference))
            {
                WriteMaterials.WriteMaterialForContainer(
                    context.CommandContext, ContainerReference, "MatML31", filePath,
                    "AS_DEFINED", false, true, false, false, true, isSaveAndCloseProject);

                // Three kinds of suppressed object names go into one list. LoadContainerContent
                // reapplies that list to all three kinds.
                suppressedList.AddRange(Util.GetSuppressedList(context.CommandContext, ContainerReference, "MaterialPropertyData"));
                suppressedList.AddRange(Util.GetSuppressedList(context.CommandContext, ContainerReference, "MaterialProperty"));
                suppressedList.AddRange(Util.GetSuppressedList(context.CommandContext, ContainerReference, "Material"));
                // Keys are written only when there is data. Load leaves its state unchanged when a
                // key is absent.
                if (suppressedList.Count > 0)
                {
                    projectStorage.WriteStringCollection("Suppressed_DataObject", suppressedList);
                }

                List<string> src = new List<string>();
                foreach (IMaterial material in _library.GetMaterials())
                {
                    // A material with an empty Source is given a disk source built from this
                    // container's Source, and its name in source defaults to its display name.
                    // Modification events are suspended, so filling these in during save is not
                    // reported as an edit.
                    if (material.Source == string.Empty)
                    {
                        // the only time we should have material source is empty if we created a new material. We need to set material source
                        // with a 3rd party since user is not editing material source manually
                        using ((material as MaterialClass).SuspendModificationEvents())
                        {
                            material.UniqueSource(context.CommandContext, DataProviderManager.CreateSourceString("MELMEDEX", "Disk", this.Source));
                            if (string.IsNullOrEmpty(material.NameInSource))
                            {
                                material.NameInSource = material.DisplayName;
                            }
                        }
                    }
                    // Each part is encoded with Separator before joining with "::", because Load
                    // splits the entry on that delimiter. Example: "Steel::<unique source>::Steel
                    // A".
                    string temp = Melmedex.EngineeringData.Core.Util.Separator.EncodeString(material.DisplayName) + "::" + Melmedex.EngineeringData.Core.Util.Separator.EncodeString(material.UniqueSource(context.CommandContext));
                    if (!string.IsNullOrEmpty(material.NameInSource))
                    {
                        temp += "::" + Melmedex.EngineeringData.Core.Util.Separator.EncodeString(material.NameInSource);
                    }
                    src.Add(temp);
                }
                if (src.Count > 0)
                {
                    projectStorage.WriteStringCollection("Source_DataObject", src);
                }

                // Write data object and variable link persist map

                string persistMap = PersistenceUtil.GetDataObjectPersistentSyncString(context, this);
                if (!string.IsNullOrEmpty(persistMap))
                {
                    projectStorage.WriteString("AdaptedEntityMap", persistMap);
                }

                // Write dependency of this container to downward containers (mainly A-Sim)
                string modelContainerDependencyMap = PersistenceUtil.GetModelContainerDependencyMap(ContainerService.Persistence.GetPersistanceMapOfContainerCacheForEdContainer(ContainerReference));
                if (!string.IsNullOrEmpty(modelContainerDependencyMap))
                {
                    projectStorage.WriteString("ModelContainerDependencyList", modelContainerDependencyMap);
                }
            }

            // Mixtures go into the same filePath under a separate read lock, after the materials
            // write has finished.
            using (LockHelper.ContainerReadLock(context.CommandContext, ContainerReference))
            {
                // Mixtures
                WriteMixtures.WriteMixtureForContainer(
                    context.CommandContext, ContainerReference, "MixML10", filePath,
                    "AS_DEFINED", false, false, false, false, true, isSaveAndCloseProject);
            }
            Addin.GraphingManager.SaveChartLinks(projectStorage, context, ContainerReference);

            // Cleared only after everything is written. An exception earlier, or the uninitialized
            // return, leaves the flag as it was.
            Dirty = false;
        }


        /// <summary>
        /// Reads the project data for this container from the StorageContainer
        /// using the Persistence mechanism
        /// </summary>
        /// <param name="projectStorage">The stream in the project where the Engineering Data values can be read from</param>
		public override void Load(IStorageObjectReader projectStorage, PersistenceContext context)
		{
			// Load can run before the addin is initialized, so the library is initialized first.
			if (!Addin.hasInitialized)
			{
				InitializeEngineeringDataLibrary.ExecuteInitialize(context.CommandContext);
			}

			// Once populated, later calls return without reading anything, base.Load included.
			if (_isPopulated)
			{
				return;
			}

            base.Load(projectStorage, context);
			MethodResult<string> result = projectStorage.TryReadString("source");
            if (result.Success)
            {
                // "source" holds the persistent id written by Save. The container source becomes
                // that file's Location, read under a lock on the file's container.
                DataReference dataReference = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject));
				
				using (LockHelper.ContainerReadLock(context.CommandContext, dataReference.Container))
				{
					_source = (context.Project.GetProperty(dataReference, "Location")) as string;
				}
            }
			MethodResult<string> formatResult = projectStorage.TryReadString("format");
			if (formatResult.Success)
			{
				_sourceFormat = formatResult.ResultObject;
			}
            var sm = projectStorage.TryReadString("DefaultSolidMaterial");
            // Older projects stored a single "DefaultMaterial" key, which is read when the solid
            // key is missing or empty. If neither key is found, the default becomes empty rather
            // than the uninitialized marker.
            if (!sm.Success || string.IsNullOrEmpty(sm.ResultObject))
            {
                // For compatibility
                sm = projectStorage.TryReadString("DefaultMaterial");
            }
            if (sm.Success)
            {
                this.DefaultSolidMaterial = sm.ResultObject;
            }
            else
            {
                this.DefaultSolidMaterial = string.Empty;
            }
            var fm = projectStorage.TryReadString("DefaultFluidMaterial");
            if (fm.Success)
            {
                this.DefaultFluidMaterial = fm.ResultObject;
            }
            else
            {
                this.DefaultFluidMaterial = string.Empty;
            }
			var yn = projectStorage.TryReadBoolean("DefaultMaterialsChanged");
			if (yn.Success)
			{
				this.DefaultMaterialsChanged = yn.ResultObject;
			}
			else
			{
				this.DefaultMaterialsChanged = false;
			}

			// An absent key leaves any existing suppression list as it is.
			MethodResult<ReadOnlyCollection<string>> mrSuppressionList = projectStorage.TryReadStringCollection("Suppressed_DataObject");
			if (mrSuppressionList.Success)
			{
				_suppressionList = new List<string>(mrSuppressionList.ResultObject);
			}

			MethodResult<ReadOnlyCollection<string>> mrSource = projectStorage.TryReadStringCollection("Source_DataObject");
			if (mrSource.Success)
			{
				_matSources = new List<List<string>>();
				List<string> src = new List<string>(mrSource.ResultObject);
				string[] del = { "::" };
				foreach (string s in src)
				{
					// Save writes each entry as "name::uniqueSource" with an optional
					// "::nameInSource". RemoveEmptyEntries drops empty parts, so an empty segment
					// shifts later parts left. Entries with fewer than two parts are skipped.
					string[] split = s.Split(del, StringSplitOptions.RemoveEmptyEntries);
					if (split.Length >= 2)
					{
						List<string> x = new List<string>();
						// More than three parts means the source itself held "::" separators.
						// Parts 1 to 3 are rejoined as the source without decoding, and part 4, if
						// present, is the name in source. Example: "Steel::A::B::C::S1" gives
						// "Steel", "A::B::C" and "S1". Any part after the fifth is ignored.
						if (split.Length > 3)
						{
							x.Add(split[0]);
							string realSrc = split[1] + "::" + split[2] + "::" + split[3];
							x.Add(realSrc);
							if (split.Length > 4)
							{
								x.Add(split[4]);
							}
						}
						else
						{
							// Two or three parts are decoded with the same Separator that Save
							// used to encode them.
							x.Add(Melmedex.EngineeringData.Core.Util.Separator.DecodeString(split[0]));
							x.Add(Melmedex.EngineeringData.Core.Util.Separator.DecodeString(split[1]));
							if (split.Length > 2)
							{
								x.Add(Melmedex.EngineeringData.Core.Util.Separator.DecodeString(split[2]));
							}
						}
						_matSources.Add(x);
					}
				}
			}

			// Read data object and variable link persist map 
			MethodResult<string> mrPersistentMap = projectStorage.TryReadString("AdaptedEntityMap");
			if (mrPersistentMap.Success)
			{
				_persitenceMap = mrPersistentMap.ResultObject;
			}

            // Read in the list of DOWNSTREAM containers << ASIM containers only supported downstream >>
            var mrNJMapDownstream = projectStorage.TryReadString("ModelContainerDependencyList").ResultObject;

            // Verify there is a ASIM downstream connection
            if (result.Success && !string.IsNullOrEmpty(mrNJMapDownstream))
            {
                // Parse the list and store it in the Engineering Data Container service for later use
                var modelContainerDependencies = new Dictionary<string, List<String>>();

                // The stored downstream map is used only when "source" was read and the map string
                // is not empty. Otherwise downstream containers are found from the project
                // schematic in the else branch.
                System.Collections.Specialized.IOrderedDictionary okvps = ProjectPersistDataHelper.ConvertStringToDictionary(mrNJMapDownstream);
                IDictionary kvps;

                // Dictionary may be a string, object, string dictionary or object type
                try {
                   // ToDictionary throws on a null or duplicate key. Any failure is treated as
                   // having no entries, and an empty dependency dictionary is still passed to the
                   // container service.
                   kvps = (from kvp in okvps.Cast<DictionaryEntry>() select  kvp ).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                } catch (System.Exception) {
                   kvps = null;
                }

                if (kvps != null && kvps.Count > 0)
                {
                    IDictionaryEnumerator idEnum = kvps.GetEnumerator();
                    while (idEnum.MoveNext())
                    {
                        DictionaryEntry kvp = (DictionaryEntry) idEnum.Current;
                        string modelContainerString = kvp.Key as string;

                        // Keys that are not non-empty strings, values that are not non-empty
                        // strings, and lists with no non-empty string ids are all skipped.
                        if (!string.IsNullOrEmpty(modelContainerString))
                        {
                            // Check string format;
                            string modelListString = kvp.Value as string;

                            if (!string.IsNullOrEmpty(modelListString))
                            {
                                IList modelList = ProjectPersistDataHelper.ConvertStringToList(modelListString);
                                if (modelList != null && modelList.Count > 0)
                                {
                                    // modelList has model id's as strings
                                    List<string> cachedModelList = (from modelObj in modelList.Cast<object>()
                                                                    let modelStr = modelObj as string
                                                                    where !string.IsNullOrEmpty(modelStr)
                                                                    select modelStr).ToList();
                                    if (cachedModelList != null && cachedModelList.Count > 0)
                                    {
                                        // Lists for the same model container are merged rather
                                        // than replaced.
                                        if (modelContainerDependencies.ContainsKey(modelContainerString))
                                        {
                                            modelContainerDependencies[modelContainerString].AddRange(cachedModelList);
                                        }
                                        else
                                        {
                                            modelContainerDependencies[modelContainerString] = cachedModelList;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                ContainerService.Persistence.ParseModelContainerDependenciesAndUpdateCache(context.CommandContext, this.ContainerReference, modelContainerDependencies);
             }
            else
            {
                // SimulationModel container has been connected.
                List<DataContainerReference> modelSetContainers = ProjectHelper.GetDownStreamContainersForContainer(context.CommandContext, ContainerReference, "Melmedex.Simulation.Core.Addin:SimulationModel");
                // Each SimulationModel container is listed first, followed by its downstream model
                // containers. Contains keeps each container only once.
                List<DataContainerReference> modelSetContainersAndDownstreamModelContainers = new List<DataContainerReference>();
                if ((modelSetContainers != null) && (modelSetContainers.Count > 0))
                {
                    foreach (DataContainerReference simModelContainer in modelSetContainers)
                    {
                        modelSetContainersAndDownstreamModelContainers.Add(simModelContainer);
                        var allDownstreamModelContainers = ProjectHelper.GetDownstreamModelContainersForModelContainer(context.CommandContext, simModelContainer);
                        if ((allDownstreamModelContainers != null) && (allDownstreamModelContainers.Count > 0))
                        {
                            foreach (DataContainerReference modelContainer in allDownstreamModelContainers)
                            {
                                if(!modelSetContainersAndDownstreamModelContainers.Contains(modelContainer)) {
                                    modelSetContainersAndDownstreamModelContainers.Add(modelContainer);
                                }
                            }
                        }
                    }
                }

                // Register all downstrean containerCache
                CacheManager.RegisterAndInitializeCacheForEdContainer(context.CommandContext, ContainerReference, modelSetContainersAndDownstreamModelContainers);

            }
            Addin.GraphingManager.LoadChartLinks(projectStorage, context);
			// Set last, so a failure part way through leaves the container unpopulated and a later
			// Load reads it again.
			_isPopulated = true;
		}

        /// <summary>
        /// Loads under a read/write lock the container content
        /// </summary>
        /// <param name="context"></param>
        public void LoadContainerContent(PersistenceContext context)
        {
            // The data-object map is resynced before suppression and source remapping run.
            if (!string.IsNullOrEmpty(_persitenceMap))
            {
                PersistenceUtil.ReSyncDataObject(context, this, _persitenceMap);
            }
            if (SuppressionList.Count > 0)
            {
                // The one saved list is applied to property data, properties and materials, in the
                // same order Save collected them.
                Util.SuppressObjects<MaterialPropertyDataDataObject>(context.CommandContext, this, "MaterialPropertyData", _suppressionList);
                Util.SuppressObjects<MaterialPropertyDataObject>(context.CommandContext, this, "MaterialProperty", _suppressionList);
                Util.SuppressObjects<MaterialDataObject>(context.CommandContext, this, "Material", _suppressionList);
            }

            // The list is dropped once applied. SuppressionList recreates an empty one on its next
            // access.
            _suppressionList = null;

            // Each entry holds a name, a source and an optional name in source. Materials not
            // found by name are skipped. MaterialSources is not cleared here.
            foreach (List<string> list in MaterialSources)
            {
                IMaterial material = _library.GetMaterialByName(list[0]);
                if (material != null)
                {
                    // There are three cases. A disk-provider data source is rebuilt as a
                    // local-file source from its unique id. Any other data-source string is
                    // rebuilt through its provider. Anything else is treated as a local file path.
                    if (Melmedex.EngineeringData.DataProvider.DataProviderManager.IsValidDataSourcePath(list[1]))
                    {
                        if (Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(list[1]))
                        {
                            string src = Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(Melmedex.EngineeringData.DataProvider.DataProviderManager.GetUniqueIDFromDataSourceStr(material.UniqueSourceForResume(context.CommandContext, list[1])), true);
                            material.Source = src;
                            material.UniqueSource(context.CommandContext, src);
                        }
                        else
                        {
                            string src = Melmedex.EngineeringData.DataProvider.DataProviderManager.CreateSourceString(Melmedex.EngineeringData.DataProvider.DataProviderManager.CreateDataSource(list[1]));
                            material.Source = src;
                            material.UniqueSource(context.CommandContext, src);
                        }
                    }
                    else
                    {
                        string src = Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(list[1], true);
                        material.Source = src;
                        material.UniqueSource(context.CommandContext, src);
                    }
                    // Only a three-part entry carries a name in source.
                    if (list.Count == 3)
                    {
                        material.NameInSource = list[2];
                    }
                }
            }

			DataReferenceSet fileRefSet = null;
			// Locks are suspended only for the query that lists the container's files.
			using (LockHelper.SuspendLocks(context.CommandContext))
			{
				fileRefSet = GetFilesForContainerQuery.InvokeAndWait(context.CommandContext, ContainerReference);
			}
			foreach (string path in context.CommandContext.Project.FileManager.GetFilePaths(fileRefSet))
			{
				// Only a file named exactly "CADMaterials.xml" is added, using a case-sensitive
				// match. It becomes a CAD library named "CADMaterials".
				if (Path.GetFileName(path) == "CADMaterials.xml")
				{
					string templateSource = Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(path, true);
					Addin.LibraryManager.AddCADLibrary(context.CommandContext, ContainerReference, templateSource, Path.GetFileNameWithoutExtension(path));
				}
			}

            Addin.SetContainerFilters(context.CommandContext, ContainerReference);
            GetMaterialState.ResetState(context.CommandContext, ContainerReference);

            // This runs after sources and suppression are restored, and covers every property of
            // every material.
            foreach (IMaterial mat in Library.GetMaterials())
            {
                foreach (IMaterialProperty property in mat.MaterialProperties)
                {
                    Util.SuppressMutuallyExclusive(context.CommandContext, mat.MaterialProperties, property);
                }
            }

            Dirty = false;
            
        }

        /// <summary>
        /// Remaps material source path to the given design point for all DataObjects.
        /// This should be invoked after the ContainerCache is load (for a simulation model) and materials are loaded.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="targetDesignPointDirectoryName"></param>
        public void RemapFileReference(IFullContext context, string targetDesignPointDirectoryName)
        {
            string filePath = this._source;
            // A data-source string is reduced to its unique id, which is the path used to find the
            // registered file.
            if (DataProviderManager.IsValidDataSourcePath(filePath))
            {
                // Remap the container file to the design point
                filePath = DataProviderManager.GetUniqueIDFromDataSourceStr(filePath);
            }

            // The method returns unchanged when there is no source, no registered file for it, or
            // no design-point copy of that file.
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            DataReference containerFileReference = GetEDFileReference(context, filePath);
            if (containerFileReference == null)
            {
                return;
            }

            DataReference designPointContainerFileReference = Melmedex.Core.FileManagement.Queries.GetDesignPointFileQuery.InvokeAndWait(context, containerFileReference, targetDesignPointDirectoryName);

            if (designPointContainerFileReference == null)
            {
                return;
            }

            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context, designPointContainerFileReference.Container))
            {
                // The container source switches to the design-point copy before any material is
                // remapped.
                this._source = Convert.ToString(context.Project.GetProperty(designPointContainerFileReference, "Location"));
            }

            // Material objects change under a write lock on this container. Each file's Location
            // is read under a read lock on that file's container.
            using (LockHelper.ContainerWriteLock(context, ContainerReference))
            {
                ReadOnlyCollection<MaterialDataObject> materialDataObjectsInContainer = GetDataObjectsByType<MaterialDataObject>();
                if (materialDataObjectsInContainer == null)
                {
                    return;
                }

                foreach (MaterialDataObject mdo in materialDataObjectsInContainer)
                {
                    if (mdo.SourceFileReference != null)
                    {
                        // Subsequently remap all data object source files
                        var designPointFileReference = Melmedex.Core.FileManagement.Queries.GetDesignPointFileQuery.InvokeAndWait(context, mdo.SourceFileReference, targetDesignPointDirectoryName);
                        if (designPointFileReference != null)
                        {
                            string fileSource;
                            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context, designPointFileReference.Container))
                            {
                                fileSource = Convert.ToString(context.Project.GetProperty(designPointFileReference, "Location"));
                            }

                            MaterialClass material = ((Melmedex.Core.DataModel.DataObjects.TypedAdapterDataObject<IMaterial>)mdo).AdaptedObject as MaterialClass;
                            using (material.SuspendModificationEvents())
                            {
                                // A material whose source is a data-source string keeps its
                                // company and provider with the new file. Any other source becomes
                                // a MELMEDEX disk source.
                                if (Melmedex.EngineeringData.DataProvider.DataProviderManager.IsValidDataSourcePath(material.Source))
                                {
                                    material.Source = Melmedex.EngineeringData.DataProvider.DataProviderManager.CreateSourceString(Melmedex.EngineeringData.DataProvider.DataProviderManager.GetCompanyFromSourceString(material.Source), Melmedex.EngineeringData.DataProvider.DataProviderManager.GetProviderNameFromSourceString(material.Source), fileSource);
                                }
                                else
                                {
                                    material.Source = Melmedex.EngineeringData.DataProvider.DataProviderManager.CreateSourceString("MELMEDEX", "Disk", fileSource);
                                }
                            };
                            // Updated after the source string, and only for materials whose file
                            // has a design-point copy.
                            mdo.SourceFileReference = designPointFileReference;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Gets a file reference for give file name and file type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private DataReference GetEDFileReference(IProtectedContext context, string fileName)
		{
			// The method scans registered files of the EngineeringData type whose directory
			// matches fileName's, ignoring case. Files with the ".engd" extension are skipped, and
			// that comparison is case-sensitive. It returns null when nothing matches.
			DataReference drEDFile = null;
			DataReference drEDType = GetFileTypeQuery.InvokeAndWait(context, PersistedFileName);
			DebugAssertHelper.Assert(drEDType != null);
			DataReferenceSet drResult = GetCurrentRegisteredFilesQuery.InvokeAndWait(context);
			if (drResult != null)
			{
				foreach (DataReference file in drResult)
				{
					DataReference fileType = null;
					using (LockHelper.ContainerReadLock(context, file.Container))
					{
						fileType = context.Project.GetProperty(file, "FileType") as DataReference;
					}
					if (fileType != null && fileType == drEDType)
					{
						string source = string.Empty;
						using (LockHelper.ContainerReadLock(context, file.Container))
						{
							source = (context.Project.GetProperty(file, "Location")).ToString();
						}
						string dir = Path.GetDirectoryName(fileName);
						if (string.Equals(Path.GetDirectoryName(source), dir, StringComparison.OrdinalIgnoreCase) && Path.GetExtension(source) != ".engd")
						{
							// Prior to the fix, the container file may be saved with a different path than the registration.
							// If path it saved with same as registration, then  drEDFile == drITEM
							if (source.Equals(fileName, StringComparison.OrdinalIgnoreCase))
							{
								// The file paths are the same, we use the same reference
								drEDFile = file;
								break;
							}
							// Prior to the fix, the container file may be renamed with "temp" extension to avoid overwriting the original file.
							else if (Path.GetFileName(source) == Path.GetFileName(fileName))
							{
								// A same-named file whose name differs from the container Name,
								// ignoring case, is renamed to fileName and returned. Otherwise
								// the scan continues.
								DebugAssertHelper.Assert(true, "Container file is renamed. This should not happen if we use a constant file name.");
								// If we are renaming to backup, then drEDFile == drITEM
								if (!Path.GetFileName(source).Equals(this.Name, StringComparison.OrdinalIgnoreCase))
								{
									// If we are doing save as, then rename, drEDFile == drITEM
									RenameFileCommand.InvokeAndWait(context, file, null, fileName, true);
									drEDFile = file;
									break;
								}
							}
						}
					}
				}
			}
			return drEDFile;
		}

        #endregion Internal Methods

        #region Constants

        /// <summary>
        /// Used both as the file-type name for registered files and as the base name of the data
        /// file.
        /// </summary>
        private const string PersistedFileName = "EngineeringData";

        #endregion Constants

        #region Protected Fields

        protected uint ID;

        private bool _disposed;

        #region "References to other engineering data classes"

        /// <summary>
        /// This is the root class of the library, instantiated containers.
        /// </summary>
        protected Melmedex.EngineeringData.Library.Library _library;

        #endregion

        #region Containers

        // The type is used to dictate what source locations are being tracked
        // This determines if the container is a project only container, or a standalone library
        protected ContainerType _type;

        #endregion

        #region Save Information

        protected List<string> _suppressionList;
        protected List<List<string>> _matSources;
        protected string _persitenceMap;

        #endregion

        #region strings

		protected string _key = "MaterialKey";

		/// <summary>
		/// Holds the name of this container to display to users through the library browser or a data import/export dialog
		/// </summary>
		protected string _displayName;

        /// <summary>
        /// Holds the source where this container was loaded from.
        /// This can be a DataSource URI or a path to the original, or a link
        /// </summary>
        protected string _source = string.Empty;

        #endregion

        #region Flags

        protected ContainerContentType _contentType = ContainerContentType.Material;

        /// <summary>
        /// This is flag is used to determine if this container needs to have its source checked to see if it has changed
        /// </summary>
        protected bool _dirty = true;

        /// <summary>
        /// The format of the source when saving or did the source come in as
        /// </summary>
		protected string _sourceFormat = "MatML31";

        /// <summary>
        /// Has this container been populated with materials?
        /// </summary>
        internal bool _isPopulated = false;

        /// <summary>
        /// This determines if you can edit this container or not.
        /// This container must have a location for the source
        /// </summary>
        protected bool _isEditable = false;

        #endregion

        #region Settings and Defaults

        /// <summary>
        /// Marks a default that has not been set. Load replaces it with the stored value or an
        /// empty string.
        /// </summary>
        protected string _defaultSolidMaterial = "EDA_UNINITIALIZED_EDA";
        protected string _defaultFluidMaterial = "EDA_UNINITIALIZED_EDA";

        protected bool _defaultMaterialsChanged = false;
		#endregion

		private DataContainerReference _drASimContainer = null;

        #endregion

    }
}
