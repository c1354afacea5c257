using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Record representing a library in the Engineering Data Source tree.
    /// <seealso cref="T:Melmedex.EngineeringData.Commands.LibraryManager"/>
    /// </summary>
    public class LibraryRecord
    {
        #region instance variables

        protected string _dSourceStr;

        protected IDataSource _dSource;

        /// <summary>
        /// The parent <tt>LibraryManager</tt>.
        /// </summary>

        protected readonly LibraryManager _parentManager;

        protected bool _isBeingRemoved;

        protected bool _dirty;

        /// <summary>
        /// An index indicating in what position this library was originally loaded in a set of LibraryRecords.
        /// </summary>

        protected readonly int _loadIndex;

        protected EDContainer _container;

        protected LibraryLevel _level;

        protected LibraryRecordType _recordType;

        /// <summary>
        /// This allows for the addition of a LibraryRecord that could normally by "hidden" by another library which already has the same data reference. For example, a <c>CADLibraryRecord</c> which already has the same data reference as another <c>LibraryRecord</c> could still be created by passing in the <c>LibraryRecord</c> version of an already added library which has the same location. This is used during workspace load.
        /// </summary>
        protected readonly LibraryRecord _hiddenRecord;

        protected string _description = string.Empty;

        protected string _displayName = String.Empty;

        public readonly object ClassLock = new object();

        #endregion

        internal LibraryRecord(LibraryManager parentManager, string dSourceStr, LibraryLevel level,
            LibraryRecordType recordType, string displayName, string description, int loadIndex = 0)
            : this(parentManager, null, dSourceStr, level, recordType, displayName, description, loadIndex)
        {
        }

        internal LibraryRecord(LibraryManager parentManager, LibraryRecord hiddenRecord, string dSourceStr,
            LibraryLevel level, LibraryRecordType recordType, string displayName, string description, int loadIndex = 0)
        {
            _level = level;
            _recordType = recordType;

            _description = description;
            _displayName = displayName;

            _hiddenRecord = hiddenRecord;                       // will be null unless this replaces another LibraryRecord
            _parentManager = parentManager;
            _loadIndex = loadIndex;

            if (hiddenRecord != null && hiddenRecord.Container != null)
            {
                // The container moves to this record and the hidden record loses it, so only one
                // record ever owns a given EDContainer.
                _container = hiddenRecord.Container;
                // Clearing the hidden record's field keeps a later UnloadContainer on it from
                // deleting materials that now belong to this record.
                hiddenRecord._container = null;
            }

            _dSourceStr = dSourceStr;
            // The data source object is rebuilt from the string here; setting DataSourceAsString
            // later does not refresh it.
            _dSource = DataProviderManager.CreateDataSource(dSourceStr);
        }

        internal LibraryRecord(LibraryRecord cloneFromLibrary, LibraryRecord hiddenRecord,
            string newDataSourceStr, LibraryLevel level, LibraryRecordType recordType)
            : this(cloneFromLibrary._parentManager, hiddenRecord, newDataSourceStr,
            level, recordType, cloneFromLibrary.DisplayName, cloneFromLibrary.Description, cloneFromLibrary.LoadIndex)
        {

            // Runs after the chained constructor, so any container taken from a hidden record is
            // replaced by the clone source's container.
            _dirty = cloneFromLibrary.Dirty;
            _container = cloneFromLibrary.Container;
            // Ownership passes to the new record, matching the hidden-record handover in the main
            // constructor.
            cloneFromLibrary._container = null;

            if (Container != null)
            {
                // change the Source and DisplayName of the EDContainer
                // ie, this is when calling MakeFavorite on a "User Favorites" LibraryRecord
                Container.Source = newDataSourceStr;
                Container.DisplayName = DisplayName;
            }
        }

        internal LibraryRecord(LibraryRecord cloneFromLibrary, LibraryRecord hiddenRecord,
            string newDataSourceStr, LibraryRecordType recordType)
            : this(cloneFromLibrary._parentManager, hiddenRecord, newDataSourceStr,
            cloneFromLibrary.Level, recordType, cloneFromLibrary.DisplayName, cloneFromLibrary.Description, cloneFromLibrary.LoadIndex)
        {

            // The clone source keeps its reference too, so both records share one container until
            // one of them drops it.
            _container = cloneFromLibrary.Container;

            // special case, this is when calling GetWBDBcompliant
            // don't change the EDContainer Source or DisplayName
        }

        /// <summary>
        /// Gets the ADO.Net data source string for this library.  
        /// This string corresponds to the string representation of the source for any Engineering Data stored in the library.
        /// 
        /// <c>Example:</c>
        /// "database://c/temp/new.xml"
        /// </summary>

        /// <remarks>
        /// This property can be settable by other classes in the Melmedex.EngineeringData.Commands namespace.
        /// It is assumed this class will not be outside of this namespace.
        /// </remarks>
        public virtual string DataSourceAsString
        {
            get { lock (ClassLock) return _dSourceStr; }
            internal set { lock (ClassLock) _dSourceStr = value; }
        }

        /// <summary>
        /// Gets the <see cref="T:Melmedex.EngineeringData.DataProvider.Interfaces.IDataSource"/>  for this library.
        /// This <see cref="T:Melmedex.EngineeringData.DataProvider.Interfaces.IDataSource">data source</see>  corresponds to the data source for any Engineering Data stored in the library.
        /// 
        /// <c>Example:</c>
        /// The return type will be Melmedex.EngineeringData.DataProvider.DBDataSource for the given library source.
        /// </summary>

        /// <remarks>
        /// This property can be settable by other classes in the Melmedex.EngineeringData.Commands namespace.
        /// It is assumed this class will not be outside of this namespace.
        /// </remarks>
        public virtual IDataSource DataSource
        {
            get { lock (ClassLock) return _dSource; }
            internal set { lock (ClassLock) _dSource = value; }
        }

        /// <summary>
        /// Gets the Description for the library.
        /// </summary>
        public string Description
        {
            get { lock (ClassLock) return _description; }
        }

        /// <summary>
        /// Gets the Display Name for the library.
        /// </summary>
        public string DisplayName
        {
            get
            {
                lock (ClassLock)
                {
                    if (string.IsNullOrEmpty(_displayName))
                    {
                        // With no explicit name set, the name falls back to the data source's
                        // item, so DataSource must not be null in that case.
                        return DataSource.DataItem.DisplayName;
                    }
                    return _displayName;
                }
            }
        }

        /// <summary>
        /// Gets the index level of this library.
        /// </summary>
        public LibraryLevel Level
        {
            get { lock (ClassLock) return _level; }
        }

        /// <summary>
        /// Gets the <c>LibraryRecordType</c> for this library.
        /// </summary>
        public LibraryRecordType RecordType
        {
            get { lock (ClassLock) return _recordType; }
        }

        /// <summary>
        /// Gets the associated container reference.
        /// </summary>
        public virtual DataContainerReference AssociatedContainer
        {
            get { return null; }
        }

        public virtual DataReference FileReference
        {
            get { return null; }
        }

        public EDContainer Container
        {
            get { lock (ClassLock) return _container; }
        }

        /// <summary>
        /// Property to specify whether a library is a "normal" library.  This is used for locations which are SEVRs
        /// that could hide built-in but aren't either the "User Favorites" or CAD libraries.  This also covers other
        /// "one-offs" we might want to add
        /// </summary>
        public virtual bool IsNormalLibrary
        {
            get
            {
                lock (ClassLock)
                    return Level == LibraryLevel.Normal || Level == LibraryLevel.DPMDefined;
            }
        }

        /// <summary>
        /// Determines if the <c>LibraryRecord</c> is a <c>CADLibraryRecord</c>
        /// </summary>
        public virtual bool IsCADLibrary
        {
            get { return false; }
        }

        public virtual bool IsDPMDefined
        {
            get { lock (ClassLock) return Level == LibraryLevel.DPMDefined; }
        }

        public bool IsDeleted
        {
            get { lock (ClassLock) return Level == LibraryLevel.Deleted; }
        }

        public bool IsLoaded
        {
            // A container that exists but is not yet populated counts as not loaded.
            get { lock (ClassLock) return Container != null && Container.Populated; }
        }

        public bool IsContainerPopulated
        {
            get { return IsLoaded; }
        }

        public bool IsBeingRemoved
        {
            get { lock (ClassLock) return _isBeingRemoved; }
            set { lock (ClassLock) _isBeingRemoved = value; }
        }

        public bool IsUserRecord
        {
            get { lock (ClassLock) return RecordType == LibraryRecordType.User; }
        }

        public override int GetHashCode()
        {
            // Hashes the source string case-insensitively to match Equals; CAD records compare by
            // FileReference, so they share one hash value.
            if (IsCADLibrary)
            {
                return 0;
            }
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(DataSourceAsString);
        }

        public override bool Equals(object obj)
        {
            lock (ClassLock)
            {
                if (obj is LibraryRecord)
                {
                    LibraryRecord rec = obj as LibraryRecord;

                    if (this.IsCADLibrary && rec.IsCADLibrary)
                    {
                        // CAD records match on file reference, not on source string, and a CAD
                        // record never equals a non-CAD record.
                        return this.FileReference == rec.FileReference;
                    }
                    else if (!this.IsCADLibrary && !rec.IsCADLibrary)
                    {
                        return string.Compare(this.DataSourceAsString, rec.DataSourceAsString, true) == 0;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets whether the <c>LibraryRecord</c> has changed and needs to be saved.
        /// </summary>
        public bool Dirty
        {
            get { lock (ClassLock) return _dirty; }
            set
            {
                lock (ClassLock)
                {
                    _dirty = value;
                    // Only setting true spreads to the manager; clearing a record leaves the
                    // manager's flag as it was.
                    if (value && _parentManager != null)
                    {
                        _parentManager.Dirty = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the corresponding file format for this library (csv/mtdat, xml/mtdx, or empty string for db libraries).
        /// </summary>
        public string SourceFormat
        {
            get
            {
                lock (ClassLock)
                {
                    if (!string.IsNullOrEmpty(_dSourceStr))
                        return DataProviderManager.GetFormat(_dSourceStr, EngineeringDataType.Material);
                    else
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Determines whether the underlying data source should be considered "read-only".
        /// This relies on a call to the data provider to obtain this information outside of the context of a container.
        /// When an EDContainer has been established, calling Container.IsUserReadOnly is preferred.
        /// </summary>
        public virtual bool IsSourceReadOnly
        {
            get
            {
                lock (ClassLock)
                {
                    // An empty source is treated as writable.
                    if (string.IsNullOrEmpty(DataSourceAsString))
                    {
                        return false;
                    }

                    if (Container != null)
                    {
                        // A live container's edit flag takes precedence over asking the data
                        // provider.
                        return !Container.IsAllowUserEdit; // this covers libs we're viewing but implicitly allows for a SEVR with a hidden record...
                    }
                    else
                    {
                        // A source that does not exist on disk is reported as writable.
                        return DataProviderManager.DataSourceExists(DataSourceAsString)
                            && DataProviderManager.DataSourceIsReadOnly(DataSourceAsString);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the "Save Library As" context menu item is available for this type of library. 
        /// By default it is true. All other library types would be false.
        /// </summary>
        public virtual bool AllowSaveAs
        {
            get { return true; }
        }

        internal LibraryRecord HiddenRecord
        {
            get { lock (ClassLock) return _hiddenRecord; }
        }

        internal bool HidesRecord
        {
            get { lock (ClassLock) return HiddenRecord != null; }
        }

        /// <summary>
        /// Gets the index at which this library was originally loaded (allows for preservation of load order).
        /// </summary>
        internal int LoadIndex
        {
            get { return _loadIndex; }
        }

        public EDContainer CreateContainer(Project project)
        {
            lock (ClassLock)
            {
                if (Container != null)
                {
                    throw new Exception("Can not create a new Container.  This LibraryRecord already has a container");
                }

                if (project == null)
                {
                    throw new ArgumentNullException("Unable to create a container w/o a project.");
                }

                _container = new EDContainer("ignore:Engineering Data Favorite Library");
                // Commas and colons are stripped from the name passed to the project; the
                // container's own DisplayName keeps them.
                project.AddSessionContainer(DataSourceAsString, Container, DisplayName.Replace(",", "").Replace(":",""), "EngineeringDataLibrary");

                Container.Source = DataSourceAsString;
                Container.DisplayName = DisplayName;

                // A fresh container starts unmodified, and setting false does not clear the
                // manager's flag.
                Dirty = false;

                return Container;
            }
        }

        public void UnloadContainer(IFullContext context)
        {
            // Note that you cannot call this function without a project as the name of the containers is obtained from the project.

            lock (ClassLock)
            {
                if (context == null)
                {
                    throw new Exception("A IFullContext is required to unload a LibraryRecord's container.");
                }

                if (IsLoaded)
                {
                    // Materials are deleted one by one through DeleteMaterial before the container
                    // is removed from the project.
                    if (Container.ContainerReference.IsAlive) // this should always be true, by stepping through source, dataSource will get de-pop'd when the ref vanishes so we can't get here
                    {
                        // The list is copied first because deleting materials while enumerating
                        // the container's live collection would change it.
                        List<DataObject> _materialList = new List<DataObject>(Container.GetDataObjectsByType("Material"));
                        DataReference matRef;
                        foreach (DataObject mat in _materialList)
                        {
                            matRef = mat.GetDataReference();
                            DeleteMaterial.DoDeleteMaterial(context, matRef);
                        }
                    }
                }

                // Runs even when the container is not populated, so an empty container is still
                // removed from the project.
                if (Container != null) context.Project.RemoveContainer(Container.ContainerReference, context);
                _container = null;
            }
        }

        internal void ChangeToDeleted()
        {
            lock (ClassLock)
            {
                // Normal libraries are left at their level; every other level becomes Deleted and
                // marks the manager dirty.
                if (_level != LibraryLevel.Normal)
                {
                    _level = LibraryLevel.Deleted;
                    _parentManager.Dirty = true;
                }
            }
        }

        internal void ChangeDisplayName(string displayName)
        {
            lock (ClassLock)
            {
                _displayName = displayName;
                // An unloaded container's name is not updated here.
                if (IsLoaded)
                {
                    Container.DisplayName = displayName;
                }
                _parentManager.Dirty = true;
            }
        }

        internal void ChangeDescription(string description)
        {
            lock (ClassLock)
            {
                _description = description;
                _parentManager.Dirty = true;
            }
        }
    }

    public class LibraryRecordLoadIndexComparer : IComparer<LibraryRecord>
    {
        #region IComparer<LibraryRecord> Members

        /// <summary>
        /// Throws on a null record; orders records by their original load position.
        /// </summary>
        public int Compare(LibraryRecord x, LibraryRecord y)
        {
            return x.LoadIndex.CompareTo(y.LoadIndex);
        }

        #endregion
    }
}
