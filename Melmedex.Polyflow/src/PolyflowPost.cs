/*
 * Keeps a solution's result files in the project data model: a main result file held in DataFile,
 * a pub file held in PubFile, and keyed generated files listed in last_result.pub. Update finds
 * the current main and pub files in the working directory of the related PolyflowRc object, then
 * sets or relinks each reference; setting reuses or creates a file registration, stores the
 * reference under a container write lock, then associates the file with the container. The Reset
 * methods undo that chain and delete the files from disk. DataConnections tracks connection GUIDs
 * per data type; RetrieveData checks a key against it, runs Update and returns this object's
 * reference.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Utilities;

using Melmedex.ProjectSchematic;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Registers the entity under the Type constant and binds the three data-entity method names to
    /// the listed types.
    /// </summary>
    [DataEntity(PolyflowPost.Type, Exposure = ExposureLevel.Internal)]
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireSolutionConnection))]
    [DataEntityMethod("RetrieveData", typeof(RetrieveSolutionData))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSolutionConnection))]
    public class PolyflowPost : PFLDataObject
    {
        /// <summary>
        /// Also the entity name passed to the DataEntity attribute above.
        /// </summary>
        public const string Type = "PolyflowSolutionType";

        /// <summary>
        /// Registered file of type "CFXPostRes"; null until SetCfxFile runs and again after
        /// ResetCFXFile.
        /// </summary>
        [Spec(Label = "DataFile", Usage = SpecUsage.Required, Access = SpecAccess.ReadOnly)]
        public DataReference DataFile;

        /// <summary>
        /// Registered file of type "PolyflowPub"; set by SetPubFile and cleared by ResetPubFile.
        /// </summary>
        [Spec(Label = "PubFile", Usage = SpecUsage.Required, Access = SpecAccess.ReadOnly)]
        public DataReference PubFile;

        /// <summary>
        /// Maps keys read from last_result.pub to registered files. Keys containing "mesh" or
        /// "unformatted" are read by HasMeshes, GetMeshFiles and getFileFormat.
        /// </summary>
        [Spec(Label = "GeneratedFiles", Exposure = ExposureLevel.Internal)]
        public Dictionary<string, DataReference> GeneratedFiles;

        /// <summary>
        /// Backing store for DataConnections; per-type GUID lists are created on first use by
        /// AcquireConnection.
        /// </summary>
        private Dictionary<string, List<Guid>> _dataConnections;

        [Spec(Usage = SpecUsage.Required)]
        public Dictionary<string, List<Guid>> DataConnections
        {
            get { return _dataConnections; }
            set { _dataConnections = value; }
        }

        public PolyflowPost(DataObjectContainer container) : base(container) { }

        public PolyflowPost(string name, DataObjectContainer container) : base(container) { }

        /// <summary>
        /// Reads the current DataFile, unregisters it, then links fileName through SetCfxFile. The
        /// read lock is released before the unregister command runs.
        /// </summary>
        public void Relink(string fileName, IFullContext context)
        {
            DataReference currentFile = null;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                currentFile = (DataReference)this.GetProperty("DataFile");
            }
            if (currentFile != null)
            {
                // Only runs when a file was linked, so a first call goes straight to SetCfxFile.
                UnregisterFileCommand.InvokeAndWait(context, currentFile, true, true);
            }
            SetCfxFile(fileName, context);
        }

        /// <summary>
        /// Same sequence as Relink, applied to PubFile and ending in SetPubFile.
        /// </summary>
        public void RelinkPubFile(string fileName, IFullContext context)
        {
            DataReference currentFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                currentFile = (DataReference)this.GetProperty("PubFile");
            }
            if (currentFile != null)
            {
                UnregisterFileCommand.InvokeAndWait(context, currentFile, true, true);
            }
            SetPubFile(fileName, context);
        }

        /// <summary>
        /// Resolves the "CFXPostRes" file type and reuses an existing registration for fileName,
        /// creating one only when the query returns null. Linking the same path twice therefore
        /// does not register it twice.
        /// </summary>
        public void SetCfxFile(string fileName, IFullContext context)
        {

            DataReference cfxType = GetFileTypeQuery.InvokeAndWait(context, "CFXPostRes");
            DataReference file = GetRegisteredFileQuery.InvokeAndWait(context, fileName);

            if (file == null)
            {
                file = RegisterFileCommand.InvokeAndWait(context, fileName, null, cfxType);
            }

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // Set under the write lock so readers that take the read lock see either the old
                // or the new reference.
                this.SetProperty("DataFile", file);
            }

            // Runs after the write lock is released, once the property already points at the file.
            AssociateFileWithContainerCommand.InvokeAndWait(context, file, this.Container.ContainerReference);

        }
        /// <summary>
        /// Same steps as SetCfxFile, with the "PolyflowPub" file type and the PubFile property.
        /// </summary>
        public void SetPubFile(string fileName, IFullContext context)
        {

            DataReference pubType = GetFileTypeQuery.InvokeAndWait(context, "PolyflowPub");
            DataReference file = GetRegisteredFileQuery.InvokeAndWait(context, fileName);

            if (file == null)
            {
                file = RegisterFileCommand.InvokeAndWait(context, fileName, null, pubType);
            }

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.SetProperty("PubFile", file);
            }

            AssociateFileWithContainerCommand.InvokeAndWait(context, file, this.Container.ContainerReference);

        }

        /// <summary>
        /// Returns the DataFile's "Location" property, or null when nothing is linked. The read
        /// lock is taken on the file's own container, not this object's.
        /// </summary>
        public string getCFXFileName(IQueryContext context)
        {
            if (this.DataFile == null)
            {
                return null;
            }
            using (context.ContainerReadLock(this.DataFile.Container))
            {
                return (string)context.Project.GetProperty(DataFile, "Location");
            }
        }

        /// <summary>
        /// Same as getCFXFileName, for PubFile.
        /// </summary>
        public string getPubFileName(IQueryContext context)
        {
            if (this.PubFile == null)
            {
                return null;
            }
            using (context.ContainerReadLock(this.PubFile.Container))
            {
                return (string)context.Project.GetProperty(PubFile, "Location");
            }
        }

        /// <summary>
        /// Reads last_result.pub from workingDirectory and registers each listed file that exists
        /// there. When the pub file is absent it returns with GeneratedFiles unchanged. Entries
        /// already in the dictionary are never removed here, only added to.
        /// </summary>
        public void SetGeneratedFiles(string workingDirectory, IFullContext context)
        {
            string pubFilePath = Path.Combine(workingDirectory, "last_result.pub");
            if (!File.Exists(pubFilePath))
            {
                return;
            }

            List<String> exportFileNames, keys, fileTypes;

            // Fills three lists that line up by index: key, exported file name and file type for
            // the same result.
            Utilities.GetResultListFromPubFile(pubFilePath, out keys, out exportFileNames, out fileTypes);

            // The loop bound comes from keys, so the other two lists are expected to be at least
            // as long.
            for (int i = 0; i < keys.Count; i++)
            {
                string exportFileName = exportFileNames[i];
                string fileType = fileTypes[i];

                System.Console.WriteLine("trying to combine {0} and {1}", workingDirectory, exportFileName);

                // Path.Combine returns exportFileName unchanged when it is a rooted path, so the
                // pub file may name files outside the directory.
                string filePath = Path.Combine(workingDirectory, exportFileName);
                // Listed files missing on disk are skipped silently and get no entry.
                if (File.Exists(filePath))
                {
                    // The file type is looked up by the name given in the pub file's entry.
                    DataReference transType = GetFileTypeQuery.InvokeAndWait(context, fileType);
                    DataReference file = GetRegisteredFileQuery.InvokeAndWait(context, filePath);

                    if (file == null)
                    {
                        file = RegisterFileCommand.InvokeAndWait(context, filePath, null, transType);
                    }

                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        string currentKey = keys[i];

                        // On a duplicate key the first file stays in the dictionary.
                        if (!GeneratedFiles.ContainsKey(currentKey))
                        {
                            GeneratedFiles.Add(currentKey, file);
                            System.Console.WriteLine("Adding {0} to GeneratedFiles dictionnary, for file {1}", currentKey, filePath);
                        }
                        else
                        {
                            System.Console.WriteLine("File {0} not added to GeneratedFiles dictionnary, because corresponding key {1} is already used.", filePath, currentKey);
                        }
                    }

                    // Runs whether or not the key was added, so a file with a duplicate key is
                    // still associated with the container.
                    AssociateFileWithContainerCommand.InvokeAndWait(context, file, this.Container.ContainerReference);

                }
            }
        }

        /// <summary>
        /// Looks for the generated file whose full path equals FileName. It returns false only when
        /// that entry's key contains "unformatted" (case-sensitive); a match under any other key,
        /// and no match at all, both return true. Example: key "mesh_unformatted" gives false, key
        /// "mesh" gives true.
        /// </summary>
        public bool getFileFormat(IFullContext context, string FileName)
        {
            Dictionary<string, DataReference>.KeyCollection keys;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // Keys is a view onto the dictionary rather than a snapshot; each value below is
                // read under its own short read lock.
                keys = this.GeneratedFiles.Keys;
            }

            foreach (string key in keys)
            {
                DataReference file = null;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    file = this.GeneratedFiles[key];
                }
                if (file != null)
                {
                    
                    string projectDirectory = context.Project.FileManager.GetProjectDirectoryPath();
                    string fileRelativePath = GetFileRelativeLocationQuery.InvokeAndWait(context, file);
                    
                    // The full path is rebuilt from the project directory and the file's relative
                    // location for the comparison.
                    string fullpath = Path.Combine(projectDirectory, fileRelativePath);                    
                    // Plain string equality, so paths that differ only in case or separator style
                    // do not match.
                    if (fullpath == FileName) { 
                        if (key.Contains("unformatted"))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when a main result file is linked, otherwise when at least one generated file is
        /// recorded.
        /// </summary>
        public bool HasResults(IQueryContext context)
        {
            // We return true if a cfx.res exists
            if (HasCFXResults(context))
            {
                return true;
            }

            // if no cfx.res, we return true if one result is found
            if (this.GeneratedFiles.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool HasCFXResults(IQueryContext context)
        {
            // An empty Location counts the same as no file.
            if (!string.IsNullOrEmpty(this.getCFXFileName(context))) { return true; }
            return false;
        }
        /// <summary>
        /// Matches keys containing "mesh" or "Mesh"; GetMeshFiles below matches only the lowercase
        /// form.
        /// </summary>
        public bool HasMeshes(IQueryContext context)
        {
            if (this.GeneratedFiles.Count == 0) { return false; }

            foreach (string key in this.GeneratedFiles.Keys)
            {
                if (key.Contains("mesh") || key.Contains("Mesh")) { return true; } // should work for both unformatted and meshes
            }
            return false;
        }
        /// <summary>
        /// Does nothing when no PolyflowRc object is found or it has no working directory. For the
        /// main and pub files separately: sets the reference when none is linked, relinks when the
        /// found path differs, and leaves it alone when the path is the same. A file not found in
        /// the directory leaves the current link in place. GeneratedFiles is not touched here.
        /// </summary>
        public void Update(IFullContext context)
        {

            PolyflowRc polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(this.Container.ContainerReference, context);
            if (polyflowRc == null) { return; }

            string workingDirectory = polyflowRc.GetWorkingDirectory(context);
            if (string.IsNullOrEmpty(workingDirectory)) { return; }

            string CFXFileName = Utilities.findCFXFileName(workingDirectory, context);
            if (!string.IsNullOrEmpty(CFXFileName))
            {

                string currCFXFile = this.getCFXFileName(context);
                // An empty Location is handled like no link, so SetCfxFile is used and no
                // unregister is attempted.
                if (string.IsNullOrEmpty(currCFXFile))
                {
                    this.SetCfxFile(CFXFileName, context);
                }
                else if (currCFXFile != CFXFileName)
                {
                    // Relink unregisters the old file before linking the new one.
                    this.Relink(CFXFileName, context);
                }

            }

            string pubFileName = Utilities.findPubFileName(workingDirectory, context);
            if (!string.IsNullOrEmpty(pubFileName))
            {
                string currPubFile = this.getPubFileName(context);
                if (string.IsNullOrEmpty(currPubFile))
                {
                    this.SetPubFile(pubFileName, context);
                }
                else if (currPubFile != pubFileName)
                {
                    this.RelinkPubFile(pubFileName, context);
                }
            }

        }

        /// <summary>
        /// Disassociates and unregisters the linked main file, clears DataFile under the write
        /// lock, then deletes the file from disk. Nothing happens when no file is linked.
        /// </summary>
        public void ResetCFXFile(IFullContext context)
        {
            // Read first, because getCFXFileName returns null once DataFile has been cleared.
            string fileCFXName = this.getCFXFileName(context);

            DataReference dataFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                dataFile = (DataReference)this.GetProperty("DataFile");
            }
            if (dataFile != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, dataFile, this.Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, dataFile, true, true);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DataFile = null;
                }
                System.Console.WriteLine("deleting file : " + fileCFXName);
                // File.Delete does not throw when the file is already gone.
                File.Delete(fileCFXName);
            }

        }

        /// <summary>
        /// Same steps as ResetCFXFile, applied to PubFile.
        /// </summary>
        public void ResetPubFile(IFullContext context)
        {
            string filePubName = this.getPubFileName(context);

            DataReference pubFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                pubFile = (DataReference)this.GetProperty("PubFile");
            }
            if (pubFile != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, pubFile, this.Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, pubFile, true, true);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    PubFile = null;
                }
                System.Console.WriteLine("deleting file : " + filePubName);
                File.Delete(filePubName);               
            }
        }

        /// <summary>
        /// For each generated file: works out its full path, disassociates, unregisters and deletes
        /// it, then clears the dictionary once under the write lock. Clearing after the loop keeps
        /// the key collection from changing while it is enumerated, which would throw
        /// InvalidOperationException.
        /// </summary>
        public void ResetGeneratedFiles(IFullContext context)
        {
            Dictionary<string, DataReference>.KeyCollection keys;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                keys = this.GeneratedFiles.Keys;
            }

            foreach (string key in keys)
            {

                DataReference file = null;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    file = this.GeneratedFiles[key];
                }

                if (file != null)
                {
                    // Location is resolved before the unregister command runs.
                    string fileRelativeLocation = GetFileRelativeLocationQuery.InvokeAndWait(context, file);

                    string projectDirectory = context.Project.FileManager.GetProjectDirectoryPath();
                    string fullpath = Path.Combine(projectDirectory, fileRelativeLocation);

                    DisassociateFileWithContainerCommand.InvokeAndWait(context, file, this.Container.ContainerReference);
                    UnregisterFileCommand.InvokeAndWait(context, file, true, true);


                    System.Console.WriteLine("deleting file : " + fullpath);
                    File.Delete(fullpath);
                }
            }
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                GeneratedFiles.Clear();
            }
        }

        /// <summary>
        /// Writes each key with its full path to the console, using the same per-entry locking as
        /// ResetGeneratedFiles.
        /// </summary>
        public void PrintGeneratedFiles(IFullContext context)
        {
            Dictionary<string, DataReference>.KeyCollection keys;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                keys = this.GeneratedFiles.Keys;
            }

            foreach (string key in keys)
            {

                DataReference file = null;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    file = this.GeneratedFiles[key];
                }

                if (file != null)
                {
                    string fileRelativeLocation = GetFileRelativeLocationQuery.InvokeAndWait(context, file);

                    string projectDirectory = context.Project.FileManager.GetProjectDirectoryPath();
                    string fullpath = Path.Combine(projectDirectory, fileRelativeLocation);
                    Console.WriteLine("key {0} : file {1} ", key, fullpath);
                }
            }
        }

        /// <summary>
        /// Returns keys containing lowercase "mesh"; the list is empty when nothing matches. It
        /// reads GeneratedFiles without taking a lock.
        /// </summary>
        public void GetMeshFiles(out List<String> tags)
        {
            tags = new List<String>();

            foreach (string key in this.GeneratedFiles.Keys)
            {
                if (key.Contains("mesh"))
                {
                    tags.Add(key);
                }
            }
        }

        /// <summary>
        /// Returns the keys and full paths of generated files whose registered type matches
        /// filetype. The two output lists share indexes, so tags[i] belongs to filenames[i].
        /// </summary>
        public void GetResultsFiles(IFullContext context, string filetype, out List<String> tags, out List<String> filenames)
        {

            // Resolved once, then compared against the type of each file looked up by its full
            // path.
            DataReference transType = GetFileTypeQuery.InvokeAndWait(context, filetype);

            tags = new List<String>();
            filenames = new List<String>();

            Dictionary<string, DataReference>.KeyCollection keys;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                keys = this.GeneratedFiles.Keys;
            }

            foreach (string key in keys)
            {


                DataReference file = null;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    file = this.GeneratedFiles[key];
                }
                if (file != null)
                {
                    string fileRelativeLocation = GetFileRelativeLocationQuery.InvokeAndWait(context, file);

                    string projectDirectory = context.Project.FileManager.GetProjectDirectoryPath();
                    string fullpath = Path.Combine(projectDirectory, fileRelativeLocation);

                    DataReference resType = GetFileTypeOfFileQuery.InvokeAndWait(context, fullpath);

                    if (transType == resType)
                    {
                        tags.Add(key);
                        filenames.Add(fullpath);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the full path stored under selected_item, or null when the key is missing or
        /// holds null. No container lock is taken here.
        /// </summary>
        public string GetResults(IQueryContext context, string selected_item)
        {
            if (!this.GeneratedFiles.ContainsKey(selected_item))
            {
                return null;
            }
            DataReference file = this.GeneratedFiles[selected_item];
            if (file == null)
            {
                return null;
            }
            string fileRelativeLocation = GetFileRelativeLocationQuery.InvokeAndWait(context, file);

            string projectDirectory = context.Project.FileManager.GetProjectDirectoryPath();
            return Path.Combine(projectDirectory, fileRelativeLocation);
        }

        /// <summary>
        /// Copies the main and pub files through Utilities.CopyFile and associates the copies with
        /// this container. It then resets both references and clears GeneratedFiles, leaving no
        /// result files linked.
        /// </summary>
        public void DuplicateFiles(IFullContext context, string oldSystemName, string newSystemName, string destDir)
        {
            if (this.DataFile != null)
            {
                this.DataFile = Utilities.CopyFile(context, this.DataFile, oldSystemName, newSystemName, destDir);
                AssociateFileWithContainerCommand.InvokeAndWait(context, this.DataFile, this.Container.ContainerReference);
            }
            if (this.PubFile != null)
            {
                this.PubFile = Utilities.CopyFile(context, this.PubFile, oldSystemName, newSystemName, destDir);
                AssociateFileWithContainerCommand.InvokeAndWait(context, this.PubFile, this.Container.ContainerReference);
            }

            this.ResetCFXFile(context);
            this.ResetPubFile(context);
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                GeneratedFiles.Clear();
            }
            // Marks the object as needing an update after its result files were cleared.
            State = State.NotUpToDate;
        }

        /// <summary>
        /// Points references at their design point counterparts in targetDesignPointDirectoryName.
        /// A null filesToRemap remaps every reference; otherwise only the listed ones are remapped.
        /// No container locks are taken here.
        /// </summary>
        public void RemapFileReferences(IFullContext context, System.Collections.ObjectModel.ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
        {
            // Holds the old reference to pass to the query, because the property is overwritten by
            // the query's result.
            DataReference file = this.DataFile;
            if (this.DataFile != null)
            {
                if (filesToRemap == null || filesToRemap.Contains(this.DataFile))
                {
                    this.DataFile = GetDesignPointFileQuery.InvokeAndWait(context, file, targetDesignPointDirectoryName);
                }
            }
            
            file = this.PubFile;
            if (this.PubFile != null)
            {
                if (filesToRemap == null || filesToRemap.Contains(this.PubFile))
                {
                    this.PubFile = GetDesignPointFileQuery.InvokeAndWait(context, file, targetDesignPointDirectoryName);
                }
            }

            // Results go into a new dictionary so the one being enumerated is not changed during
            // the loop; unmapped entries keep their old reference.
            Dictionary<string, DataReference> newfilesdico = new Dictionary<string, DataReference>();
            foreach (string key in GeneratedFiles.Keys) {
                file = GeneratedFiles[key];
                DataReference newFile;
                if (filesToRemap == null || filesToRemap.Contains(file)) {
                    newFile = GetDesignPointFileQuery.InvokeAndWait(context, file, targetDesignPointDirectoryName);
                }
                else
                {
                    newFile = file;
                }
                newfilesdico.Add(key, newFile);
            }
            this.GeneratedFiles = newfilesdico;

        }

        /// <summary>
        /// Creates a fresh GUID and records it under dataType, adding the list the first time that
        /// type is seen. The returned GUID is the key later passed to RetrieveData and
        /// ReleaseConnection.
        /// </summary>
        public Guid AcquireConnection(IFullContext context, string dataType)
        {
            Guid newConnection = System.Guid.NewGuid();

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (!this.DataConnections.ContainsKey(dataType))
                {
                    this.DataConnections[dataType] = new List<Guid>();
                }

                this.DataConnections[dataType].Add(newConnection);
            }

            return newConnection;
        }
        /// <summary>
        /// Records a caller-supplied GUID. Since the store is a List, recording the same GUID twice
        /// leaves two entries.
        /// </summary>
        public Guid AcquireConnection(IFullContext context, string dataType, Guid g)
        {

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (!this.DataConnections.ContainsKey(dataType))
                {
                    this.DataConnections[dataType] = new List<Guid>();
                }

                this.DataConnections[dataType].Add(g);
            }

            return g;
        }

        /// <summary>
        /// Does nothing when the type or key is unknown. List.Remove drops only the first match,
        /// and an emptied list stays in the dictionary.
        /// </summary>
        public void ReleaseConnection(IFullContext context, Guid connectionKey, string dataType)
        {
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (this.DataConnections.ContainsKey(dataType))
                {
                    if (this.DataConnections[dataType].Contains(connectionKey))
                    {
                        this.DataConnections[dataType].Remove(connectionKey);
                    }
                }
            }
        }


        /// <summary>
        /// Returns this object's reference after running Update, once dataType and connectionKey
        /// pass the checks. Example: with no connections recorded, a call with type "X" and key k
        /// first stores X: [k] and then passes both checks.
        /// </summary>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey, string dataType)
        {
            Dictionary<string, List<Guid>> dict = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // dict refers to the same dictionary, so the entry added by AcquireConnection
                // below is visible through it.
                dict = this.DataConnections;
            }
            // This check only applies when no type at all is recorded. Once any connection exists,
            // an unknown type or key throws.
            if (dict.Count == 0)
            {
                AcquireConnection(context, dataType, connectionKey);
            }

            if (!dict.ContainsKey(dataType))
            {
                throw new Exception("Data Transfer: Attempt to retrieve data failed, data type not supported" + dataType);
            }

            if (!dict[dataType].Contains(connectionKey))
            {
                throw new Exception("Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey.ToString());
            }

            // Refreshes the linked files from the working directory before the reference is handed
            // out.
            this.Update(context);
            return this.GetDataReference();
        }
    }
}
