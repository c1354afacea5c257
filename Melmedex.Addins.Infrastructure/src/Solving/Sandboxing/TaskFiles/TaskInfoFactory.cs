/*
 * Builds the task file and task directory descriptors that a solver task registers with its
 * sandbox, choosing the concrete subclass from the path, an optional inquire tag and an optional
 * stored type name. The public methods take a SolverTask and forward it, as an
 * IOwnWorkingDirectory, to internal overloads. Those overloads chain down, filling in defaults
 * such as FileType.Normal, a null InquireFileInfo and an empty original type. Every path first
 * runs IsNameExternal: a rooted path outside the working directory becomes an external info for
 * plain files and directories, while the interrupt, cancel, failure, exclusion, appended and
 * transcript creators throw instead. Non-external plain files and directories then go through the
 * private CreateCorrectType methods, and the storage overloads rebuild saved descriptors through
 * the same route.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.Copiers;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
	// you create task files and task directory infos and tell the sandbox object about them.
	// the SolverTask also tells the sandbox object to create the remainder of the copy declaration files.
	// this class is used to create such ojbects.
	// other addins or steps could use this factory to create them for their own needs.
	// cast to the proper object yourself if you need a specific TaskfileInfo object.
	public static class TaskInfoFactory
	{
		/// <summary>
		/// Public entry points are thin forwarders; the SolverTask is passed where an
		/// IOwnWorkingDirectory is expected, so its WorkingDirectory decides what counts as
		/// external.
		/// </summary>
		public static TaskFileInfo CreateTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateTaskFileInfo(associatedTask, fileName);
		}

		public static TaskFileInfo CreateTaskFileInfo(SolverTask associatedTask, string fileName, FileType fileType)
		{
			return InternalCreateTaskFileInfo(associatedTask, fileName, fileType);
		}

		public static InterruptTaskFileInfo CreateInterruptTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateInterruptTaskFileInfo(associatedTask, fileName);
		}

		public static InterruptTaskFileInfo CreateInterruptTaskFileInfo(SolverTask associatedTask, string fileName,
		                                                                FileType fileType)
		{
			return InternalCreateInterruptTaskFileInfo(associatedTask, fileName, fileType);
		}

		public static CancelTaskFileInfo CreateCancelTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateCancelTaskFileInfo(associatedTask, fileName);
		}

		public static CancelTaskFileInfo CreateCancelTaskFileInfo(SolverTask associatedTask, string fileName,
		                                                                FileType fileType)
		{
			return InternalCreateCancelTaskFileInfo(associatedTask, fileName, fileType);
		}

        public static FailureTaskFileInfo CreateFailureTaskFileInfo(SolverTask associatedTask, string fileName)
        {
            return InternalCreateFailureTaskFileInfo(associatedTask, fileName);
        }

        public static FailureTaskFileInfo CreateFailureTaskFileInfo(SolverTask associatedTask, string fileName,
                                                                        FileType fileType)
        {
            return InternalCreateFailureTaskFileInfo(associatedTask, fileName, fileType);
        }


        //append
        public static TaskFileInfo CreateAppendedTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateAppendedTaskFileInfo(associatedTask, fileName);
		}

		public static TaskFileInfo CreateAppendedTaskFileInfo(SolverTask associatedTask, string fileName, FileType fileType)
		{
			return InternalCreateAppendedTaskFileInfo(associatedTask, fileName, fileType);
		}

		public static TaskFileInfo CreateAppendedTaskFileInfo(SolverTask associatedTask, string fileName, FileType fileType,
		                                                      InquireFileInfo inquireFileInfo)
		{
			return InternalCreateAppendedTaskFileInfo(associatedTask, fileName, fileType, inquireFileInfo);
		}

		/// <summary>
		/// Unlike the plain creators, the transcript creator has no FileType parameter; the
		/// internal method always uses FileType.Transcript.
		/// </summary>
		public static TaskFileInfo CreateSolverTranscriptTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateSolverTranscriptTaskFileInfo(associatedTask, fileName);
		}

		// Special Cases item
		public static ExclusionTaskFileInfo CreateExclusionTaskFileInfo(SolverTask associatedTask, string fileName)
		{
			return InternalCreateExclusionTaskFileInfo(associatedTask, fileName);
		}

		/// <summary>
		/// This overload sits apart from the other plain creators but follows the same route, so a
		/// special tag in inquireFileInfo can still yield a cancel, exclusion, failure or
		/// transcript info.
		/// </summary>
		public static TaskFileInfo CreateTaskFileInfo(SolverTask associatedTask, string fileName, FileType fileType,
		                                              InquireFileInfo inquireFileInfo)
		{
			return InternalCreateTaskFileInfo(associatedTask, fileName, fileType, inquireFileInfo);
		}

		// Directory Methods
		public static ExclusionTaskDirectoryInfo CreateExclusionTaskDirectoryInfo(SolverTask associatedTask, string directoryName)
		{
			return InternalCreateExclusionTaskDirectoryInfo(associatedTask, directoryName);
		}

		public static TaskFileInfo CreateTaskDirectoryInfo(SolverTask associatedTask, string directoryName)
		{
			return InternalCreateTaskDirectoryInfo(associatedTask, directoryName);
		}

		public static TaskFileInfo CreateTaskDirectoryInfo(SolverTask associatedTask, string directoryName, InquireFileInfo inquireFileInfo)
		{
			return InternalCreateTaskDirectoryInfo(associatedTask, directoryName, inquireFileInfo);
		}

		// Utility Method
		public static IEnumerable<TaskFileInfo> AllFiles(SolverTask associatedTask)
		{
			return InternalAllFiles(associatedTask);
		}

		public static IEnumerable<TaskFileInfo> AllFilesAndDirectories(SolverTask associatedTask)
		{
			return InternalAllFilesAndDirectories(associatedTask);
		}

		// Internal Methods
		// Plain Vanilla directory and file
		internal static TaskFileInfo InternalCreateTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName)
		{
			// The default file type is FileType.Normal, and the chain continues with no inquire
			// info.
			return InternalCreateTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Normal);
		}

		internal static TaskFileInfo InternalCreateTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
		                                                        FileType fileType)
		{
			// The cast picks the InquireFileInfo overload; a bare null would match both that
			// overload and the string specialTag overload, and the call would not compile.
			return InternalCreateTaskFileInfo(associatedWorkingDirectory, fileName, fileType, (InquireFileInfo)null);
		}

		internal static TaskFileInfo InternalCreateTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
		                                                        FileType fileType, string specialTag)
		{
			// An empty tag is rejected along with null, and both raise ArgumentNullException.
			if (string.IsNullOrEmpty(specialTag))
			{
				throw new ArgumentNullException("specialTag");
			}

			return InternalCreateTaskFileInfo(associatedWorkingDirectory, fileName, fileType, new InquireFileInfo(specialTag));
		}

		internal static TaskFileInfo InternalCreateTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
		                                                        FileType fileType, InquireFileInfo inquireFileInfo)
		{
			// An empty originalType means there is no stored type name, so
			// CreateCorrectTypeOfTaskFileInfo skips the type lookup and decides by tag alone.
			return InternalCreateTaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo, string.Empty);
		}

		internal static TaskFileInfo InternalCreateTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
																FileType fileType, InquireFileInfo inquireFileInfo, string originalType)
		{
			// External names bypass the tag and type logic entirely: the result is an
			// ExternalTaskFileInfo that keeps the inquire info, and originalType is not used.
			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				return new ExternalTaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo);
			}
			else
			{
				return CreateCorrectTypeOfTaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo, originalType);
			}
		}


		internal static TaskFileInfo InternalCreateTaskFileInfoFromStorage(IOwnWorkingDirectory associatedWorkingDirectory, TaskFileStorage storageObject)
		{
			// The saved OriginalType is passed through so a stored AppendedTaskFileInfo comes back
			// as that type; inquire info is rebuilt only when the stored SpecialTag is non-empty.
			return InternalCreateTaskFileInfo(associatedWorkingDirectory, storageObject.FileName, storageObject.FileType, CreateInquireFileInfoFromStorageObject(storageObject), storageObject.OriginalType);
		}

		internal static InterruptTaskFileInfo InternalCreateInterruptTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                          string fileName)
		{
			return InternalCreateInterruptTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Normal);
		}

		internal static InterruptTaskFileInfo InternalCreateInterruptTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                          string fileName, FileType fileType)
		{
			// this is one that hace the synchronize attribute of sent_to_remote check set.  cannot be external

			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				throw new InvalidOperationException("External Interrupt task files are not valid");
			}
			else
			{
				return new InterruptTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
			}
		}
		
		internal static CancelTaskFileInfo InternalCreateCancelTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                          string fileName)
		{
			// Cancel files follow the same pattern as interrupt files: the default type is Normal,
			// and external names throw InvalidOperationException.
			return InternalCreateCancelTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Normal);
		}

		internal static CancelTaskFileInfo InternalCreateCancelTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                          string fileName, FileType fileType)
		{
			// this is one that hace the synchronize attribute of sent_to_remote check set.  cannot be external

			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				throw new InvalidOperationException("External Cancel task files are not valid");
			}
			else
			{
				return new CancelTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
			}
		}

        internal static FailureTaskFileInfo InternalCreateFailureTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
                                                                                  string fileName)
        {
            // Failure files follow the same pattern: the default type is Normal, and external
            // names throw InvalidOperationException.
            return InternalCreateFailureTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Normal);
        }

        internal static FailureTaskFileInfo InternalCreateFailureTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
                                                                                  string fileName, FileType fileType)
        {
            // this is one that hace the synchronize attribute of sent_to_remote check set.  cannot be external

            if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
            {
                throw new InvalidOperationException("External Failure task files are not valid");
            }
            else
            {
                return new FailureTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
            }
        }


		/// <summary>
		/// Exclusion infos take no FileType, and an external name throws InvalidOperationException.
		/// </summary>
		internal static ExclusionTaskFileInfo InternalCreateExclusionTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                          string fileName)
		{
			// this one cannot be external

			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				throw new InvalidOperationException("External exclusion task files are not valid");
			}
			else
			{
				return new ExclusionTaskFileInfo(associatedWorkingDirectory, fileName);
			}
		}

		/// <summary>
		/// The directory form of the exclusion check; its exception message uses the same wording
		/// as the file form.
		/// </summary>
		internal static ExclusionTaskDirectoryInfo InternalCreateExclusionTaskDirectoryInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                                    string directoryName)
		{
			// this one cannot be external either
			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, directoryName))
			{
				throw new InvalidOperationException("External exclusion task files are not valid");
			}
			else
			{
				return new ExclusionTaskDirectoryInfo(associatedWorkingDirectory, directoryName);
			}
		}

		internal static TaskFileInfo InternalCreateAppendedTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName)
		{
			return InternalCreateAppendedTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Normal);
		}

		internal static TaskFileInfo InternalCreateAppendedTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
		                                                                FileType fileType)
		{
			return InternalCreateAppendedTaskFileInfo(associatedWorkingDirectory, fileName, fileType, null);
		}

		internal static TaskFileInfo InternalCreateAppendedTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName,
		                                                                FileType fileType, InquireFileInfo inquireFileInfo)
		{
			// Appended and transcript creators reject external names with ArgumentException, not
			// the InvalidOperationException used by the interrupt, cancel, failure and exclusion
			// creators.
			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				throw new ArgumentException("fileName cannot be external to the associatedWorkingDirectory when creating an AppendedTaskFileInfo");
			}
			else
			{
				// Each appended info gets its own new AppendedTaskFileInfoCopier instance.
				return new AppendedTaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo,
				                                new AppendedTaskFileInfoCopier());
			}
		}

		internal static TaskFileInfo InternalCreateSolverTranscriptTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory,
		                                                                        string fileName)
		{
			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, fileName))
			{
				throw new ArgumentException(
					"fileName cannot be external to the associatedWorkingDirectory when creating a SolverTranscriptTaskFileInfo");
			}
			else
			{
				// FileType.Transcript is fixed here, whereas a "transcript" special tag routed
				// through CreateCorrectTypeOfTaskFileInfo keeps the caller's fileType.
				return new SolverTranscriptTaskFileInfo(associatedWorkingDirectory, fileName, FileType.Transcript);
			}
		}

		internal static TaskFileInfo InternalCreateTaskDirectoryInfo(IOwnWorkingDirectory associatedWorkingDirectory, string directoryName)
		{
			return InternalCreateTaskDirectoryInfo(associatedWorkingDirectory, directoryName, null);
		}

		internal static TaskFileInfo InternalCreateTaskDirectoryInfo(IOwnWorkingDirectory associatedWorkingDirectory, string directoryName,
		                                                             InquireFileInfo inquireFileInfo)
		{
			// Directories mirror files: an external name gives an ExternalTaskDirectoryInfo that
			// keeps the inquire info, and anything else goes through the tag check.
			if (IsNameExternal(associatedWorkingDirectory.WorkingDirectory, directoryName))
			{
				return new ExternalTaskDirectoryInfo(associatedWorkingDirectory, directoryName, inquireFileInfo);
			}
			else
			{
				return CreateCorrectTypeOfTaskDirectoryInfo(associatedWorkingDirectory, directoryName, inquireFileInfo);
			}
		}

		internal static TaskFileInfo InternalCreateTaskDirectoryInfoFromStorage(IOwnWorkingDirectory associatedWorkingDirectory, TaskDirectoryStorage storageObject)
		{
			// TaskDirectoryStorage is accepted where a TaskFileStorage is expected, so it must
			// derive from it; no original type is restored for directories.
			return InternalCreateTaskDirectoryInfo(associatedWorkingDirectory, storageObject.FileName, CreateInquireFileInfoFromStorageObject(storageObject));
		}

		internal static IEnumerable<TaskFileInfo> InternalAllFiles(IOwnWorkingDirectory associatedWorkingDirectory)
		{
			// Iterator method: nothing is built until enumeration, and each enumeration yields one
			// new TaskFileInfo named "*".
			yield return new TaskFileInfo(associatedWorkingDirectory, "*");
		}

		internal static IEnumerable<TaskFileInfo> InternalAllFilesAndDirectories(IOwnWorkingDirectory associatedWorkingDirectory)
		{
			// Same as InternalAllFiles, except that the wildcard entry is a TaskDirectoryInfo
			// returned as a TaskFileInfo.
			yield return new TaskDirectoryInfo(associatedWorkingDirectory, "*");
		}

		// return if the file path is external to the working directory
		internal static bool IsNameExternal(string workingDirectory, string fileName)
		{
			// Only rooted paths can be external. For example, with working directory C:\work, a
			// name such as out\a.dat returns false without any further check. D:\data\a.dat
			// returns true unless PathUtilities reports it as lying under C:\work.
			if (Path.IsPathRooted(fileName))
			{
				// it's an absolute path
				// check that it's not relative to the current working directory
				if (PathUtilities.PathIsRelativeToDirectory(fileName, workingDirectory))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			// we just get the fileName
			return false;
		}

		internal static TaskFileInfo InternalCreateRenamedTaskFileInfo(TaskFileInfo taskFileInfo, string alternateDestinationName)
		{
			// Delegates to the instance's own clone method; no external check or type selection
			// happens here.
			return taskFileInfo.CloneTaskFileWithAlternateDestinationName(alternateDestinationName);
		}

		// Private methods to separate the irritating logic to actually create the file
		private static TaskFileInfo CreateCorrectTypeOfTaskFileInfo(IOwnWorkingDirectory associatedWorkingDirectory, string fileName, FileType fileType,
		                                                            InquireFileInfo inquireFileInfo, string originalType)
		{
			// Only a non-empty SpecialTag routes to a special type; otherwise OriginalType decides
			// between an appended and a plain TaskFileInfo.
			if (inquireFileInfo != null
			    && !string.IsNullOrEmpty(inquireFileInfo.SpecialTag))
			{
				TaskFileInfo fi = null;

				// Only "cancel", "exclude", "failure" and "transcript" are reserved. Any other tag
				// leaves fi null, and the method falls through to the original-type check with the
				// inquire info kept.
				switch (inquireFileInfo.SpecialTag)
				{
					case "cancel":
						fi = new CancelTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
						break;
					case "exclude":
						// Exclusion infos ignore fileType and the inquire info.
						fi = new ExclusionTaskFileInfo(associatedWorkingDirectory, fileName);
						break;
					case "failure":
						fi = new FailureTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
						break;
					case "transcript":
						fi = new SolverTranscriptTaskFileInfo(associatedWorkingDirectory, fileName, fileType);
						break;
				}
				if (fi != null)
				{
					// A reserved tag is only valid with DoNotPoll set. For example, an
					// InquireFileInfo tagged "cancel" that polls throws ArgumentException, and the
					// message includes fileName.
					if (!inquireFileInfo.DoNotPoll)
					{
						throw new ArgumentException("inquireFileInfo can not use a reserved special tag and have a polling interval : " +
						                            fileName);
					}
					return fi;
				}
			}

			// No tag or an unknown one falls back to the stored type name, letting a stored
			// appended info come back with its own type.
			if (!string.IsNullOrEmpty(originalType))
			{
				// Type.GetType returns null for a name it cannot resolve. A null type is not
				// TaskFileInfo, so an unresolvable name also ends in the InvalidOperationException
				// below.
				Type type = Type.GetType(originalType);
				if (type == typeof(AppendedTaskFileInfo))
				{
					// This constructor call passes no copier argument, unlike
					// InternalCreateAppendedTaskFileInfo, which supplies a new
					// AppendedTaskFileInfoCopier.
					return new AppendedTaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo);
				}
				else if (type != typeof(TaskFileInfo))
				{
					throw new InvalidOperationException("The TaskFileInfo cannot be created using this mechanism since code to support it has not been added.  Type is : " +
					                                    originalType);
				}
			}

			// Reached with no usable tag and either no original type or one naming TaskFileInfo.
			return new TaskFileInfo(associatedWorkingDirectory, fileName, fileType, inquireFileInfo);
		}


		private static TaskFileInfo CreateCorrectTypeOfTaskDirectoryInfo(IOwnWorkingDirectory associatedWorkingDirectory, string directoryName, InquireFileInfo inquireFileInfo)
		{
			if (inquireFileInfo != null
			    && !string.IsNullOrEmpty(inquireFileInfo.SpecialTag))
			{
				TaskFileInfo fi = null;

				// For directories, "exclude" is the only reserved tag; the file-only tags such as
				// "cancel" produce an ordinary TaskDirectoryInfo that carries the tag in its
				// inquire info.
				switch (inquireFileInfo.SpecialTag)
				{
					case "exclude":
						fi = new ExclusionTaskDirectoryInfo(associatedWorkingDirectory, directoryName);
						break;
				}
				if (fi != null)
				{
					// The same DoNotPoll rule as for files applies: an exclusion directory tag
					// combined with polling throws ArgumentException naming the directory.
					if (!inquireFileInfo.DoNotPoll)
					{
						throw new ArgumentException("inquireFileInfo can not use a reserved special tag and have a polling interval : " +
						                            directoryName);
					}
					return fi;
				}
			}

			// Directories have no original-type lookup, so every non-reserved case ends here.
			return new TaskDirectoryInfo(associatedWorkingDirectory, directoryName, inquireFileInfo);
		}


		private static InquireFileInfo CreateInquireFileInfoFromStorageObject(TaskFileStorage storageObject)
		{
			// Without a tag no InquireFileInfo is built at all, so a stored PollingInterval is not
			// carried over unless SpecialTag is non-empty.
			if (!string.IsNullOrEmpty(storageObject.SpecialTag))
			{
				return new InquireFileInfo(storageObject.SpecialTag, storageObject.PollingInterval);
			}
			else
			{
				return null;
			}
		}
	}
}
