using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Snapshot;
using Melmedex.Rom.Utilities;
using Melmedex.Rom.Events;
using Melmedex.ParameterManager.Queries;


namespace Melmedex.Rom.Data
{
	/// <summary>
	/// Keeps the in-memory snapshot cache in step with the project: every snapshot file it
	/// references is registered with the project and listed in SnapshotFiles, and the cache index
	/// is saved as a registered file in the working folder.
	/// </summary>
	[TypeSpec]
	internal class SnapshotCacheHandler: IDisposable
	{
		readonly SnapshotCache _snapshotCache = new SnapshotCache();

		/// <summary>
		/// Parameterless constructor for the data spec system; FileContainer and WorkingFolder stay
		/// unset until it fills them.
		/// </summary>
		protected SnapshotCacheHandler()
		{
			SnapshotFiles = new List<DataReference>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fileContainer">Container to reference snapshot files</param>
		/// <param name="workingFolder">Folder containing the snapshot files</param>
		public SnapshotCacheHandler(DataContainerReference fileContainer, string workingFolder)
		{
			SnapshotFiles = new List<DataReference>();
			SnapshotCacheFile = null;

			FileContainer = fileContainer;
			WorkingFolder = workingFolder;
		}

		/// <summary>
		/// List of files referred by this cache
		/// </summary>
		[Spec(Label = "Snapshot files")]
		public List<DataReference> SnapshotFiles { get; set; }

		/// <summary>
		/// Return the snapshot cache
		/// </summary>
		[Spec(Label = "Snapshot cache file")]
		public DataReference SnapshotCacheFile { get; set; }

		/// <summary>
		/// Container for files to reference outside of the working folder.
		/// </summary>
		[Spec(Label = "File container")]
		public DataContainerReference FileContainer { get; set; }

		/// <summary>
		/// Folder containing the snapshot cache and snapshot files
		/// </summary>
		[Spec(Label = "Working folder")]
		public string WorkingFolder { get; set; }

		/// <summary>
		/// Return true if empty
		/// </summary>
		public bool IsEmpty
		{
			get { return !SnapshotFiles.Any(); }
		}

		/// <summary>
		/// Entries come from the in-memory cache, so they are empty until Resume or Push has run.
		/// </summary>
		public IEnumerable<SnapshotCacheEntry> Entries
		{
			get { return _snapshotCache.Entries; }
		}

		/// <summary>
		/// Looks up the cache entry whose input values match the design point's input parameters.
		/// </summary>
		public SnapshotCacheEntry Pull(IQueryContext context, DataReference designPoint)
		{
			using (var inputPoint = new UserPoint())
			{
				ParameterHelper.FillUserPoints(context, designPoint, inputPoint);
				return _snapshotCache.Pull(inputPoint);
			}
		}

		/// <summary>
		/// Push the snapshot.
		/// </summary>
		/// <param name="context">Write context.</param>
		/// <param name="inputPoint">Input point of the snapshot.</param>
		/// <param name="outputPoint">Output point of the snapshot.</param>
		/// <param name="snapshotName">Name of the file containing the snapshot, if it is a new file.</param>
		/// <param name="snapshotFile">Reference to the file containing the snapshot, if it is an existing file.</param>
		/// <param name="replace">If <c>true</c> replaces the previous value to that point.</param>
		/// <returns><c>true</c> if the point was added, <c>false</c> if a value already existed and the <c>replace</c> parameter was not <c>true</c>.</returns>
		public bool Push(IFullContext context, PointBase inputPoint, PointBase outputPoint, string snapshotName = null, DataReference snapshotFile = null, bool replace = false)
		{
			// Filled by ValidateBinaryFile after the entry has been stored.
			FileValidationStatus outSnapfileStatus = default(FileValidationStatus);
			if (snapshotName == null && snapshotFile == null)
			{
				throw new ArgumentException("When pushing a new entry to SnapshotCacheHandler, either snapshotName or snapshotFile must be provided");
			}
			// A new name means the file already sits in the working folder and is registered now;
			// registration throws if it is missing.
			snapshotFile = snapshotFile ?? RegisterNewSnapshotFile(context, snapshotName);
			// When only a reference is given, the cache stores the bare file name of its physical
			// path, not the full path.
			snapshotName = snapshotName ?? Path.GetFileName(context.Project.FileManager.GetPhysicalFilePath(context, snapshotFile));

			// Read before Push so that, on replace, the entry's previous snapshot file can still
			// be found and unregistered.
			var oldEntry = _snapshotCache.Pull(inputPoint);
			// Push returns false when an entry already exists for this input point.
			if (!_snapshotCache.Push(inputPoint, outputPoint, snapshotName))
			{
				if (replace)
				{
					var oldSnapshotName = oldEntry.SnapshotFile;
					// Matches on the project FileName property, since cache entries store only the
					// file name.
					var oldSnapshotReference = SnapshotFiles.Find(dr => oldSnapshotName == (string) GetEntityPropertyQuery.InvokeAndWait(context, dr, "FileName"));
					SnapshotFiles.Remove(oldSnapshotReference);
					UnregisterFileCommand.InvokeAndWait(context, oldSnapshotReference, true, true);

					// The update runs after the old file is unregistered, so the entry never
					// points at a dropped file.
					_snapshotCache.Update(inputPoint, outputPoint, snapshotName);

					if (oldSnapshotName != snapshotName)
					{
						var message = Message.Format("The snapshot file {0} has been replaced by the snapshot file {1}.", oldSnapshotName, snapshotName);
						Session.PublishMessage(context, MessageType.Information, "ROMSnapshotInfo", "ROM", message, null);
					}
				}
				else
				{
					// The rejected snapshot is unregistered so an unused file does not stay in the
					// project.
					SnapshotFiles.Remove(snapshotFile);
					UnregisterFileCommand.InvokeAndWait(context, snapshotFile, true, true);
					return false;
				}
			}

			// The index is saved before the file is validated, so a file with errors still stays
			// in the cache; validation only publishes a message.
			Save(context);
			var filePath = context.Project.FileManager.GetPhysicalFilePath(context, snapshotFile);
			var outMessage = RomObject.ValidateBinaryFile(filePath, ref outSnapfileStatus);

			switch (outSnapfileStatus)
			{
			case FileValidationStatus.Warning:
				Session.PublishMessage(context, MessageType.Warning, "ROMSnapshotWarning", "ROM", Message.Format("A snapshot file contains data that need attention."), outMessage);
				break;
			case FileValidationStatus.Error:
				Session.PublishMessage(context, MessageType.Error, "ROMSnapshotError", "ROM", Message.Format("A snapshot file contains invalid data."), outMessage);
				break;
			case FileValidationStatus.None:
			case FileValidationStatus.Valid:
				break;
			default:
				// Any status outside the known values throws, after the cache has already been
				// saved.
				throw new ArgumentOutOfRangeException();
			}
			return true;
		}

		/// <summary>
		/// Push the snapshot.
		/// </summary>
		/// <param name="context">Write context.</param>
		/// <param name="designPoint">Design point containing input and output values of the snapshot.</param>
		/// <param name="snapshotName">Name of the file containing the snapshot.</param>
		/// <param name="snapshotFile">Designpoint file containing the snapshot</param>
		/// <returns><c>true</c> if the point was added, <c>false</c> if a value already existed and the <c>replace</c> parameter was not <c>true</c>.</returns>
		public bool Push(IFullContext context, DataReference designPoint, string snapshotName = null, DataReference snapshotFile = null)
		{
			using (var inputPoint = new UserPoint())
			using (var outputPoint = new UserPoint())
			{
				ParameterHelper.FillUserPoints(context, designPoint, inputPoint, outputPoint);
				// Always replaces, so rerunning a design point overwrites its earlier snapshot.
				var pushed = Push(context, inputPoint, outputPoint, snapshotName, snapshotFile, true);
				if (pushed)
				{
					// The event fires only when the entry was stored, and always here since
					// replace is true.
					new SnapshotProducedEvent(WorkingFolder, designPoint, snapshotName ?? Path.GetFileName(context.Project.FileManager.GetPhysicalFilePath(context, snapshotFile))).PublishAndWait(context);
				}
				return pushed;
			}
		}

		public void Update(IFullContext context, DataReference designPoint)
		{
			using (var inputPoint = new UserPoint())
			using (var outputPoint = new UserPoint())
			{
				ParameterHelper.FillUserPoints(context, designPoint, inputPoint, outputPoint);
				// Passes an empty snapshot name and saves only when an entry was updated.
				if (_snapshotCache.Update(inputPoint, outputPoint, string.Empty))
				{
					Save(context);
				}
			}
		}

		public void ImportSnapshot(IFullContext context, Dictionary<object, double> scalarValues, string snapshotName)
		{
			DataReference snapshotFile = null;
			try
			{
				// Registered first so the catch block can undo it if a parameter cannot be
				// resolved.
				snapshotFile = RegisterNewSnapshotFile(context, snapshotName);

				using (var inputPoint = new UserPoint())
				using (var outputPoint = new UserPoint())
				{
					foreach (var kv in scalarValues)
					{
						var parameterRef = kv.Key;
						var value = kv.Value;
						// Keys may be parameter references or names; a key of any other type
						// leaves this null and aborts the import.
						DataReference parameter = null;
						if (parameterRef is DataReference)
						{
							parameter = (DataReference) parameterRef;
						}
						else if (parameterRef is string)
						{
							parameter = ParameterManager.Queries.GetParameterQuery.InvokeAndWait(context, (string) parameterRef);
						}
						if (parameter == null)
						{
							throw new InvalidOperationException(
								Message.Format("When importing a ROM snapshot a parameter was not recognized as such."));
						}
						string platformId = ParameterHelper.GetParameterPlatformID(context, parameter);
						// Unused parameters, and any other usage, are dropped from both points.
						switch (ParameterHelper.GetParameterUsage(context, parameter))
						{
							case RomParameterUsage.Input:
								inputPoint.SetValue(platformId, value);
								break;
							case RomParameterUsage.Output:
								outputPoint.SetValue(platformId, value);
								break;
							case RomParameterUsage.Unused:
								break;
							default:
								break;
						}
					}

					Push(context, inputPoint, outputPoint, null, snapshotFile, true);
				}
			}
			catch
			{
				if (snapshotFile != null)
				{
					SnapshotFiles.Remove(snapshotFile);
					UnregisterFileCommand.InvokeAndWait(context, snapshotFile, true, true);
				}
				// Rethrown after cleanup so the caller still sees the original failure.
				throw;
			}
		}

		public void ClearCache(IFullContext context)
		{
			foreach (var snapshotFile in SnapshotFiles)
			{
				UnregisterFileCommand.InvokeAndWait(context, snapshotFile, true, true);
			}
			SnapshotFiles.Clear();

			// Nothing was ever saved and there is nothing in memory, so no cache file needs
			// writing.
			if (SnapshotCacheFile == null && !_snapshotCache.Entries.Any())
			{
				return;
			}
			_snapshotCache.Clear();
			Save(context);
		}

		/// <summary>
		/// Unlike ClearCache, this also unregisters the cache index file, so the next Save
		/// registers a new one.
		/// </summary>
		public void ClearCacheAndIndex(IFullContext context)
		{
			ClearCache(context);

			if (SnapshotCacheFile != null)
			{
				UnregisterFileCommand.InvokeAndWait(context, SnapshotCacheFile, true, true);
				SnapshotCacheFile = null;
			}
		}

		public void RemoveParameters(IFullContext context, IEnumerable<DataReference> parameters)
		{
			// Skips the Parameters lock and the save when there is no cache to change.
			if (SnapshotCacheFile == null && !_snapshotCache.Entries.Any())
			{
				return;
			}

			List<string> parameterIds;
			// Platform IDs are read under a read lock on the Parameters container; the cache is
			// changed after the lock is released.
			using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
			{
				parameterIds = parameters.Select(parameter => ParameterHelper.GetParameterPlatformID(context, parameter)).ToList();
			}
			foreach (var parameterId in parameterIds)
			{
				_snapshotCache.RemoveParameter(parameterId);
			}
			Save(context);
		}

		public void RemoveSnapshots(IFullContext context, IEnumerable<DataReference> snapshots)
		{
			if (SnapshotCacheFile == null && !_snapshotCache.Entries.Any())
			{
				return;
			}

			foreach (var snapshot in snapshots)
			{
				// The file name is read before the file is unregistered, since it is the key for
				// removing cache entries.
				var snapshotName = (string)GetEntityPropertyQuery.InvokeAndWait(context, snapshot, "FileName");
				_snapshotCache.RemoveEntriesWithSnapshot(snapshotName);
				UnregisterFileCommand.InvokeAndWait(context, snapshot, true, true);
				SnapshotFiles.Remove(snapshot);

			}
			Save(context);
		}

		public void Save(IFullContext context)
		{
			// The index always has the same name in the working folder, so each save overwrites it
			// after the previous copy is moved to backup.
			string targetName = "cache." + Constants.SnapshotCacheFileExtension;
			string targetFullName = Files.GetFullPath(context, WorkingFolder, targetName);

			context.Project.FileManager.MoveFileToBackup(targetFullName);
			_snapshotCache.Save(targetFullName);

			// Registered only on the first save; later saves rewrite the same registered file.
			if (SnapshotCacheFile == null)
			{
				SnapshotCacheFile = RegisterAndAssociateFile(context, targetName, FileTypes.SnapsotCache.GetReference(context));
			}

			// Listeners are told after every save that the cache has changed.
			new SnapshotCacheInvalidatedEvent(WorkingFolder).PublishAndWait(context);
		}

		public void Resume(IFullContext context)
		{
			// Without a saved index there is nothing to reload.
			if (SnapshotCacheFile == null)
			{
				return;
			}

			var targetFullName = context.Project.FileManager.GetPhysicalFilePath(context, SnapshotCacheFile);
			_snapshotCache.Resume(targetFullName);

			//Register the snapshots of the cache that are not registered yet
			var registeredSnapshots = context.Project.FileManager.GetFilePaths(new DataReferenceSet(SnapshotFiles)).Select(Path.GetFileName);
			var snapshotToRegister = _snapshotCache.Entries.Where(entry => !registeredSnapshots.Contains(entry.SnapshotFile));
			
			foreach (var entry in snapshotToRegister)
			{
				RegisterNewSnapshotFile(context, entry.SnapshotFile);
			}
		}

		public void Dispose()
		{
			_snapshotCache.Dispose();
		}

		/// <summary>
		/// Register a new file to the project.
		/// </summary>
		/// <param name="context">Write context.</param>
		/// <param name="snapshotName">File name</param>
		/// <returns>File reference in the project.</returns>
		public DataReference RegisterNewSnapshotFile(IProtectedContext context, string snapshotName)
		{
			// Throws when the file is not in the working folder or registration fails, and it is
			// then not added to SnapshotFiles.
			var snapshotFile = RegisterAndAssociateFile(context, snapshotName, FileTypes.Snapshot.GetReference(context));
			SnapshotFiles.Add(snapshotFile);
			return snapshotFile;
		}

		/// <summary>
		/// Register and associate a file to the ROM container.
		/// </summary>
		/// <param name="context">Write context.</param>
		/// <param name="fileName">File name.</param>
		/// <param name="fileType">file type reference for the register file command</param>
		/// <returns>File reference in the project.</returns>
		private DataReference RegisterAndAssociateFile(IProtectedContext context, string fileName, DataReference fileType = null)
		{
			var fullFileName = Files.GetFullPath(context, WorkingFolder, fileName);
			if (!File.Exists(fullFileName))
			{
				throw new FileNotFoundException("The file doesn't exist.", fullFileName);
			}

			// A null reference here means registration failed, and that becomes an exception.
			var fileReference = RegisterFileCommand.InvokeAndWait(context, fullFileName, null, fileType);
			if (fileReference == null)
			{
				throw new Exception(string.Format("Failed to register the file {0} to the ROM addin.", fullFileName));
			}
			// Linking the file to FileContainer is what ties it to this ROM's files.
			AssociateFileWithContainerCommand.InvokeAndWait(context, fileReference, FileContainer);
			return fileReference;
		}
	}
}
