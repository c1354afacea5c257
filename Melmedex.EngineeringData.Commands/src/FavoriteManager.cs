/*
 * Keeps the session's engineering-data favorites (materials, loads and beam sections), built from
 * two XML preference trees: a global one and a per-user one. User entries can add new items or
 * hide global ones with the same source, name and type. Initialize rebuilds the item list and the
 * hidden list from both trees, global entries first, and creates the session data container. The
 * query, add and remove members then read and change that shared state under one static lock. Save
 * writes it back, global items and user items each to their own tree, with hidden global items
 * recorded as user entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Library;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// One favorite entry, identified by its source, its name in that source and its data type. It
    /// also carries the default flags, whether it came from user preferences, and a change flag
    /// that the public setters raise.
    /// </summary>
    public class ItemRecord
    {
        private string _source;
        private string _format;
        private string _displayName;
        /// <summary>
        /// Part of the identity key used by Equals; DisplayName falls back to this value.
        /// </summary>
        private string _nameInSource;
        private EngineeringDataType _type;
        /// <summary>
        /// Live link to the loaded data object. The shown code only reads it in lookups by
        /// reference and clears it on removal.
        /// </summary>
        private DataReference _dataRef;
        private bool _isDefault;
        private bool _isDefaultSolid;
        private bool _isDefaultFluid;
        /// <summary>
        /// Raised by every public setter and read by FavoriteManager.Save to decide whether a
        /// preference tree must be rewritten. Nothing in the shown code lowers it again.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// True for entries that came from, or were added to, the user preference tree. User
        /// records are never treated as hidden.
        /// </summary>
        private bool _isUserItem;

        /// <summary>
        /// The display name starts empty and every flag starts false, so a freshly built record
        /// reports Dirty as false until a setter runs.
        /// </summary>
        public ItemRecord(string source, string format, string name, EngineeringDataType type)
        {
            _source = source;
            _format = format;
            _nameInSource = name;
            _type = type;
        }

        public string Source
        {
            get { return _source; }
        }

        public string SourceFormat
        {
            get { return _format; }
        }

        /// <summary>
        /// Gets or sets the name of the Engineering Data item in the source file. 
        /// </summary>
        public string Name
        {
            get { return _nameInSource; }
            set
            {
                // Changing the name changes the record's Equals key. A record already held in
                // FavoriteManager's lists will then match lookups by its new name.
                _nameInSource = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the display name of the Engineering Data item. 
        /// </summary>
        public string DisplayName
        {
            get
            {
                // With no display name set, for example a record just built by the constructor,
                // the source name is shown instead.
                if (_displayName == null || _displayName == string.Empty)
                {
                    return _nameInSource;
                }
                else
                {
                    return _displayName;
                }
            }
            set
            {
                _displayName = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Gets the type of the Engineering Data item.
        /// </summary>
        public EngineeringDataType ItemType
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is the default item to be used whenever the system requires a new instance of this
        /// type of Engineering Data.
        /// </summary>
        /// <value><c>true</c> if [default]; otherwise, <c>false</c>.</value>
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is the default item to be used whenever a Solid material is requested as a default material.
        /// </summary>
        /// <value><c>true</c> if [default]; otherwise, <c>false</c>.</value>
        public bool IsDefaultSolid
        {
            get { return _isDefaultSolid; }
            set
            {
                _isDefaultSolid = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is the default item to be used whenever a Fluid material is requested as a default material.
        /// </summary>
        /// <value><c>true</c> if [default]; otherwise, <c>false</c>.</value>
        public bool IsDefaultFluid
        {
            get { return _isDefaultFluid; }
            set
            {
                _isDefaultFluid = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Gets the actual connection to the referenced Engineering Data item
        /// </summary>
        public DataReference AssociatedItem
        {
            get
            {
                return _dataRef;
            }
            // Unlike the public setters, this one leaves Dirty unchanged, so linking or unlinking
            // a data object does not by itself cause a save.
            internal set
            {
                _dataRef = value;
            }
        }

        /// <summary>
        /// True once any public setter has run on this record since it was constructed.
        /// </summary>
        internal bool Dirty
        {
            get
            {
                return _dirty;
            }
        }

        public bool IsUserItem
        {
            get
            {
                return _isUserItem;
            }
            set
            {
                // LoadItem and both AddItem overloads assign this on every record they create, so
                // those records are always dirty.
                _isUserItem = value;
                _dirty = true;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare with this object.</param>
        public override bool Equals(object obj)
        {
            // Equality compares only source, source name and type. Format, display name and the
            // default flags are ignored. For example, ("lib.xml", "xml", "Steel", Material) equals
            // ("lib.xml", "", "Steel", Material). List Contains and Remove in FavoriteManager rely
            // on this.
            if (obj is ItemRecord)
            {
                ItemRecord other = obj as ItemRecord;
                return _source.Equals(other.Source) && _nameInSource.Equals(other.Name) && _type.Equals(other.ItemType);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal records share the same source string, so hashing by its length keeps the hash
            // consistent with Equals, even though unequal records often collide.
            return _source.Length;
        }
    }

    /// <summary>
    /// Holds the favorite records and answers queries about visibility, defaults and loaded
    /// materials. The hiding rule works like this: a non-user record is hidden when an equal record
    /// sits in _hiddenByUserItems. Every member takes ClassLock.
    /// </summary>
    public class FavoriteManager
    {
        /// <summary>
        /// Process-wide instance created when the type is first used. Its container stays null
        /// until Initialize runs.
        /// </summary>
        static FavoriteManager _manager = new FavoriteManager();
        /// <summary>
        /// All favorite records, global and user, in load order. A global record and an equal user
        /// record can both be present; the global one is then hidden.
        /// </summary>
        private List<ItemRecord> _items;
        /// <summary>
        /// Records whose key the user has overridden or removed. Contains here uses
        /// ItemRecord.Equals, so a user record placed in this list hides every equal global record,
        /// not just itself.
        /// </summary>
        private List<ItemRecord> _hiddenByUserItems;
        /// <summary>
        /// Default materials per (physic, analysis) pair. Tuple equality is by value, so two tuples
        /// built from the same strings find the same list. Initialize does not clear this
        /// dictionary.
        /// </summary>
        private Dictionary<Tuple<string, string>, List<ItemRecord>> _defaultPhysicAnalysisRecords = new Dictionary<Tuple<string, string>, List<ItemRecord>>();
        /// <summary>
        /// Materials already read from their sources. LoadMaterial looks here first so each
        /// material is read only once per session.
        /// </summary>
        private ILibrary _library;
        /// <summary>
        /// Manager-level change flag. Removing items and adding data objects set it; Save clears it
        /// after writing both trees.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Session data container registered by Initialize. Members that touch it need Initialize
        /// to have run first.
        /// </summary>
        private EDContainer _container;
        /// <summary>
        /// Static and public, so every instance and any outside code share one monitor. Monitor
        /// locks are re-entrant, which lets locked members call each other, such as IsItemHidden
        /// inside the loops, without deadlocking.
        /// </summary>
        public static readonly object ClassLock = new object();

        /// <summary>
        /// Leaves the container null; Initialize creates or reuses it.
        /// </summary>
        public FavoriteManager()
        {
            _items = new List<ItemRecord>();
            _hiddenByUserItems = new List<ItemRecord>();
            _library = new Melmedex.EngineeringData.Library.Library();
            _dirty = false;

        }

        internal static FavoriteManager Instance
        {
            get { return _manager; }
        }

        public EDContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Dereferences _container directly, so this needs Initialize to have run before it is
        /// read.
        /// </summary>
        public DataContainerReference ContainerReference
        {
            get { return _container.ContainerReference; }
        }

        /// <summary>
        /// Gets the collection of Materials in the Engineering Data favorites.
        /// </summary>
        public IEnumerable<ItemRecord> Materials
        {
            get
            {
                // Inside an iterator the lock is taken only when enumeration starts. It is then
                // held until the enumeration finishes or the enumerator is disposed, so callers
                // should not keep a half-read enumeration open.
                lock (ClassLock)
                {
                    foreach (ItemRecord record in _items)
                    {
                        if (record.ItemType == EngineeringDataType.EngineeringDataTypeMaterial && !IsItemHidden(record))
                        {
                            yield return record;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the collection of Default Materials in the Engineering Data favorites.
        /// </summary>
        public IEnumerable<ItemRecord> DefaultMaterials
        {
            get
            {
                lock (ClassLock)
                {
                    foreach (ItemRecord record in _items)
                    {
                        if (record.ItemType == EngineeringDataType.EngineeringDataTypeMaterial)
                        {
                            // A material counts here if it is the general default or the solid
                            // default; the fluid default alone does not qualify.
                            if (record.IsDefault || record.IsDefaultSolid)
                            {
                                if (!IsItemHidden(record))
                                {
                                    yield return record;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the default materials read from the FavoritePhysicAnalysis section for one
        /// (physic, analysis) pair. Entries are left out when no equal favorite is currently
        /// visible.
        /// </summary>
        public IEnumerable<ItemRecord> GetDefaultPhysicAnalysisMaterials(Tuple<string, string> physicAnalysis)
        {
            lock (ClassLock)
            {
                // An unknown pair yields an empty sequence rather than throwing on the dictionary
                // lookup.
                if (!_defaultPhysicAnalysisRecords.ContainsKey(physicAnalysis))
                {
                    yield break;
                }

                foreach (ItemRecord record in _defaultPhysicAnalysisRecords[physicAnalysis])
                {
                    // Physics records are never added to _items. This check keeps them only while
                    // an equal, unhidden record exists in the favorites list.
                    if (record.ItemType == EngineeringDataType.EngineeringDataTypeMaterial && IsItemVisible(record))
                    {
                        yield return record;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first visible record of the type that is flagged default, in list order.
        /// Because global records load first, a visible global default wins over a later user
        /// default. Returns null when none qualifies.
        /// </summary>
        internal ItemRecord GetDefaultItem(EngineeringDataType type)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (record.ItemType == type)
                    {
                        if (record.IsDefault)
                        {
                            if (!IsItemHidden(record))
                            {
                                return record;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Same first-match search as GetDefaultItem, using the solid-default flag.
        /// </summary>
        public ItemRecord GetDefaultSolidItem(EngineeringDataType type)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (record.ItemType == type)
                    {
                        if (record.IsDefaultSolid)
                        {
                            if (!IsItemHidden(record))
                            {
                                return record;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Same first-match search as GetDefaultItem, using the fluid-default flag.
        /// </summary>
        public ItemRecord GetDefaultFluidItem(EngineeringDataType type)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (record.ItemType == type)
                    {
                        if (record.IsDefaultFluid)
                        {
                            if (!IsItemHidden(record))
                            {
                                return record;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns an already loaded library material when its display name and unique source
        /// match. Otherwise it finds the material favorite with that source name and source, and
        /// reads it through the other overload. Returns null when neither exists. Hidden records
        /// are not excluded from the second search.
        /// </summary>
        public IMaterial LoadMaterial(string name, string source)
        {
            lock (ClassLock)
            {
                // The count is taken once, before the loop. Materials the loop itself added would
                // not be visited, but the loop adds none.
                int numLibItems = _library.GetMaterials().Count;

                for (int i = 0; i < numLibItems; i++)
                {
                    IMaterial libMat = _library.GetMaterials().Get(i);
                    // A material loaded by the overload below has DisplayName set to the trimmed
                    // record name, so a later call matches here only when the name passed equals
                    // that trimmed name.
                    if (libMat.DisplayName == name && libMat.UniqueSource(Melmedex.Core.Commands.CurrentContext.AsCommandContext) == source)
                    {
                        return libMat;
                    }
                }

                // Searches by Name, the name inside the source, not by DisplayName.
                foreach (ItemRecord record in _items)
                {
                    if (record.ItemType == EngineeringDataType.EngineeringDataTypeMaterial && record.Name == name && record.Source == source)
                    {
                        return LoadMaterial(record);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds an empty material to the library and fills it from the record's source. The
        /// material stays in the library only if the read succeeds; otherwise it is removed and
        /// null is returned.
        /// </summary>
        internal IMaterial LoadMaterial(ItemRecord item)
        {
            lock (ClassLock)
            {
                IMaterial mat = _library.GetMaterials().AddNew();

                if (ReadMaterial.DoReadMaterial(mat, item.Source, item.Name))
                {
                    DependencyManager.ResetDependency(mat, null);
                    // Trimming here decides the name later cache lookups in LoadMaterial(name,
                    // source) must match.
                    mat.DisplayName = item.Name.Trim();

                    return mat;
                }
                else
                {
                    // Removing the failed entry keeps half-read materials out of the cache, so a
                    // later call will try the read again.
                    _library.GetMaterials().Remove(mat);
                    return null;
                }
            }
        }

        /// <summary>
        /// Format is ignored because Equals ignores it. Hidden records also count, so this can
        /// return true for an item that IsItemFavorite reports as absent.
        /// </summary>
        public bool HasItem(string source, string format, string name, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                ItemRecord checker = new ItemRecord(source, format, name, type);
                if (_items.Contains(checker))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True when some unhidden record in _items equals the target. The target itself need not
        /// be in the list, which is how GetDefaultPhysicAnalysisMaterials uses it.
        /// </summary>
        public bool IsItemVisible(ItemRecord targetItem)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (IsItemHidden(record))
                    {
                        continue;
                    }

                    if (record.Equals(targetItem))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Only material data objects are matched. For any other object the probe stays null,
        /// Equals(null) is false for every record, and the method returns null.
        /// </summary>
        internal ItemRecord GetItem(DataObject dataObject, string format)
        {
            lock (ClassLock)
            {
                ItemRecord i = null;
                if (dataObject is MaterialDataObject)
                {
                    MaterialDataObject mat = dataObject as MaterialDataObject;
                    i = new ItemRecord(mat.Source, format, mat.DisplayName, EngineeringDataType.EngineeringDataTypeMaterial);
                }

                foreach (ItemRecord record in _items)
                {
                    if (IsItemHidden(record))
                    {
                        continue;
                    }

                    if (record.Equals(i))
                    {
                        return record;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the Item associated with the specified macro to the given Engineering Data item.
        /// </summary>
        /// <param name="entity">The instance of an Engineering Data type that has been associated with a macro.</param>
        /// <returns>The instance of the Item in the current context that is associated with the specified Engineering Data item.</returns>
        public ItemRecord GetItem(DataReference entity)
        {
            lock (ClassLock)
            {
                if (entity == null)
                {
                    return null;
                }

                foreach (ItemRecord record in _items)
                {
                    // Matches on the linked data reference using ==, and skips hidden records.
                    if (record.AssociatedItem == entity && !IsItemHidden(record))
                    {
                        return record;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the Item associated with the specified macro to the given Engineering Data item.
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="format">Format</param>
        /// <param name="name">Name</param>
        /// <param name="type">Engineering Data Type</param>
        /// <returns>The instance of the Item in the current context that is does not exist in installed library.</returns>
        public ItemRecord GetItem(string source, string format, string name, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                // Probe record used only for its Equals key; the format argument has no effect on
                // the match. The first visible equal record is returned, and LoadItem depends on
                // this to detect entries already loaded.
                ItemRecord itemRecordToBeFound = new ItemRecord(source, format, name, type);

                foreach (ItemRecord record in _items)
                {
                    if (IsItemHidden(record))
                    {
                        continue;
                    }

                    if (record.Equals(itemRecordToBeFound))
                    {
                        return record;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds a material data object as a user favorite. Returns null when the object is not a
        /// material, or when an equal record already exists, hidden or not.
        /// </summary>
        internal ItemRecord AddItem(DataObject dataObject, string format)
        {
            lock (ClassLock)
            {
                ItemRecord i = null;
                if (dataObject is MaterialDataObject)
                {
                    MaterialDataObject mat = dataObject as MaterialDataObject;
                    i = new ItemRecord(mat.Source, format, mat.DisplayName, EngineeringDataType.EngineeringDataTypeMaterial);
                    i.IsUserItem = true;
                }

                if (i != null)
                {
                    // Contains uses Equals, so an existing global record with the same source,
                    // name and type also blocks the add.
                    if (_items.Contains(i))
                    {
                        return null;
                    }

                    _items.Add(i);
                    // Clearing Populated on the container and raising _dirty marks both the
                    // session container and the preference trees as out of date.
                    _container.Populated = false;
                    _dirty = true;
                }

                return i;
            }
        }

        /// <summary>
        /// Adds a user favorite by key. If an equal user record exists, that record is returned and
        /// nothing changes. If an equal global record exists, it is hidden once and a new user
        /// record is appended that replaces it in every visible query.
        /// </summary>
        public ItemRecord AddItem(string source, string format, string name, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                ItemRecord newDisFavorited = new ItemRecord(source, format, name, type);
                newDisFavorited.IsUserItem = true;

                foreach (ItemRecord record in _items)
                {
                    if (record.Equals(newDisFavorited))
                    {
                        // Returning early prevents two user records with the same key.
                        if (record.IsUserItem)
                        {
                            return record;
                        }

                        // The check keeps the global record from being listed twice in
                        // _hiddenByUserItems.
                        if (_hiddenByUserItems.Contains(record))
                        {
                            break;
                        }
                        else
                        {
                            _hiddenByUserItems.Add(record);
                            break;
                        }
                    }
                }

                // The new record is dirty because IsUserItem was assigned, so the next Save(true)
                // writes the user tree even though _dirty is not raised here.
                _items.Add(newDisFavorited);
                _container.Populated = false;
                return newDisFavorited;
            }
        }

        /// <summary>
        /// Removes the first visible favorite of the type whose source and display name match. A
        /// global record is hidden rather than deleted, while a user record is taken out of _items.
        /// </summary>
        public void RemoveItem(string source, string name, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (record.ItemType != type)
                    {
                        continue;
                    }

                    if (IsItemHidden(record))
                    {
                        continue;
                    }

                    if (record.Source == source)
                    {
                        // Compares DisplayName, not the source name used by Equals, so a record
                        // renamed for display is removed by its shown name.
                        if (record.DisplayName == name)
                        {
                            // Global entries cannot be deleted from the global tree here. Hiding
                            // them puts them in _hiddenByUserItems, and Save(true) later writes
                            // them as onlyhidingglobal user entries.
                            if (!record.IsUserItem)
                            {
                                _hiddenByUserItems.Add(record);
                            }
                            else
                            {
                                // Removes the first user record equal to the match. Since the
                                // match is itself a user record in _items, that is normally the
                                // match itself.
                                for (int i = 0; i < _items.Count; i++)
                                {
                                    if (_items[i].IsUserItem)
                                    {
                                        if (record.Equals(_items[i]))
                                        {
                                            _items.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                            }

                            _dirty = true;
                            _container.Populated = false;
                            // Leaving the foreach right away matters: _items may have just
                            // changed, and advancing its enumerator would throw
                            // InvalidOperationException.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the favorite linked to a data object and then deletes that object from the
        /// session container. The link is cleared first so the record no longer resolves to the
        /// data object. A global record is hidden, while a user record is removed from _items.
        /// </summary>
        public void RemoveItem(IProtectedContext context, DataReference entity)
        {
            lock (ClassLock)
            {
                ItemRecord record = GetItem(entity);
                if (record != null)
                {
                    DataReference old = null;
                    // The old reference is saved before the link is cleared, so the data object
                    // can still be found and deleted below.
                    if (!record.IsUserItem)
                    {
                        old = record.AssociatedItem;
                        record.AssociatedItem = null;

                        _hiddenByUserItems.Add(record);
                    }
                    else
                    {
                        for (int i = 0; i < _items.Count; i++)
                        {
                            if (_items[i].IsUserItem)
                            {
                                if (record.Equals(_items[i]))
                                {
                                    old = record.AssociatedItem;
                                    record.AssociatedItem = null;

                                    _items.RemoveAt(i);
                                    break;
                                }
                            }

                        }
                    }

                    // Deletion runs only if the reference is still alive and binds to a material
                    // data object; otherwise only the favorite lists change.
                    if (old != null && old.IsAlive)
                    {
                        MaterialDataObject dao = context.Project.TryBind<MaterialDataObject>(old);
                        if (dao != null)
                        {
                            _container.DeleteDataObject(dao);
                        }
                    }

                    _dirty = true;
                    _container.Populated = false;
                }
            }
        }

        /// <summary>
        /// User records are never hidden. A global record is hidden when an equal record, which may
        /// be a user record, is in _hiddenByUserItems.
        /// </summary>
        protected bool IsItemHidden(ItemRecord item)
        {
            lock (ClassLock)
            {
                return !item.IsUserItem && _hiddenByUserItems.Contains(item);
            }
        }

        /// <summary>
        /// Matches on display name, like RemoveItem, and ignores hidden records.
        /// </summary>
        public bool IsItemFavorite(string source, string name, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                foreach (ItemRecord record in _items)
                {
                    if (record.Source == source && record.DisplayName == name && record.ItemType == type && !IsItemHidden(record))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Does nothing before the first Initialize. Otherwise it clears every data object from the
        /// container under its write lock, then rebuilds all favorite state from preferences.
        /// </summary>
        public void ResetManager(IFullContext context)
        {
            if (_container == null)
            {
                return;
            }

            lock (ClassLock)
            {
                // Both the deletion and the rebuild happen under the container write lock. No
                // other writer can see the container empty before Initialize refills the lists.
                using (LockHelper.ContainerWriteLock(context, _container.ContainerReference))
                {
                    _container.DeleteDataObjects(new List<DataObject>(_container.GetAllDataObjects()));
                    Initialize(context);
                }

                // Set after the write lock is released, so the emptied container is reported as
                // not populated.
                _container._isPopulated = false;
            }
        }

        /// <summary>
        /// Rebuilds the item list, the hidden list and the material library from the preferences,
        /// and keeps the existing container while its reference is alive. Ends with _dirty false,
        /// even though the loaded records are individually dirty.
        /// </summary>
        public void Initialize(IFullContext context)
        {
            lock (ClassLock)
            {
                _items = new List<ItemRecord>();
                _hiddenByUserItems = new List<ItemRecord>();
                _library = new Melmedex.EngineeringData.Library.Library();

                // A new container is created and registered with the project only on the first
                // call or after the old one has died. That way repeated resets reuse one session
                // container.
                if (_container == null || _container.ContainerReference.IsAlive == false)
                {
                    _container = new EDContainer("ignore:Engineering Data Favorite Items Container");
                    context.Project.AddSessionContainer("EngineeringDataFavoriteItems", _container, "EngineeringDataFavoriteItems", "EngineeringDataFavoriteItems");
                }

                // The global pass must run first. The user pass in LoadItem can then find the
                // global records it overrides and hide them.
                Initialize(false);
                InitializePhysicAnalysis(context, false);
                Initialize(true);
                InitializePhysicAnalysis(context, true);
                _dirty = false;
            }
        }

        /// <summary>
        /// Reads the Favorite section of one preference tree and turns each element that has name
        /// and source attributes into a record through LoadItem. The global pass reads the
        /// preferred-language query root, and the user pass reads the user root. A missing root or
        /// section adds nothing.
        /// </summary>
        private void Initialize(bool userItems)
        {
            lock (ClassLock)
            {
                XmlNode nodeUserConfig = userItems ? Preference.Instance.UserConfigureRoot : Preference.Instance.GetPreferredLanguageQueryConfigureRoot();
                if (nodeUserConfig == null)
                {
                    return;
                }

                XmlNode nodeFavorites = nodeUserConfig.SelectSingleNode("Favorite");
                if (nodeFavorites == null)
                {
                    return;
                }

                // Child elements other than Material, Load or BeamSection produce no record and
                // are skipped.
                foreach (XmlNode node in nodeFavorites.ChildNodes)
                {
                    if (node.Attributes["name"] != null && node.Attributes["source"] != null)
                    {
                        string fileFormat = string.Empty;
                        if (node.Attributes["format"] != null)
                        {
                            fileFormat = node.Attributes["format"].Value;
                        }

                        ItemRecord itemRecord = null;
                        string separator = System.IO.Path.DirectorySeparatorChar.ToString();
                        string samplesDir = ".." + separator + ".." + separator + "Samples";
                        string fileURI = node.Attributes["source"].Value;
                        
                        // An empty source attribute is left as is and still loaded. Any other
                        // value that is not a valid data source path is resolved against
                        // ../../Samples and turned into a local-file source string, so a relative
                        // path like lib.xml becomes a disk source.
                        if (!string.IsNullOrEmpty(fileURI))
                        {
                            //IsValidDataSourcePath functions will check whether the string passed is valid data source path or not. It will eliminate the relative path scenario.
                            if (DataProviderManager.IsValidDataSourcePath(fileURI))
                            {
                                if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(fileURI))
                                {
                                    //If the string is pointing to disk provider and if disk provider has not registered, then check and add the disk provider.
                                    DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(fileURI);
                                }
                            }
                            else
                            {
                                //This is a relative path or it may be some other string which is not absolute and well formed.
                                fileURI = Util.CheckRelativeFilePath(fileURI, samplesDir);
                                fileURI = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(fileURI, true);
                            }
                        }

                        string name = node.Attributes["name"].Value;
                        // Element names match what CreateItemNode writes: the enum name without
                        // its EngineeringDataType prefix.
                        if (node.Name == "Material")
                        {
                            itemRecord = LoadItem(fileURI, fileFormat, name, node, EngineeringDataType.EngineeringDataTypeMaterial, userItems);
                        }
                        else if (node.Name == "Load")
                        {
                            itemRecord = LoadItem(fileURI, fileFormat, name, node, EngineeringDataType.EngineeringDataTypeLoad, userItems);
                        }
                        else if (node.Name == "BeamSection")
                        {
                            itemRecord = LoadItem(fileURI, fileFormat, name, node, EngineeringDataType.EngineeringDataTypeBeamSection, userItems);
                        }



                        if (itemRecord != null)
                        {
                            // Skips flag parsing for a record LoadItem returned already hidden,
                            // such as a global record that a user onlyhidingglobal entry has just
                            // hidden.
                            if (IsItemHidden(itemRecord))
                            {
                                continue;
                            }

                            // Flags are applied only when the attribute is present. A value that
                            // fails to parse sets false, and bool.TryParse ignores case, so the
                            // "True" written by CreateItemNode reads back as true.
                            if (node.Attributes["isdefault"] != null)
                            {
                                bool theBool = false;
                                bool.TryParse(node.Attributes["isdefault"].Value.ToString(), out theBool);
                                itemRecord.IsDefault = theBool;
                            }

                            if (node.Attributes["IsDefaultSolid"] != null)
                            {
                                bool theBool = false;
                                bool.TryParse(node.Attributes["IsDefaultSolid"].Value.ToString(), out theBool);
                                itemRecord.IsDefaultSolid = theBool;
                            }

                            if (node.Attributes["IsDefaultFluid"] != null)
                            {
                                bool theBool = false;
                                bool.TryParse(node.Attributes["IsDefaultFluid"].Value.ToString(), out theBool);
                                itemRecord.IsDefaultFluid = theBool;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the FavoritePhysicAnalysis section: each child names a physic and an analysis, and
        /// its Material children become default materials for that pair. Load or BeamSection
        /// children throw NotSupportedException, which leaves Initialize partway through.
        /// </summary>
        private void InitializePhysicAnalysis(IQueryContext contextToQuery, bool userItems)
        {
            lock (ClassLock)
            {
                XmlNode nodeUserConfig = userItems ? Preference.Instance.UserConfigureRoot : Preference.Instance.GetPreferredLanguageQueryConfigureRoot();
                if (nodeUserConfig == null)
                {
                    return;
                }

                XmlNode nodeFavorites = nodeUserConfig.SelectSingleNode("FavoritePhysicAnalysis");
                if (nodeFavorites == null)
                {
                    return;
                }

                foreach (XmlNode node in nodeFavorites.ChildNodes)
                {
                    if (node.Attributes["physic"] != null && node.Attributes["analysis"] != null)
                    {
                        XmlAttribute physicAttr = node.Attributes["physic"];
                        XmlAttribute analysisAttr = node.Attributes["analysis"];

                        // Key for _defaultPhysicAnalysisRecords, for example ("Structural",
                        // "Static") built from the two attributes.
                        Tuple<string, string> analysis = new Tuple<string, string>(physicAttr.Value, analysisAttr.Value);

                        foreach (XmlNode subNode in node.ChildNodes)
                        {
                            if (subNode.Attributes["name"] != null && subNode.Attributes["source"] != null)
                            {
                                string fileFormat = string.Empty;
                                if (subNode.Attributes["format"] != null)
                                {
                                    fileFormat = subNode.Attributes["format"].Value;
                                }

                                string separator = System.IO.Path.DirectorySeparatorChar.ToString();

                                //Request preferred language for the user so that highest priority locale is added before searching 
                                try
                                {
                                    // Runs once per child entry before its path is resolved. Any
                                    // failure is swallowed so one failed query does not stop
                                    // loading.
                                    GetPreferredLanguageQuery.InvokeAndWait(contextToQuery);
                                }
                                catch (Exception)
                                {
                                }

                                string samplesDir = ".." + separator + ".." + separator + "Samples";

                                string fileURI = subNode.Attributes["source"].Value;

                                if (!string.IsNullOrEmpty(fileURI))
                                {
                                    //IsValidDataSourcePath functions will check whether the string passed is valid data source path or not. It will eliminate the relative path scenario.
                                    if (DataProviderManager.IsValidDataSourcePath(fileURI))
                                    {
                                        if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(fileURI))
                                        {
                                            //If the string is pointing to disk provider and if disk provider has not registered, then check and add the disk provider.
                                            DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(fileURI);
                                        }
                                    }
                                    else
                                    {
                                        //This is a relative path or it may be some other string which is not absolute and well formed.
                                        fileURI = Util.CheckRelativeFilePath(fileURI, samplesDir);
                                        fileURI = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(fileURI, true);
                                    }
                                }

                                string name = subNode.Attributes["name"].Value;
                                if (subNode.Name == "Material")
                                {
                                    LoadPhysicAnalysisItem(analysis, fileURI, fileFormat, name, subNode, EngineeringDataType.EngineeringDataTypeMaterial, userItems);
                                }
                                else if (subNode.Name == "Load")
                                {
                                    // The exception is not caught here or in Initialize, so it
                                    // reaches the caller with the lock released by the lock
                                    // statement.
                                    throw new NotSupportedException("Load items are not supported as physics analysis favorites.");
                                }
                                else if (subNode.Name == "BeamSection")
                                {
                                    throw new NotSupportedException("Beam section items are not supported as physics analysis favorites.");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a record to the pair's list, creating the list on first use, unless an equal
        /// record is already there. The newly built record is returned even when it was not stored.
        /// </summary>
        private ItemRecord LoadPhysicAnalysisItem(Tuple<string, string> physicAnalysis, string fileURI, string format, string name, XmlNode node, EngineeringDataType type, bool userItems)
        {
            lock (ClassLock)
            {
                if (!_defaultPhysicAnalysisRecords.ContainsKey(physicAnalysis))
                {
                    _defaultPhysicAnalysisRecords[physicAnalysis] = new List<ItemRecord>();
                }

                ItemRecord newItemRecord = new ItemRecord(fileURI, format, name, type);
                // Equality ignores format, so the same material from the global and user trees is
                // listed once, with the global entry kept.
                if (!_defaultPhysicAnalysisRecords[physicAnalysis].Contains(newItemRecord))
                {
                    _defaultPhysicAnalysisRecords[physicAnalysis].Add(newItemRecord);
                }

                return newItemRecord;
            }
        }

        /// <summary>
        /// Adds one preference entry to the lists and returns the record the caller should apply
        /// default flags to. If a visible equal record already exists, it is reused. A user entry
        /// that matches a global record hides that global record instead of being merged with it.
        /// </summary>
        private ItemRecord LoadItem(string fileURI, string format, string name, XmlNode node, EngineeringDataType type, bool userItems)
        {
            lock (ClassLock)
            {
                // Only visible records are found, so a global record already hidden by a user
                // entry is not returned here.
                ItemRecord newItemRecord = GetItem(fileURI, format, name, type);
                if (newItemRecord == null)
                {
                    newItemRecord = new ItemRecord(fileURI, format, name, type);
                    newItemRecord.IsUserItem = userItems;

                    // A new user entry always goes into _hiddenByUserItems. Because IsItemHidden
                    // never hides user records, this hides only equal global records. With
                    // onlyhidingglobal set, the entry hides without being listed as a favorite
                    // itself.
                    if (userItems)
                    {
                        bool onlyHidingGlobalMaterial = false;
                        if (node.Attributes["onlyhidingglobal"] != null)
                        {
                            bool.TryParse(node.Attributes["onlyhidingglobal"].Value.ToString(), out onlyHidingGlobalMaterial);
                        }

                        // A record read from the global pass with no existing match is simply
                        // listed; user state cannot exist yet because the global pass runs first.
                        _hiddenByUserItems.Add(newItemRecord);
                        if (!onlyHidingGlobalMaterial)
                        {
                            _items.Add(newItemRecord);
                        }
                    }
                    else
                    {
                        _items.Add(newItemRecord);
                    }
                }
                else if(newItemRecord.IsUserItem != userItems && !newItemRecord.IsUserItem)
                {
                    // Reached when the existing visible record is global and the entry comes from
                    // the user tree. The global record is hidden, and unless onlyhidingglobal is
                    // set, a separate user record with the same key replaces it.
                    _hiddenByUserItems.Add(newItemRecord);

                    bool onlyHidingGlobalMaterial = false;
                    if (node.Attributes["onlyhidingglobal"] != null)
                    {
                        bool.TryParse(node.Attributes["onlyhidingglobal"].Value.ToString(), out onlyHidingGlobalMaterial);
                    }

                    // With onlyhidingglobal true, the hidden global record is returned, so
                    // Initialize skips flag parsing for it.
                    if (!onlyHidingGlobalMaterial)
                    {
                        newItemRecord = new ItemRecord(fileURI, format, name, type);
                        newItemRecord.IsUserItem = userItems;
                        _items.Add(newItemRecord);
                    }
                }

                // The return value can be a record that is not in _items, such as a new user entry
                // marked onlyhidingglobal.
                return newItemRecord;
            }
        }

        /// <summary>
        /// Writes the global tree and then the user tree, and clears the manager flag only after
        /// both passes. The user pass needs the flag to still be set after the global one.
        /// </summary>
        internal void Save()
        {
            lock (ClassLock)
            {
                Save(false);
                Save(true);
                _dirty = false;
            }
        }

        /// <summary>
        /// Rewrites one tree's Favorite section, or returns early when neither the manager nor any
        /// record of that kind is dirty. The global pass writes to ConfigureRoot, while Initialize
        /// reads global entries from the preferred-language query root.
        /// </summary>
        private void Save(bool userItems)
        {
            lock (ClassLock)
            {
                // The manager flag forces a write of both trees, for example after a global item
                // is hidden. That change touches no user record.
                bool isDirty = _dirty;
                if (!isDirty)
                {
                    foreach (ItemRecord record in _items)
                    {
                        if (record.IsUserItem == userItems)
                        {
                            if (record.Dirty)
                            {
                                isDirty = true;
                                break;
                            }
                        }
                    }

                    if (!isDirty)
                    {
                        return;
                    }
                }

                XmlNode nodeConfig = userItems ? Preference.Instance.UserConfigureRoot : Preference.Instance.ConfigureRoot;
                XmlNode nodeFavorites = nodeConfig.SelectSingleNode("Favorite");
                if (nodeFavorites == null)
                {
                    // A missing Favorite element is created. If the root has no owner document, as
                    // happens when the root is itself an XmlDocument, nothing is written.
                    if (nodeConfig.OwnerDocument != null)
                    {
                        nodeFavorites = nodeConfig.OwnerDocument.CreateElement("Favorite");
                        nodeConfig.AppendChild(nodeFavorites);
                    }
                    else
                    {
                        return;
                    }
                }

                // RemoveAll drops every child and attribute. The section is then rebuilt in type
                // order: materials, then loads, then beam sections.
                nodeFavorites.RemoveAll();

                saveItemsByType(userItems, nodeFavorites, EngineeringDataType.EngineeringDataTypeMaterial);
                saveItemsByType(userItems, nodeFavorites, EngineeringDataType.EngineeringDataTypeLoad);
                saveItemsByType(userItems, nodeFavorites, EngineeringDataType.EngineeringDataTypeBeamSection);
            }
        }

        /// <summary>
        /// Appends one element per record of the given kind and type. For the user tree it then
        /// also writes the remaining hidden records of that type, each marked onlyhidingglobal.
        /// That marker lets the next load hide the global entry without listing a user favorite.
        /// </summary>
        protected void saveItemsByType(bool savingUserItem, XmlNode nodeFavorites, EngineeringDataType type)
        {
            lock (ClassLock)
            {
                XmlDocument doc = nodeFavorites.OwnerDocument;
                if (doc == null)
                {
                    return;
                }

                foreach (ItemRecord record in _items)
                {
                    if (record.IsUserItem == savingUserItem && record.ItemType == type)
                    {
                        XmlNode newFavNode = CreateItemNode(record, doc);
                        if (newFavNode != null)
                        {
                            nodeFavorites.AppendChild(newFavNode);
                            // Each user record is removed from the hidden list by reference right
                            // after it is written. It would otherwise be written a second time
                            // below as a hide-only entry, and the removal keeps other equal
                            // records in the list.
                            if (savingUserItem && _hiddenByUserItems.Contains(record))
                            {
                                _hiddenByUserItems.RemoveAll(hidden => ReferenceEquals(hidden, record));
                            }
                        }
                    }
                }

                // Only the user tree records hides; global records are never written with the
                // onlyhidingglobal marker.
                if (savingUserItem)
                {
                    foreach (ItemRecord record in _hiddenByUserItems)
                    {
                        if (record.ItemType == type)
                        {
                            XmlNode newFavNode = CreateItemNode(record, doc);
                            if (newFavNode != null)
                            {
                                XmlAttribute attrOnlyHidingGlobalMaterial = doc.CreateAttribute("onlyhidingglobal");
                                attrOnlyHidingGlobalMaterial.Value = true.ToString();
                                newFavNode.Attributes.Append(attrOnlyHidingGlobalMaterial);

                                nodeFavorites.AppendChild(newFavNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one preference element. Name, source and format are always written, even when
        /// empty. The three default flags are written only when true, using the attribute names
        /// Initialize reads. For example, a solid default material becomes a Material element with
        /// IsDefaultSolid="True".
        /// </summary>
        private XmlNode CreateItemNode(ItemRecord item, XmlDocument doc)
        {
            lock (ClassLock)
            {
                // The element name is the type's enum name without its common prefix, as loading expects.
                XmlNode newFavNode = doc.CreateElement(item.ItemType.ToString().Replace("EngineeringDataType", string.Empty));
                XmlAttribute attr = doc.CreateAttribute("name");
                attr.Value = item.Name;
                newFavNode.Attributes.Append(attr);

                attr = doc.CreateAttribute("source");
                attr.Value = item.Source;
                newFavNode.Attributes.Append(attr);

                // SourceFormat comes from the constructor and has no setter, so it keeps whatever
                // format the record was created or loaded with.
                attr = doc.CreateAttribute("format");
                attr.Value = item.SourceFormat;
                newFavNode.Attributes.Append(attr);

                // False flags are omitted rather than written as False. Initialize leaves a
                // missing attribute at the record's default of false.
                if (item.IsDefault)
                {
                    attr = doc.CreateAttribute("isdefault");
                    attr.Value = true.ToString();
                    newFavNode.Attributes.Append(attr);
                }

                if (item.IsDefaultSolid)
                {
                    attr = doc.CreateAttribute("IsDefaultSolid");
                    attr.Value = true.ToString();
                    newFavNode.Attributes.Append(attr);
                }

                if (item.IsDefaultFluid)
                {
                    attr = doc.CreateAttribute("IsDefaultFluid");
                    attr.Value = true.ToString();
                    newFavNode.Attributes.Append(attr);
                }
                return newFavNode;
            }
        }
    }
}
