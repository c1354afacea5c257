/*
 * Keeps one process-wide registry of engineering-data library records and keeps it in step with
 * preferences, the data provider manager, project files and project events. Non-CAD records live
 * in a dictionary keyed by data source string, where a user record can replace and hide a root
 * record that has the same source. CAD records sit in a separate list and carry a file reference
 * and an associated container. Initialize builds the registry from root preferences, then
 * data-provider libraries, then user preferences; later adds, removals and source changes set
 * Dirty, and SaveLibraryRecords writes the user records back into the user preference XML. Event
 * handlers mark records dirty on material changes, drop CAD records whose files go away, and
 * retarget CAD sources and containers, while CacheFiles before a save and RestoreCachedFiles after
 * it carry material sources over to the files' new locations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.EngineeringData.State;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Library;

namespace Melmedex.EngineeringData.Commands
{  
    /// <summary>
    /// Singleton, obtained through Instance. Field initializers give it empty collections, so every
    /// library list stays empty until Initialize has run.
    /// </summary>
    public class LibraryManager
    {
        /// <summary>
        /// Reports whether Instance has already created the manager, without creating it as a side
        /// effect.
        /// </summary>
        public static bool HasInstance
        {
            get
            {
                lock (_staticClassLock)
                {
                    return _manager != null;
                }
            }
        }

        public static LibraryManager Instance
        {
            get
            {
                // Lazy creation under the static lock, so threads racing on first access all get
                // the same object.
                lock (_staticClassLock)
                {
                    if (_manager == null)
                    {
                        _manager = new LibraryManager();
                    }
                    return _manager;
                }
            }
        }

        /// <summary>
        /// Records flagged as normal libraries, filtered from AllLibraries in the order it yields
        /// them.
        /// </summary>
        public IEnumerable<LibraryRecord> NormalLibraries
		{
            get
            {
                // Because this is an iterator, the lock is taken when enumeration starts and held
                // across every yield until the loop finishes or the enumerator is disposed; an
                // enumeration left undisposed keeps ClassLock held. The nested lock taken inside
                // AllLibraries succeeds because Monitor locks are reentrant on the same thread.
                lock (ClassLock)
                {
                    foreach (LibraryRecord record in AllLibraries)
                    {
                        if (record.IsNormalLibrary)
                        {
                            yield return record;
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// CAD records from AllLibraries; they come from the separate CAD list and so follow all
        /// dictionary records.
        /// </summary>
        public IEnumerable<LibraryRecord> CADLibraries
        {
            get
            {
                lock (ClassLock)
                {
                    foreach (LibraryRecord record in AllLibraries)
                    {
                        if (record.IsCADLibrary)
                        {
                            yield return record;
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// Filter over AllLibraries by IsDPMDefined, with the same iterator locking behavior as
        /// NormalLibraries.
        /// </summary>
        public IEnumerable<LibraryRecord> DPMDefinedOnlyLibraries
        {
            get
            {
                lock (ClassLock)
                {
                    foreach (LibraryRecord record in AllLibraries)
                    {
                        if (record.IsDPMDefined)
                        {
                            yield return record;
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// Records that currently report a loaded container; GetRecord(DataContainerReference)
        /// searches only this subset.
        /// </summary>
        public IEnumerable<LibraryRecord> LoadedLibraries
        {
            get
            {
                lock (ClassLock)
                {
                    foreach (LibraryRecord record in AllLibraries)
                    {
                        if (record.IsLoaded)
                        {
                            yield return record;
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// Every record not flagged deleted: dictionary values first, in the dictionary's
        /// unspecified enumeration order, then the CAD list in insertion order. Deleted user
        /// records stay in the dictionary as markers that hide a root record, and this filter is
        /// what keeps them out of every list built on top of it.
        /// </summary>
        public IEnumerable<LibraryRecord> AllLibraries
        {
            get
            {
                lock (ClassLock)
                {
                    foreach (LibraryRecord record in _libraryRecordDict.Values)
                    {
                        if (!record.IsDeleted)
                        {
                            yield return record;
                        }
                    }
                    foreach (LibraryRecord record2 in _cadRecords)
                    {
                        if (!record2.IsDeleted)
                        {
                            yield return record2;
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// Copies AllLibraries into a new list inside the lock, so the enumeration completes before
        /// the lock is released and changes to the returned list do not touch the registry; the
        /// order comes from LibraryRecordLoadIndexComparer.
        /// </summary>
        public List<LibraryRecord> AllLibrariesSorted
        {
            get
            {
                lock (ClassLock)
                {
                    List<LibraryRecord> sortedList = new List<LibraryRecord>(AllLibraries);
                    sortedList.Sort(new LibraryRecordLoadIndexComparer());
                    return sortedList;
                }
            }
        }

        /// <summary>
        /// Same snapshot-and-sort as AllLibrariesSorted, limited to normal libraries.
        /// </summary>
        public List<LibraryRecord> NormalLibrariesSorted
        {
            get
            {
                lock (ClassLock)
                {
                    List<LibraryRecord> sortedList = new List<LibraryRecord>(NormalLibraries);
                    sortedList.Sort(new LibraryRecordLoadIndexComparer());
                    return sortedList;
                }
            }
        }

        /// <summary>
        /// Backed by a static field. Initialize assigns it on every call made while a write context
        /// is current, even when the records are already loaded.
        /// </summary>
        public Project Project
        {
            get { return _project; }
            private set { _project = value; }
        }
        private static Project _project = null;

        /// <summary>
        /// Manager-level flag raised by every create, remove and source change;
        /// SaveLibraryRecords() does nothing while it is false. It is separate from each record's
        /// own Dirty flag, which HandleDataEvent sets.
        /// </summary>
        internal bool Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }

        /// <summary>
        /// Converts the data source to its string form and defers to the string overload, so both
        /// overloads key records the same way.
        /// </summary>
        public bool RecordExists(IDataSource dSource)
        {
            return RecordExists(DataProviderManager.CreateSourceString(dSource));
        }

        /// <summary>
        /// Looks the string up as a dictionary key first and falls back to a linear scan of the CAD
        /// list comparing DataSourceAsString. A record that exists but is flagged deleted reports
        /// false, which is how a hidden root reads as absent. Null or empty strings throw
        /// ArgumentNullException.
        /// </summary>
        public bool RecordExists(string dSourceStr)
        {
            if (String.IsNullOrEmpty(dSourceStr))
            {
                throw new ArgumentNullException("dSourceStr can not be null");
            }

            if (!_libraryRecordDict.ContainsKey(dSourceStr))
            {
                foreach (LibraryRecord curRecord in _cadRecords)
                {
                    if (dSourceStr == curRecord.DataSourceAsString)
                    {
                        return !curRecord.IsDeleted;
                    }
                }

                return false;
            }
            else
            {
                return !_libraryRecordDict[dSourceStr].IsDeleted;
            }
        }

        /// <summary>
        /// True only when this record object itself is among the non-deleted records, compared with
        /// ==. A root record that has been wrapped by a user record is no longer in the dictionary,
        /// so it no longer counts.
        /// </summary>
        public bool RecordExists(LibraryRecord record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record can not be null");
            }
            lock (ClassLock)
            {
                foreach (LibraryRecord r in AllLibraries)
                {
                    if (record == r)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Matches by file reference across all non-deleted records with ==, returning on the first
        /// hit.
        /// </summary>
        public bool RecordExists(DataReference fileReference)
        {
            if (fileReference == null)
            {
                throw new ArgumentNullException("fileReference can not be null");
            }
            lock (ClassLock)
            {
                foreach (LibraryRecord r in AllLibraries)
                {
                    if (r.FileReference == fileReference)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same two-step lookup as RecordExists(string), returning the record, or null for unknown
        /// and deleted sources. A null string goes straight to Dictionary.ContainsKey, which throws
        /// ArgumentNullException.
        /// </summary>
        public LibraryRecord GetRecord(string dSourceStr)
        {
            lock (ClassLock)
            {
                LibraryRecord record = null;

                if (!_libraryRecordDict.ContainsKey(dSourceStr))
                {
                    foreach (LibraryRecord curRecord in _cadRecords)
                    {
                        if (dSourceStr == curRecord.DataSourceAsString)
                        {
                            record = curRecord;
                            break;
                        }
                    }
                }
                else
                {
                    record = _libraryRecordDict[dSourceStr];
                }

                if (record == null || record.IsDeleted)
                {
                    return null;
                }
                return record;
            }
        }

        /// <summary>
        /// Checks the dictionary values before the CAD list and takes the first match; if that
        /// match is flagged deleted the result is null, even when a later record carries the same
        /// file reference.
        /// </summary>
        public LibraryRecord GetRecord(DataReference fileReference)
        {
            lock (ClassLock)
            {
                LibraryRecord record = _libraryRecordDict.Values.FirstOrDefault((libraryRecord) => libraryRecord.FileReference == fileReference) ??
                    _cadRecords.FirstOrDefault((cadRecord) => cadRecord.FileReference == fileReference);
                if (record == null || record.IsDeleted)
                { return null; }
                return record;
            }
        }

        /// <summary>
        /// Throws on a null source, then resolves through the string lookup.
        /// </summary>
        public LibraryRecord GetRecord(IDataSource dSource)
        {
            if (dSource == null)
            {
                throw new ArgumentNullException("dSource can not be null");
            }

            return GetRecord(DataProviderManager.CreateSourceString(dSource));
        }

        /// <summary>
        /// Linear search by container identity over all non-deleted records, returning null when
        /// none matches; the indexer below uses this overload.
        /// </summary>
        public LibraryRecord GetRecord(EDContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container can not be null");
            }
            lock (ClassLock)
            {
                foreach (LibraryRecord r in AllLibraries)
                {
                    if (r.Container == container)
                    {
                        return r;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Searches only loaded records, comparing each record's container reference, so a record
        /// whose container is not loaded yields null. HandleDataEvent and Remove(context,
        /// DataContainerReference) rely on this lookup.
        /// </summary>
        public LibraryRecord GetRecord(DataContainerReference container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container can not be null");
            }
            lock (ClassLock)
            {
                foreach (LibraryRecord r in LoadedLibraries)
                {
                    if (r.Container.ContainerReference == container)
                    {
                        return r;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Being an iterator, this method runs nothing, the null check included, until the caller
        /// starts enumerating; the lock is then held for the whole enumeration. Callers in this
        /// class copy the results into a list at once.
        /// </summary>
        public IEnumerable<LibraryRecord> GetCADLibrariesByAssociatedContainer(DataContainerReference container)
        {
            if (container == null)
			{
				throw new ArgumentNullException("Container can not be null");
			}
			
			lock (ClassLock)
			{
                foreach (LibraryRecord r in CADLibraries)
                {
                    if (r.AssociatedContainer == container)
                    {
                        yield return r;
                    }
                }
            }
        }

        public LibraryRecord this[EDContainer container]
        {
            get { return GetRecord(container); }
        }

        /// <summary>
        /// Unloads and removes the loaded record for this container; when none is found it returns
        /// without error after calling the debug assertion helper.
        /// </summary>
        public void Remove(IFullContext context, DataContainerReference container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("Container can not be null");
            }
            lock (ClassLock)
            {
                LibraryRecord record = GetRecord(container);

                if (record == null)
                {
                    DebugAssertHelper.Assert(true, "Specified library is not found.");
                    return;
                }

                RemoveRecord(context, record);
            }
        }

        /// <summary>
        /// Same as the overload above, but finds the record by EDContainer among all non-deleted
        /// records, loaded or not.
        /// </summary>
        public void Remove(IFullContext context, EDContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("Container can not be null");
            }
            lock (ClassLock)
            {
                LibraryRecord record = GetRecord(container);
                if (record == null)
                {
                    DebugAssertHelper.Assert(true, "Specified library is not found.");
                    return;
                }

                RemoveRecord(context, record);
            }
        }

        /// <summary>
        /// Resolves through RecordExists and GetRecord, so a deleted or unknown source returns
        /// quietly while a null or empty string throws.
        /// </summary>
        public void Remove(IFullContext context, string dSourceStr)
        {
            lock (ClassLock)
            {
                if (!RecordExists(dSourceStr))
                {
                    DebugAssertHelper.Assert(true, "Specified library is not found.");
                    return;
                }

                RemoveRecord(context, GetRecord(dSourceStr));
            }
        }

        public void Remove(IFullContext context, IDataSource dSource)
        {
            if (dSource == null)
            {
                throw new ArgumentNullException("Data Source can not be null");
            }

            Remove(context, DataProviderManager.CreateSourceString(dSource));
        }

        /// <summary>
        /// Unlike the other overloads, an unregistered record throws instead of returning quietly;
        /// ClassLock is taken only inside RemoveRecord for the bookkeeping step.
        /// </summary>
        public void Remove(IFullContext context, LibraryRecord record)
        {
            if (!RecordExists(record))
            {
                throw new Exception("Unknown library record");
            }
            RemoveRecord(context, record);
        }

        /// <summary>
        /// Moves a non-CAD record to a new source string and returns the replacement, which callers
        /// must use from then on. The record must be registered, the new source must not belong to
        /// a non-deleted record, and CAD records are refused.
        /// </summary>
        public LibraryRecord ChangeRecordSource(IQueryContext context, LibraryRecord libraryRecord, string newDataSourceStr)
        {
            if (!RecordExists(libraryRecord))
            {
                throw new Exception("LibraryRecord is not registered with the LibraryManager");
            }
            if (RecordExists(newDataSourceStr))
            {
                throw new Exception("A record with the specific data source string already exists.  dSourceStr = " + newDataSourceStr);
            }
            if (libraryRecord.IsCADLibrary)
            {
                throw new Exception("Can't change the source of a CAD Library");
            }

            LibraryRecord newRecord = null;
            // A user record that hides a root becomes a deleted marker under its old key, so the
            // root stays hidden after the move; a plain user record simply gives up its old key.
            if (libraryRecord.RecordType == LibraryRecordType.User)
            {
                if (libraryRecord.HidesRecord)
                {
                    newRecord = new LibraryRecord(libraryRecord, null, newDataSourceStr, LibraryRecordType.User);
                    libraryRecord.ChangeToDeleted();
                }
                else
                {
                    newRecord = new LibraryRecord(libraryRecord, null, newDataSourceStr, LibraryRecordType.User);
                    _libraryRecordDict.Remove(libraryRecord.DataSourceAsString);
                }
            }
            else
            {
                // Root record: a deleted user record built on the root takes the old key, keeping
                // the root's display name, description and load index, and the new user record is
                // built on that marker. Example: moving root "A" to "B" leaves dict["A"] as a
                // deleted marker hiding root A and dict["B"] as the new normal user record, so
                // AllLibraries lists only B.
                LibraryRecord policyRecord = new LibraryRecord(this, libraryRecord, libraryRecord.DataSourceAsString, LibraryLevel.Deleted, LibraryRecordType.User, libraryRecord.DisplayName, libraryRecord.Description, libraryRecord.LoadIndex);
                _libraryRecordDict[libraryRecord.DataSourceAsString] = policyRecord;

                newRecord = new LibraryRecord(policyRecord, null, newDataSourceStr, LibraryLevel.Normal, LibraryRecordType.User);
            }
            Dirty = true;
            if (newRecord != null)
            {
                _libraryRecordDict.Add(newRecord.DataSourceAsString, newRecord);
            }
            return newRecord;
        }

        /// <summary>
        /// Returns the record callers should keep. CAD records come back unchanged, and user
        /// records are renamed in place and returned. A root record gets a new user record that
        /// hides it. Null or empty names throw.
        /// </summary>
        public LibraryRecord ChangeRecordDisplayName(IQueryContext context, LibraryRecord libraryRecord, string newDisplayName)
        {
            lock (ClassLock)
            {
                if (!RecordExists(libraryRecord))
                {
                    throw new Exception("LibraryRecord is not registered with the LibraryManager");
                }
                if (String.IsNullOrEmpty(newDisplayName))
                {
                    throw new ArgumentNullException("Display name can not be null or empty");
                }
                if (libraryRecord.IsCADLibrary)
                {
                    return libraryRecord;
                }

                LibraryRecord newRecord = libraryRecord;
                if (libraryRecord.IsUserRecord)
                {
                    libraryRecord.ChangeDisplayName(newDisplayName);
                }
                else
                {
                    // For a root record, CreateNewRecord finds a non-user entry under the same key
                    // and wraps it in a new normal user record that keeps the root's load index,
                    // so the sorted order does not move.
                    newRecord = this.CreateNewRecord(libraryRecord.DataSourceAsString, LibraryLevel.Normal, LibraryRecordType.User, newDisplayName, libraryRecord.Description);
                }

                return newRecord;
            }
        }

        /// <summary>
        /// Same pattern as ChangeRecordDisplayName, except that a null or empty description is
        /// accepted.
        /// </summary>
        public LibraryRecord ChangeRecordDescription(IQueryContext context, LibraryRecord libraryRecord, string newDescription)
        {
            lock (ClassLock)
            {
                if (!RecordExists(libraryRecord))
                {
                    throw new Exception("LibraryRecord is not registered with the LibraryManager");
                }
                if (libraryRecord.IsCADLibrary)
                {
                    return libraryRecord;
                }
                LibraryRecord newRecord = libraryRecord;
                if (libraryRecord.IsUserRecord)
                {
                    libraryRecord.ChangeDescription(newDescription);
                }
                else
                {
                    newRecord = this.CreateNewRecord(libraryRecord.DataSourceAsString, LibraryLevel.Normal, LibraryRecordType.User, libraryRecord.DisplayName, newDescription);
                }
                return newRecord;
            }
        }

        /// <summary>
        /// Writes only user records, and only when something has changed since Initialize; this
        /// public entry point never writes root records.
        /// </summary>
        public void SaveLibraryRecords()
        {
            if (!Dirty)
            {
                return;
            }
            SaveLibraryRecords(LibraryRecordType.User);
        }

        /// <summary>
        /// Full reload: unloads and drops every record while holding the graphing and curve-fit
        /// container write locks, then clears the initialized flag and reruns Initialize against
        /// the current preferences. Deleted markers that RemoveRecord creates along the way are
        /// discarded by the clear inside RemoveAllRecordsForInitialize.
        /// </summary>
        public void ResetManager(IFullContext context)
        {
            lock (ClassLock)
            {
                using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                {
                    RemoveAllRecordsForInitialize(context);
                }
                _initialized = false;
                Initialize();
            }
        }

        /// <summary>
        /// Adds or refreshes a CAD library record for a file tied to a container. The source string
        /// is validated, and the file is registered under the unique ID taken from it if it is not
        /// yet registered. The file is associated with the container whether the record is new or
        /// existing.
        /// </summary>
        public LibraryRecord AddCADLibrary(IFullContext context, DataContainerReference associatedContainer, string dSourceStr, string displayName)
		{
			if (context == null)
			{
				throw new ArgumentNullException("IFullContext can not be null");
			}
			if (associatedContainer == null)
			{
				throw new ArgumentNullException("associatedContainer can not be null");
			}
			if (String.IsNullOrEmpty(dSourceStr))
			{
				throw new ArgumentNullException("dSourceStr can not be null");
			}
			if (!DataProviderManager.IsValidDataSourcePath(dSourceStr))
			{
				throw new Exception("Invalid data source string : " + dSourceStr);
			}

            lock (ClassLock)
            {
                DataReference edFileType = GetFileTypeQuery.InvokeAndWait(context, "EngineeringData");
                string uniqueID = DataProviderManager.GetUniqueIDFromDataSourceStr(dSourceStr);
                DataReference fileRef = GetRegisteredFileQuery.InvokeAndWait(context, uniqueID);
                if (fileRef == null)
                {
                    fileRef = RegisterFileCommand.InvokeAndWait(context, uniqueID, null, edFileType);
                }

                AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, associatedContainer);
                // An existing record for the file is not duplicated. Its data source is rebuilt
                // from the file's Location property, read through the current query context's
                // project under a read lock on the file's container, and the same record is
                // returned.
                if (RecordExists(fileRef))
                {                    
                    LibraryRecord currentRecord = this.GetRecord(fileRef);

                    using (LockHelper.ContainerReadLock(context, fileRef.Container))
                    {
                        string locationSourceString = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(
                        CurrentContext.AsQueryContext.Project.GetProperty(fileRef, "Location") as string);
                        currentRecord.DataSource = DataProviderManager.CreateDataSource(locationSourceString);
                        currentRecord.DataSourceAsString = locationSourceString;
                    }

                    return currentRecord;
                }
                else
                {
                    // New CAD records start with an empty description and are appended to the CAD
                    // list.
                    return CreateNewCADRecord(fileRef, associatedContainer, dSourceStr, displayName, String.Empty);
                }
            }
        }

        /// <summary>
        /// Adds a normal user library. If a root record has this source, the new record wraps and
        /// hides it; CreateNewRecord describes the cases that throw or put a root back.
        /// </summary>
        public LibraryRecord AddNormalLibrary(string dSourceStr, string displayName)
        {
            return CreateNewRecord(dSourceStr, LibraryLevel.Normal, LibraryRecordType.User, displayName, String.Empty);
        }

        /// <summary>
        /// Repeat calls only refresh Project and return; the first call, or the first after
        /// ResetManager, builds the registry from fresh collections.
        /// </summary>
        public void Initialize()
		{
			lock (ClassLock)
			{
				if (CurrentContext.IsAvailable && CurrentContext.IsWriteContext)
				{
					Project = CurrentContext.AsWriteContext.Project;
				}
				
				if (_initialized)
				{
					return;
				}
				_libraryRecordDict	= new Dictionary<string, LibraryRecord>();
				_cadRecords			= new List<LibraryRecord>();
				_dirty				= false;
				// Order matters. Root preferences load first, and data-provider libraries are
				// added only for sources those did not cover. User preferences come last, so a
				// user entry with a root's source replaces and hides that root. Loading user
				// entries first would make the root step throw in CreateNewRecord for any source
				// already taken.
				LoadLibraries(LibraryRecordType.Root);
				LoadDataProviderLibraries();
				LoadLibraries(LibraryRecordType.User);
				// Loading marks the manager dirty through CreateNewRecord, so the flag is cleared
				// again; only later changes lead to a save.
				_dirty				= false;
				_initialized		= true;
			}
		}

        /// <summary>
        /// Public so callers can hold it across several calls or enumerations. It guards the record
        /// dictionary, the CAD list and the cached file map, while instance creation uses a
        /// separate static lock.
        /// </summary>
        public readonly object ClassLock = new object();

        /// <summary>
        /// Cleans up CAD libraries tied to a container that is going away. Matching records are
        /// collected first, because Remove edits the CAD list and a List changed during enumeration
        /// makes the enumerator throw.
        /// </summary>
        internal void ContainerIsBeingDeleted(IFullContext context, EDContainer container)
        {
            if (container == null || container.ContainerReference == null)
            {
                return;
            }

            List<LibraryRecord> associatedRecords = new List<LibraryRecord>();
            foreach (LibraryRecord record in CADLibraries)
            {
                CADLibraryRecord cadRecord = record as CADLibraryRecord;
                if (cadRecord != null && cadRecord.AssociatedContainer.Equals(container.ContainerReference))
                {
                    associatedRecords.Add(cadRecord);
                }
            }
            if (associatedRecords.Count == 0)
            {
                return;
            }

            // For each match, the file's reference count is read under a read lock. Then, with
            // locks suspended, the file is disassociated and unregistered once per reference, and
            // the record is removed. Example: a count of 2 runs two disassociate/unregister pairs
            // before Remove. Records whose count is 0 stay registered.
            foreach (LibraryRecord record in associatedRecords)
            {
                long referenceCount = 0;
                using (LockHelper.ContainerReadLock(context, record.FileReference.Container))
                {
                    referenceCount = (long)FileReferenceEntityReader.GetReferenceCount(record.FileReference, context.Project);
                }
                if (referenceCount > 0)
                {
                    using (LockHelper.SuspendLocks(context))
                    {
                        for (int i = 0; i < referenceCount; i++)
                        {
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, record.FileReference, record.AssociatedContainer);
                            UnregisterFileCommand.InvokeAndWait(context, record.FileReference, false, false);
                        }
                        Remove(context, record);
                    }
                }
            }
        }

		/// <summary>
		/// Appends without looking for an existing record on the same file; AddCADLibrary does that
		/// check before calling.
		/// </summary>
		private LibraryRecord CreateNewCADRecord(DataReference fileReference, DataContainerReference associatedContainer, string dSourceStr, string displayName, string description)
		{
			if (fileReference == null)
			{
				throw new ArgumentNullException("fileReference can not be null");
			}
			if (associatedContainer == null)
			{
				throw new ArgumentNullException("associatedContainer can not be null");
			}
			if (String.IsNullOrEmpty(dSourceStr))
			{
				throw new ArgumentNullException("dSourceStr can not be null");
			}

			lock (ClassLock)
			{
				LibraryRecord newRecord = new CADLibraryRecord(this, fileReference, associatedContainer, dSourceStr, displayName, description);
				_cadRecords.Add(newRecord);
				Dirty = true;
				return newRecord;
			}
		}

		/// <summary>
		/// Central factory for dictionary records. It validates the source string and refuses
		/// LibraryLevel.Undefined before touching the dictionary, and it marks the manager dirty on
		/// success.
		/// </summary>
		private LibraryRecord CreateNewRecord(string dSourceStr, LibraryLevel level, LibraryRecordType recordType, string displayName, string description)
		{
			if (String.IsNullOrEmpty(dSourceStr))
			{
				throw new ArgumentNullException("dSourceStr can not be null");
			}
			if (!DataProviderManager.IsValidDataSourcePath(dSourceStr))
			{
				throw new Exception("Invalid data source string : " + dSourceStr);
			}

			if (level == LibraryLevel.Undefined)
			{
				throw new ArgumentException("Can not create a new Record with a level of LibraryLevel.Undefined");
			}

			lock (ClassLock)
			{
				LibraryRecord newRecord = null;

				if (recordType == LibraryRecordType.Root)
				{
					// Source strings are assumed to be unique.  So when another library record has the same source,
					// then only one is propagated into the dictionary since it's keyed by the source string.  However,
					// the user library records may be hiding a root library, so when a new user record is added that matches the
					// root record, then the root record is replaced with the user record.
					if (_libraryRecordDict.ContainsKey(dSourceStr))
					{
						throw new Exception("Multiple root libraries with the same source : " + dSourceStr);
					}
					// A new root record takes the current dictionary count as its load index: the
					// first root loaded into an empty dictionary gets 0, the next gets 1.
					newRecord = new LibraryRecord(this, dSourceStr, level, recordType, displayName, description, _libraryRecordDict.Count);
					_libraryRecordDict.Add(dSourceStr, newRecord);
				}
				else if (recordType == LibraryRecordType.User)
				{
                    // Source strings are assumed to be unique.  However, the user library records may be hiding a root library, 
                    // so when a new user record is added that matches the root record, then the root record is replaced with the 
                    // user record.
                    if (_libraryRecordDict.ContainsKey(dSourceStr))
					{
						LibraryRecord priorRecord = _libraryRecordDict[dSourceStr];

                        // An existing user entry is accepted only when it is a deleted marker
                        // hiding a root. The root object itself is then put back under the key,
                        // and the level, name and description passed in are not applied. Any other
                        // existing user entry throws.
                        if (priorRecord.RecordType == LibraryRecordType.User)
                        {
                            if (priorRecord.Level == LibraryLevel.Deleted && priorRecord.HiddenRecord != null && priorRecord.HiddenRecord.RecordType == LibraryRecordType.Root)
                            {
                                newRecord = priorRecord.HiddenRecord;
                            }
                            else
                            {
                                throw new Exception("A User Library Record already exists for source : " + dSourceStr);
                            }
                        }
                        else
                        {
                            // An existing root entry is wrapped by the new user record, which
                            // takes over the root's load index; RemoveRecord later puts the
                            // HiddenRecord back under the key.
                            newRecord = new LibraryRecord(this, priorRecord, dSourceStr, level, recordType, displayName, description, priorRecord.LoadIndex);
                        }
					}
					else
					{
                        // A source not yet in the dictionary gets the dictionary count as its load
                        // index, as roots do.
                        newRecord = new LibraryRecord(this, dSourceStr, level, recordType, displayName, description, _libraryRecordDict.Count);
					}
					_libraryRecordDict[dSourceStr] = newRecord;
				}
				else
				{
					throw new Exception("Unknown LibraryRecordType for source :" + dSourceStr);
				}
				Dirty = true;



				return newRecord;
			}
		}

		private LibraryRecord CreateNewRecord(IDataSource dSource, LibraryLevel level, LibraryRecordType recordType, string displayName, string description)
		{
			if (dSource == null)
			{
				throw new ArgumentNullException("dSource can not be null");
			}
			string dSourceStr = DataProviderManager.CreateSourceString(dSource);
			return CreateNewRecord(dSourceStr, level, recordType, displayName, description);
		}
		
		/// <summary>
		/// Takes the display name from the data item cast to ICategoryItem and the description from
		/// the data item itself.
		/// </summary>
		private LibraryRecord CreateNewRecord(IDataSource dSource, LibraryLevel level, LibraryRecordType recordType)
		{
			if (dSource == null)
			{
				throw new ArgumentNullException("dSource can not be null");
			}
			string dSourceStr = DataProviderManager.CreateSourceString(dSource);
			return CreateNewRecord(dSourceStr, level, recordType, (dSource.DataItem as ICategoryItem).DisplayName, dSource.DataItem.Description);
		}

		/// <summary>
		/// Iterates over copies because RemoveRecord edits the dictionary and the CAD list. Both
		/// are cleared afterwards, which also throws away the deleted markers that RemoveRecord
		/// adds for root records.
		/// </summary>
		private void RemoveAllRecordsForInitialize(IFullContext context)
		{
            lock (ClassLock)
            {
                foreach (LibraryRecord record in (new List<LibraryRecord>(_libraryRecordDict.Values)))
                {
                    RemoveRecord(context, record);
                }
                foreach (LibraryRecord record in new List<LibraryRecord>(_cadRecords))
                {
                    RemoveRecord(context, record);
                }
                _cadRecords.Clear();
                _libraryRecordDict.Clear();
                _initialized = false;
            }
		}

		private void RemoveRecord(IFullContext context, LibraryRecord recordToRemove)
		{
			if (recordToRemove == null)
			{
				throw new Exception("Can not remove a null LibraryRecord"); 
			}

            // Set first so HandleFileEvent skips this record, and a file event handled after this
            // point does not queue it for a second removal.
            recordToRemove.IsBeingRemoved = true;
            // Unloading happens outside ClassLock, under a write lock on the record's container,
            // and is skipped when no context is given; the bookkeeping below still runs.
            if (recordToRemove.IsLoaded && context != null)
			{
				using (LockHelper.ContainerWriteLock(context, recordToRemove.Container.ContainerReference))
				{
					recordToRemove.UnloadContainer(context);
				}
			}

			lock (ClassLock)
			{
                if (!recordToRemove.IsCADLibrary)
                {
                    // A deleted user marker that hides a root is removed by putting the root back,
                    // so removing a removal restores the root. A live user record that hides a
                    // root turns into a deleted marker, so the root stays hidden. Any other user
                    // record is dropped from the dictionary.
                    if (recordToRemove.RecordType == LibraryRecordType.User)
                    {
                        if (recordToRemove.HidesRecord)
                        {
                            if (recordToRemove.Level == LibraryLevel.Deleted)
                            {
                                //restore the hidden root
                                _libraryRecordDict[recordToRemove.DataSourceAsString] = recordToRemove.HiddenRecord;
                            }
                            else
                            {
                                recordToRemove.ChangeToDeleted();
                            }
                        }
                        else
                        {
                            _libraryRecordDict.Remove(recordToRemove.DataSourceAsString);
                        }
                    }
                    else
                    {
                        // Root records are not dropped. A deleted user record is created under the
                        // same source; it wraps the root and hides it from AllLibraries, and
                        // SaveLibraryRecords can then persist that marker with level Deleted.
                        CreateNewRecord(recordToRemove.DataSourceAsString, LibraryLevel.Deleted, LibraryRecordType.User,
                            recordToRemove.DisplayName, recordToRemove.Description);
                    }
                }
                else
                {
                    // CAD records just leave their list.
                    _cadRecords.Remove(recordToRemove);
                }

                Dirty = true;
			}
        }

        /// <summary>
        /// Adds a root record for each library the data provider manager reports that is not
        /// already known by its source string.
        /// </summary>
        private void LoadDataProviderLibraries()
		{
			List<IDataSource> sourceList = new List<IDataSource>(DataProviderManager.GetLibraries());
            foreach (IDataSource source in sourceList)
            {
                if (!RecordExists(source))
                {
                    LibraryLevel level = LibraryLevel.DPMDefined;
                    LibraryAttribute libAttr = DataProviderManager.GetLibraryInformation(source.DataItem);
                    // The level comes from the library attribute's Level string. Enum.TryParse
                    // sets the result to the default value on failure, so it is reset to
                    // DPMDefined, which is also used when there is no attribute.
                    if (libAttr != null)
                    {
                        if (!Enum.TryParse<LibraryLevel>(libAttr.Level, out level))
                        {
                            level = LibraryLevel.DPMDefined;
                        }
                    }
                    CreateNewRecord(source, level, LibraryRecordType.Root);
                }
            }
        }

		/// <summary>
		/// Reads the enabled Library elements under Libraries from the root or user preference XML
		/// and creates a record of the given type for each. A missing Libraries node means nothing
		/// loads, and elements without a source attribute are skipped.
		/// </summary>
		protected void LoadLibraries(LibraryRecordType recordType)
		{
			// Grab the XmlNode from the Preference class. Note that user preferences are assumed never to contain
			// root libraries
			XmlNode rootNode = (recordType == LibraryRecordType.User) ? Preference.Instance.UserConfigureRoot : Preference.Instance.ConfigureRoot;
			XmlNode librariesNode = rootNode.SelectSingleNode("Libraries");
			if (librariesNode != null)
			{
				// Iterate through all of the enabled library nodes. Obtain the source, level, name and description from the node.
				// Create a new record for each of these libraries.
				XmlNodeList libraries = librariesNode.SelectNodes("Library[@enabled=\"true\"]");
				foreach (XmlNode libraryNode in libraries)
				{
					if (libraryNode.Attributes["source"] != null)
					{
						string source = libraryNode.Attributes["source"].Value;
                        string psFolder;
                        string psSampleDataRelativeLocation;
                        LibraryLevel libraryLevel;
						string description;
						string displayName;

                        psFolder = Path.DirectorySeparatorChar.ToString();
                        // Fallback folder for relative paths, built with the platform separator,
                        // e.g. ..\..\Samples on Windows.
                        psSampleDataRelativeLocation = ".." + psFolder + ".." + psFolder + "Samples";

                        // Recognized data source strings are used as given, and disk-provider
                        // sources are registered with the disk provider. Anything else is treated
                        // as a file path: it is checked with CheckRelativeFilePath against the
                        // Samples location, turned into a local-file source string, and
                        // registered.
                        if (DataProviderManager.IsValidDataSourcePath(source))
                        {
                            if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(source))
                            {
                                DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(source);
                            }
                        }
                        else
                        {
                            source = Melmedex.EngineeringData.Core.Util.CheckRelativeFilePath(source, psSampleDataRelativeLocation);
                            source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source);
                            DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(source);
                        }

						GetLibraryInfoFromXmlNode(libraryNode, out libraryLevel, out description, out displayName);
                        // Entries whose level comes out Undefined are skipped. A user entry with
                        // level Deleted still produces a record, which is how a hidden root stays
                        // hidden across sessions.
                        if (libraryLevel != LibraryLevel.Undefined)
						{
							CreateNewRecord(source, libraryLevel, recordType, displayName, description);
						}
					}
				}
			}
		}

		/// <summary>
		/// Extracts description, level, and name from a library node.
		/// </summary>
		private void GetLibraryInfoFromXmlNode(XmlNode node, out LibraryLevel level, out string description, out string displayName)
		{
			displayName = String.Empty;
			level = LibraryLevel.Undefined;
			description = String.Empty;

			// "-1" is accepted for Deleted alongside the enum names. Any other value goes through
			// Enum.Parse, which takes names or numeric strings and throws on an unknown name. A
			// missing attribute means Normal, so Undefined results only from an explicit value
			// that parses to it.
			if (node.Attributes["level"] != null)
			{
                if (node.Attributes["level"].Value == "-1")
                {
                    level = LibraryLevel.Deleted;
                }
                else
                {
                    level = (LibraryLevel)Enum.Parse(typeof(LibraryLevel), node.Attributes["level"].Value);
                }
            }
            else
            {
                level = LibraryLevel.Normal;
            }

			if (node.Attributes["name"] != null)
			{
				displayName = node.Attributes["name"].Value;
			}
			// The description is the element's text trimmed, so text made only of whitespace ends
			// up empty.
			if (!String.IsNullOrEmpty(node.InnerText))
			{
				description = node.InnerText.Trim();
			}
        }

        /// <summary>
        /// Rebuilds the Libraries element from scratch: RemoveAll drops every child and attribute,
        /// then one element is appended for each qualifying dictionary record. CAD records live in
        /// the separate list and are not written.
        /// </summary>
        private void SaveLibraryRecords(LibraryRecordType recordType)
        {
            lock (ClassLock)
            {
                XmlNode root = (recordType == LibraryRecordType.User) ? Preference.Instance.UserConfigureRoot : Preference.Instance.ConfigureRoot;
                XmlNode libs = root.SelectSingleNode("Libraries");
                XmlDocument doc = root.OwnerDocument;
                if (libs == null)
                {
                    if (doc != null)
                    {
                        libs = doc.CreateElement("Libraries");
                        root.AppendChild(libs);
                    }
                    else
                    {
                        return;//  We can't create the new node, read only preference. 
                    }
                }
                libs.RemoveAll();

                foreach (LibraryRecord record in _libraryRecordDict.Values)
                {
                    // A record is written only when it is of the requested type, not DPM-defined,
                    // has a non-empty source, is not at CAD level, and its data source still
                    // exists. User entries whose sources have disappeared therefore drop out of
                    // the preferences at the next save.
                    if (record.RecordType == recordType && !record.IsDPMDefined && !String.IsNullOrEmpty(record.DataSourceAsString) &&
                         record.Level != LibraryLevel.CAD && DataProviderManager.DataSourceExists(record.DataSourceAsString))
                    {
                        XmlNode libNode = this.CreateLibraryNode(record, doc);
                        if (libNode != null)
                        {
                            libs.AppendChild(libNode);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Writes the attributes LoadLibraries reads back: source, enabled set to "true", level as
		/// the enum name for Enum.Parse, and name, with the description as inner text.
		/// </summary>
		private XmlNode CreateLibraryNode(LibraryRecord library, XmlDocument doc)
		{
			XmlElement ele = doc.CreateElement("Library");

			XmlAttribute sourceAttr = doc.CreateAttribute("source");
			sourceAttr.Value = library.DataSourceAsString;
			ele.Attributes.Append(sourceAttr);
			
			XmlAttribute enabledAttr = doc.CreateAttribute("enabled");
			enabledAttr.Value = "true";
			ele.Attributes.Append(enabledAttr);
			
			XmlAttribute levelAttr = doc.CreateAttribute("level");
			levelAttr.Value = library.Level.ToString();
			ele.Attributes.Append(levelAttr);
			
			XmlAttribute nameAttr = doc.CreateAttribute("name");
			nameAttr.Value = library.DisplayName;
			ele.Attributes.Append(nameAttr);
			
			ele.InnerText = library.Description;
			
			return ele;
		}

        /// <summary>
        /// Entry point for entity events. Events are ignored before Initialize and while
        /// RestoreCachedFiles runs, so material source rewrites made there are not handled here.
        /// Standard data events on Engineering Data containers go to HandleDataEvent, and sharing
        /// changes go to HandleCADChangesFromLink.
        /// </summary>
        public void EntityEvents(IEvent eventInfo)
        {
            if (!_initialized || _projectPostSaveOccuring)
            {
                return;
            }

            StandardDataEvent dataEvent;
            if (Util.IsStandardEventForEDContainer(eventInfo, out dataEvent, true))
            {
                HandleDataEvent(dataEvent);
                return;
            }

            FullSharingForContainerChangedEvent sharingEvent = eventInfo as FullSharingForContainerChangedEvent;
            // The sharing event is matched by both type and name.
            if (sharingEvent != null && eventInfo.Name == "FullSharingForContainerChanged")
            {
                HandleCADChangesFromLink(sharingEvent);
            }
        }

        /// <summary>
        /// Entry point for file-management events, gated the same way as EntityEvents.
        /// </summary>
        public void FileManagementEvents(IEvent eventInfo)
        {
            if (!_initialized || _projectPostSaveOccuring)
            {
                return;
            }

            FileEvent fileEvent = eventInfo as FileEvent;
            if (fileEvent != null)
            {
                HandleFileEvent(fileEvent);
            }
        }

        /// <summary>
        /// Material creations, changes and deletions mark the owning library record dirty, but only
        /// when its container is loaded and in edit mode; records that are already dirty are left
        /// alone.
        /// </summary>
        private void HandleDataEvent(StandardDataEvent dataEvent)
        {
            if (dataEvent.Name == "EntitiesDeleted" ||
                dataEvent.Name == "EntityModified" ||
                dataEvent.Name == "EntitiesCreated")
            {
                foreach (DataReference dataReference in dataEvent.GetDataEntities())
                {
                    if (dataReference.Type == "Material")
                    {
                        LibraryRecord record = GetRecord(dataReference.Container);
                        if (record != null && record.Container.InEditeMode && !record.Dirty)
                        {
                            record.Dirty = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deleted or unregistered files remove their CAD records, and renamed or moved files
        /// refresh CAD sources. Events that carry no full command context are ignored.
        /// </summary>
        private void HandleFileEvent(FileEvent fileEvent)
        {
            if (fileEvent.Name == "FilesDeleted" || fileEvent.Name == "FilesUnregistered")
            {
                object contextObj = fileEvent.GetData("CommandContext");
                if (contextObj == null)
                {
                    return;
                }
                IFullContext context = contextObj as IFullContext;
                if (context == null)
                {
                    return;
                }
                DataReference[] affectedFiles = fileEvent.GetData("AffectedFiles") as DataReference[];
                if (affectedFiles != null && context != null)
                {
                    List<LibraryRecord> affectedLibraryRecs = new List<LibraryRecord>();
                    foreach (DataReference fileRef in affectedFiles)
                    {
                        foreach (LibraryRecord record in this.CADLibraries)
                        {
                            // Records already flagged IsBeingRemoved are skipped so a removal in
                            // progress is not repeated, and the break lets each file match at most
                            // one record.
                            if (fileRef == record.FileReference && !record.IsBeingRemoved)
                            {
                                affectedLibraryRecs.Add(record);
                                break;
                            }
                        }
                    }
                    if (affectedLibraryRecs.Count > 0)
                    {
                        // Removals run under the graphing and curve-fit container write locks, the
                        // same locks ResetManager takes.
                        using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                        {
                            foreach (LibraryRecord record in affectedLibraryRecs)
                            {
                                this.RemoveRecord(context, record);
                            }
                            return;
                        }
                    }
                }
            }

            if (fileEvent.Name == "FilesRenamed" || fileEvent.Name == "FilesMoved")
            {
                object contextObj = fileEvent.GetData("CommandContext");
                if (contextObj == null)
                {
                    return;
                }
                IFullContext context = contextObj as IFullContext;
                if (context == null)
                {
                    return;
                }
                RefreshCADRecordSourcesAfterSave(context);
            }
        }

        /// <summary>
        /// Maps a CAD record's pre-save source string to its file reference; CacheFiles fills it
        /// and RestoreCachedFiles reads it.
        /// </summary>
        private Dictionary<string, DataReference> _cachedCADDataSourceStrDict = new Dictionary<string, DataReference>();

        /// <summary>
        /// Records the current source string of each CAD library whose file reference is alive, so
        /// RestoreCachedFiles can find materials still pointing at the pre-save source. The cache
        /// is cleared on every call, and a null context leaves it empty.
        /// </summary>
        public void CacheFiles(IFullContext context)
        {
            lock (ClassLock)
            {
                _cachedCADDataSourceStrDict.Clear();
                if (context != null)
                {
                    foreach (LibraryRecord record in this.CADLibraries)
                    {
                        if (record.FileReference.IsAlive)
                        {
                            using (LockHelper.ContainerReadLock(context, record.FileReference.Container))
                            {
                                _cachedCADDataSourceStrDict.Add(record.DataSourceAsString, record.FileReference);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a save, points CAD records and material sources at the files' current locations.
        /// The post-save flag is set first, so EntityEvents and FileManagementEvents ignore events
        /// raised during this work.
        /// </summary>
        public void RestoreCachedFiles(IFullContext context)
        {
            lock (ClassLock)
            {
                if (context != null)
                {
                    _projectPostSaveOccuring = true;                    
                    RefreshCADRecordSourcesAfterSave(context);

                    // Every Engineering Data container is opened for writing. Each material whose
                    // unique source equals a cached pre-save string with a live file gets a new
                    // source built from that file's Location. Example: a material with source S,
                    // cached as S mapping to file F whose Location is now L, ends up with the
                    // local-file source string built from L.
                    foreach (DataContainerReference containerRef in context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
                    {
                        using (LockHelper.ContainerWriteLock(context, containerRef))
                        {
                            EDContainer edContainer = Util.GetEDContainer(context.Project, containerRef, false);
                            foreach (MaterialDataObject materialObject in edContainer.GetDataObjectsByType<MaterialDataObject>())
                            {
                                IMaterial material = context.Project.TryBind<IMaterial>(materialObject.GetDataReference());
                                if (material != null)
                                {
                                    DataReference fileRef = null;
                                    if (_cachedCADDataSourceStrDict.TryGetValue(material.UniqueSource(context), out fileRef) && fileRef.IsAlive)
                                    {
                                        using (LockHelper.ContainerReadLock(context, fileRef.Container))
                                        {
                                            string newSourceString = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(
                                                context.Project.GetProperty(fileRef, "Location") as string, true);
                                            material.UniqueSource(context, newSourceString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    _projectPostSaveOccuring = false;
                }
            }
        }

        /// <summary>
        /// Keeps CAD records attached to the right container when a container is replaced or
        /// replaces another. Events that carry no full command context are ignored.
        /// </summary>
        private void HandleCADChangesFromLink(FullSharingForContainerChangedEvent sharingEvent)
        {
            object contextObj = sharingEvent.GetData("CommandContext");
            if (contextObj == null)
            {
                return;
            }
            IFullContext context = contextObj as IFullContext;
            if (context == null)
            {
                return;
            }
            ReadOnlyCollection<DataReference> systems = sharingEvent.GetData("AddedIntoSystems") as ReadOnlyCollection<DataReference>;
            ReadOnlyCollection<DataReference> notSystems = sharingEvent.GetData("RemovedFromSystems") as ReadOnlyCollection<DataReference>;
            DataContainerReference changedContainer = sharingEvent.GetData("DataContainer") as DataContainerReference;
            DataContainerReference replacedContainer = sharingEvent.GetData("ReplacedContainer") as DataContainerReference;
            DataContainerReference replacedByContainer = sharingEvent.GetData("ReplacedByContainer") as DataContainerReference;

            // When the changed container replaced another one, the CAD records tied to the
            // replaced container move to the changed container.
            if (replacedContainer != null)
            {
                List<LibraryRecord> cadLibraries = new List<LibraryRecord>(this.GetCADLibrariesByAssociatedContainer(replacedContainer));
                if (cadLibraries == null || cadLibraries.Count == 0)
                {
                    return;
                }
                foreach (LibraryRecord library in cadLibraries)
                {
                    if (library.IsCADLibrary)
                    {
                        ((CADLibraryRecord)library).ChangeAssociatedContainer(context, changedContainer);
                    }
                }
            }
            else if (replacedByContainer != null)
            {
                // When the changed container is itself being replaced, each of its CAD records is
                // paired with the schematic systems whose UniqueSystemDirectoryName equals the
                // name of the folder holding the record's file. Only systems listed in
                // RemovedFromSystems move their record to the replacing container. Example: a file
                // inside folder SYS pairs with the system whose directory name is SYS.
                List<LibraryRecord> cadLibraries = new List<LibraryRecord>(this.GetCADLibrariesByAssociatedContainer(changedContainer));
                if (cadLibraries == null || cadLibraries.Count == 0)
                {
                    return;
                }
                Dictionary<DataReference, CADLibraryRecord> changedSystemLibraries = new Dictionary<DataReference, CADLibraryRecord>();
                foreach (LibraryRecord library in cadLibraries)
                {
                    if (library.IsCADLibrary)
                    {
                        DirectoryInfo parentSystemDirectory = Directory.GetParent(DataProviderManager.DiskUtil.GetFullFilePathForDataSource(library.DataSource));
                        DataContainerReference schematicContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
                        foreach (DataReference system in ProjectSchematicHelper.GetDataReferencesByType(context, schematicContainer, "System"))
                        {
                            using (LockHelper.ContainerReadLock(context, system.Container))
                            {
                                if ((context.Project.GetProperty(system, "UniqueSystemDirectoryName") as string) == parentSystemDirectory.Name)
                                {
                                    changedSystemLibraries.Add(system, (CADLibraryRecord)library);
                                }
                            }
                        }
                    }
                }
                foreach (DataReference notSystem in notSystems)
                {
                    if (changedSystemLibraries.ContainsKey(notSystem))
                    {
                        changedSystemLibraries[notSystem].ChangeAssociatedContainer(context, replacedByContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes each live CAD record's source from its file's Location under a read lock and
        /// updates the record only when the string has changed.
        /// </summary>
        private void RefreshCADRecordSourcesAfterSave(IFullContext context)
        {
            foreach (LibraryRecord record in this.CADLibraries)
            {
                if (record.FileReference != null && record.FileReference.IsAlive)
                {
                    string newSourceString;
                    using (LockHelper.ContainerReadLock(context, record.FileReference.Container))
                    {                        
                        newSourceString = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(
                        context.Project.GetProperty(record.FileReference, "Location") as string, true);

                    }
                    if (record.DataSourceAsString != newSourceString)
                    {
                        (record as CADLibraryRecord).ChangeSourceAfterFileRefChange(context, newSourceString);
                    }
                }
            }
        }

		/// <summary>
		/// Guards only _manager; instance state uses ClassLock.
		/// </summary>
		private static readonly object _staticClassLock = new object();
        private static LibraryManager _manager = null;
        /// <summary>
        /// Keyed by data source string. It holds root records, user records, and deleted user
        /// markers that hide root records, and Initialize replaces it.
        /// </summary>
        private Dictionary<string, LibraryRecord> _libraryRecordDict = new Dictionary<string, LibraryRecord>();
        /// <summary>
        /// CAD records are kept apart from the dictionary and looked up linearly by source string,
        /// file reference or container.
        /// </summary>
        private List<LibraryRecord> _cadRecords = new List<LibraryRecord>();
        private bool _dirty = false;
        /// <summary>
        /// Set by Initialize after a full load and cleared by ResetManager and
        /// RemoveAllRecordsForInitialize, so the next Initialize rebuilds the registry.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// True only while RestoreCachedFiles runs; the event entry points return early while it is
        /// set.
        /// </summary>
        private bool _projectPostSaveOccuring = false;
    }
}
