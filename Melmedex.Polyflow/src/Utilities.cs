using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Message = Melmedex.Core.Locale.Message;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Core.Units;


using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

namespace Melmedex.Polyflow
{
	/// <summary>
	/// Utilities class contains tools and methods required to
	///  manage polyflow data, directories and design points
	/// results and parameters.
	/// </summary>
	// ==============
	// Public methods
	// ==============
	//
	// public static string Absolute2RelativePath(string basePath, string absolutePath);
	//
	// public static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cRef);
	//
	// public static DataObjectContainer GetContainerObject(DataContainerReference containerRef, IQueryContext context, object addinKey);
	// public static DataObject GetMyObject (DataContainerReference containerRef, string type, IQueryContext context, object addinKey);
	// public static string getMshFileName (DataContainerReference containerRef, IQueryContext context);
	// public static string getDatFileName (DataContainerReference containerRef, IQueryContext context);
	//
	//
	// public static string findCFXFileName(string workingDirectory, IQueryContext context);
	// public static string findPubFileName(string workingDirectory, IQueryContext context);
	// public static bool existDatFile(IQueryContext context, DataContainerReference containerRef);
	// public static bool existMixingFiles(string workingDirectory, IQueryContext context);
	// public static bool existRestartFiles(string workingDirectory, IQueryContext context);
	//
	// public static DataObject GetPolyflowMshObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowDatObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolydataRcObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowInputsObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowRcObject(DataContainerReference containerRef, IQueryContext context);  // points to the Polyflow Results settings
	// public static DataObject GetPolymatSetupObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyfuseSetupObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowResObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowPostObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetExternalDataOutputObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetExternalDataSetupObject(DataContainerReference containerRef, IQueryContext context);
	//
	// public static DataObject GetComponentSolveSettingsEntity(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject GetPolyflowTransferMeshObject(DataContainerReference containerRef, IQueryContext context);
	//
	// public static DataObject findPolyflowSetup(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject findPolyflowMesh(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject FindPolydataRcObject(DataContainerReference containerRef, IQueryContext context);
	// public static DataObject findPolyflowSolution(DataContainerReference containerRef, IQueryContext context);
	//
	// public static void LoadPolydataOptions(string configfile, string p3rcfile, List<string> args);
	// public static void LoadPolyflowOptions(IFullContext context, string configfile, string p3rcfile,
	//    out string udfFile, out int numThreads, List<string> args);
	// public static List<string> ReadConsole(string filename, out bool stopped);
	// public static string ExtractTaskType(string filename);
	// public static string ConvertTaskName(string task2);
	// public static void GetMeshListFromPubFile(string pubfile, out List<string> tags, out List<string> filenames);
	// public static void GetResultListFromPubFile(string pubfile,
	//   out List<string> tags, out List<string> filenames, out List<string> filetypes);
	// public static void GetRestartListFromPubFile(string pubfile, out List<string> tags, out List<string> filenames);
	// public static void GetCsvListFromPubFile(string pubfile, out List<string> tags, out List<string> filenames);
	// public static string GetMeshFromPubFile(string pubfile, string tag);
	// public static string GetResultFromPubFile(string pubfile, string tag, out bool format);
	// public static string GetRestartFromPubFile(string pubfile, string tag, out bool format);
	//
	// public static string ExtractFromLastResultPubFile(string pubfile, string filetype);
	// public static bool ExtractFormatFromLastResultPubFile(string pubfile, string filetype);
	//
	// public static ParameterAdapterTypeSpec CreateParameterTypeSpec(DataObjectContainer container, string QuantityName);
	// public static bool SetInputParameterValue(string updfilename, string paramId, string paramName, double value);
	// public static bool CheckInputParameterValue(string updfilename, string paramId, double value);
	// public static bool IsParameterSetCoherent(DataContainerReference SetupContainer, IQueryContext context);
	//
	// public static string getVersion (string fileName);
	//
	// public static bool hasMD5ServiceProvider();
	// public static string getMd5Hash(string fileName);
	// public static string getSHA1Hash(string fileName);
	// public static string getSHA1Hash(string fileName, string starting_string, string ending_string);
	// public static bool compareFileAgainstMD5HashCode(string filename, string refhash);
	// public static bool compareFileAgainstSHA1HashCode(string filename, string refhash);
	// public static bool compareHashCodes(string refHash, string testHash);
	// public static bool FileEquals(string filepath1, string filepath2);
	// public static bool FileContentEquals(string filepath1, string filepath2);
	//
	// public static void PutAllPermissions(string filename);
	//
	// public static void ResetDirectory(string curdir);
	// public static void CopyDirectory(string sourceDirectory, string targetDirectory);
	// public static DataReference CopyFile(IProtectedContext context, DataReference fileRef,
	//             string oldBaseName, string newBaseName, string workDir);
	// public static DataReference CopyFile(IProtectedContext context, DataReference fileRef,
	//             string oldBaseName, string newBaseName, string workDir, bool overwrite);
	//
	// public static string findPolyflowRoot();
	//
	// public static string getPolyflowExec(System.PlatformID platform, string executableName, bool useX86bin);
	// public static string getLocalExpandedPolyflowExec(string executableName);
	// public static string getPolyflowLinuxExec(string executableName);
	//
	// public static void PrintMessage(IFullContext context, string msg, string eventName, string eventSource);
	//
	// ==============================
	// Internal methods
	// ==============================
	//
	// internal static bool hasWriteAccessToFolder(string folderPath);
	// internal static void ConvertBackSlashesInFile(IFullContext context, string workingDirectory, string f);
	// internal static void RemapFilesReferences(IFullContext context, ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName);
	// internal static void RemapExternalFileReferences(ExternalDataOutput extr, IFullContext context, ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName);
	//
	// ==============================
	// Private fields and properties
	// ==============================
	// 
	// private static string AWPROOTStringForWindows {get;}
	// private static string AWPROOTStringForLinux { get; }
	//
	public class Utilities
	{

		private const string AWP_ROOT = "AWP_ROOT";

		/// <summary>
		/// builds a relative path from a fully qualified path
		/// with respect to another path
		/// </summary>
		/// <param name="basePath">partial base path</param>
		/// <param name="absolutePath">fully qualified path</param>
		/// <returns>relative path</returns>
		public static string Absolute2RelativePath(string basePath, string absolutePath)
		{
			// Splits on the running platform's separator only, so a path using the other separator
			// is treated as a single segment and shares no prefix unless it is identical.
			char sep;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				sep = '\\';
			}
			else
			{
				sep = '/';
			}

			// Get the subdirectories for the specified directories.
			String[] baseDirs = basePath.Split(sep);
			String[] absoluteDirs = absolutePath.Split(sep);
			// Get the minimum length of both directories
			int minDirs = baseDirs.Length < absoluteDirs.Length ? baseDirs.Length : absoluteDirs.Length;

			// Find the index of the last common directory
			int lastCommonRoot = -1;
			// Comparison is ordinal and case-sensitive even on Windows, so "C:\Work" and "c:\work"
			// share no common segment.
			for (int i = 0; i < minDirs; i++)
			{
				if (baseDirs[i] != absoluteDirs[i])
					break;
				// lastCommonRoot ends as the index of the last equal segment; e.g. base "C:\a\b"
				// and absolute "C:\a\c\f.txt" stop at index 1 ("a").
				lastCommonRoot = i;
			}
			// If we didn't find a common prefix then return the fully qualified absolute path
			if (lastCommonRoot == -1)
				return absolutePath;

			// Build up the relative path
			StringBuilder relativePath = new StringBuilder();

			// Add on the .. 
			for (int i = lastCommonRoot + 1; i < baseDirs.Length; i++)
			{
				// Empty segments from a trailing separator (base "C:\a\b\") add no "..", so a
				// trailing separator on the base does not change the result.
				if (baseDirs[i].Length > 0)
				{
					relativePath.Append(@"..");
					relativePath.Append(sep);
				}
			}

			// Add on the folders
			for (int i = lastCommonRoot + 1; i < absoluteDirs.Length - 1; i++)
			{
				relativePath.Append(absoluteDirs[i]);
				relativePath.Append(sep);
			}
			// The last segment is appended without a separator; for the example above the result
			// is "..\c\f.txt".
			relativePath.Append(absoluteDirs[absoluteDirs.Length - 1]);

			return relativePath.ToString();
		}

		/// <summary>
		/// find the System reference which contains a container
		/// </summary>
		/// <param name="context">: context to access project</param>
		/// <param name="cRef">: container reference</param>
		/// <returns>data reference to the system</returns>
		public static DataReference GetSystemReferenceFromContainerReference
			(IQueryContext context, DataContainerReference cRef)
		{
			DataReference aReference = null;

			DataReference componentReference =
				GetMasterComponentForContainerQuery.InvokeAndWait(context, cRef);

			// go from component to system
			if (componentReference != null)
			{
				aReference = GetSystemForComponentQuery.InvokeAndWait(context, componentReference);
			}
			return aReference;
		}

		//---------------------- context and containers management ----------------------------
		// Template containers management
		// Gets the setup container requested (to reach containers in the "create" mode)

		/// <summary>
		/// Access project and get container object
		/// </summary>
		/// <param name="containerRef">container reference</param>
		/// <param name="context">query context</param>
		/// <param name="addinKey">addin key</param>
		/// <returns>DataObjectContainer (may be null)</returns>
		public static DataObjectContainer GetContainerObject(DataContainerReference containerRef,
											IQueryContext context, object addinKey)
		{
			DataObjectContainer container = null;
			try
			{
				// Any failure while fetching the container, including a wrong addin key, is turned
				// into a null return, so callers test for null to detect the container kind.
				container = context.Project.GetContainerObject(containerRef, addinKey)
												as DataObjectContainer;
			}
			catch (Exception)
			{
				return null;
			}
			return container;
		}

		/// <summary>
		/// get a DataObject of type type from a given container
		/// </summary>
		/// <param name="containerRef">container reference</param>
		/// <param name="type">data object type</param>
		/// <param name="context">query context</param>
		/// <param name="addinKey">addin key</param>
		/// <returns>DataObject (may be null)</returns>
		public static DataObject GetMyObject(DataContainerReference containerRef, string type,
											IQueryContext context, object addinKey)
		{
			DataObjectContainer container = GetContainerObject(containerRef, context, addinKey);
			if (container == null)
			{
				return null;
			}
			// Returns only the first object of the requested type; any further objects of that
			// type in the container are ignored.
			foreach (DataObject c in container.GetDataObjectsByType(type))
			{
				return c;
			}
			return null;
		}

		/// <summary>
		/// getMshFileName: find mesh filename
		/// </summary>
		/// <param name="containerRef">container reference</param>
		/// <param name="context">query context</param>
		/// <returns>string: meshfile name</returns>
		public static string getMshFileName(DataContainerReference containerRef,
															IQueryContext context)
		{
			// case of datContainer
			PFLContainer polyflow_dat_container = (PFLContainer)GetContainerObject(
								containerRef, context, Addin.polyflowDatContainerKey);
			// A container fetched with the dat key is tried first; only when that yields no mesh
			// name does the search fall through to the result-container sources.
			if (polyflow_dat_container != null)
			{
				PolyflowMesh container
						= (PolyflowMesh)GetMyObject(containerRef, "PolyflowMesh", context,
										Addin.polyflowDatContainerKey);
				if (container != null)
				{
					return container.getMshFileName(context);
				}
			}

			// case of resContainer: must find the "CFD-Post/Polyflow Setup" container
			PFLContainer polyflow_res_container = (PFLContainer)GetContainerObject(
								containerRef, context, Addin.polyflowResContainerKey);
			if (polyflow_res_container != null)
			{
				// has sources ?
				Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>> sources
								= (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>)
										GetSourcesForContainerQuery.InvokeAndWait(context, containerRef);

				// find PolyflowSetup Objects
				foreach (DataContainerReference src in sources["PolyflowSetup"])
				{
					PolyflowMesh container
							= (PolyflowMesh)GetMyObject(src, "PolyflowMesh", context,
													Addin.polyflowDatContainerKey);
					if (container != null)
					{
						string filename = container.getMshFileName(context);
						if (filename != null)
							return filename;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// getDatFileName: find dat filename
		/// </summary>
		/// <param name="containerRef">container reference</param>
		/// <param name="context">query context</param>
		/// <returns>string: datfile name</returns>
		public static string getDatFileName(DataContainerReference containerRef,
															IQueryContext context)
		{
			// case of datContainer
			PolyflowSetup container
				= (PolyflowSetup)GetMyObject(containerRef, "PolyflowSetup", context,
						Addin.polyflowDatContainerKey);
			if (container != null)
			{
				return container.getDatFileName(context);
			}

			// case of resContainer: must find the "CFD-Post/Polyflow Setup" container
			PFLContainer polyflow_res_container = (PFLContainer)GetContainerObject(
								containerRef, context, Addin.polyflowResContainerKey);
			if (polyflow_res_container != null)
			{
				// has sources ?
				Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>> sources
								= (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>)
										GetSourcesForContainerQuery.InvokeAndWait(context, containerRef);

				// find PolyflowSetup Objects
				foreach (DataContainerReference src in sources["PolyflowSetup"])
				{
					// Recurses with each source reference; a source that is itself a dat container
					// ends the recursion in the first branch.
					string filename = getDatFileName(src, context);
					if (filename != null)
						return filename;
				}
			}

			return null;
		}

		// param 1 working_directory
		//        2 runtime context
		// returns CFX file name
		public static string findCFXFileName(string workingDirectory, IQueryContext context)
		{
			// no filename => no way to find :-(
			if (String.IsNullOrEmpty(workingDirectory))
			{
				System.Console.WriteLine("found empty workingDirectory ! Unable to find CFX file.");
				return null;
			}

			// The CFX result is looked up only under <workingDirectory>/Outputs/cfx.res; no other
			// location is tried.
			string file_name = Path.Combine(Path.Combine(workingDirectory, "Outputs"), "cfx.res");
			if (File.Exists(file_name))
			{
				return file_name;
			}
			return null;
		}

		// param 1 working_directory
		//        2 runtime context
		// returns PUB file name
		public static string findPubFileName(string workingDirectory, IQueryContext context)
		{
			// no filename => no way to find :-(
			if (String.IsNullOrEmpty(workingDirectory))
			{
				System.Console.WriteLine("found empty workingDirectory ! Unable to find pub file.");
				return null;
			}

			string file_name = Path.Combine(workingDirectory, "last_result.pub");
			if (File.Exists(file_name))
			{
				return file_name;
			}
			return null;
		}

		// param 1 system component context
		//        2 container reference for the source system in dependency query
		// returns true if dat file exists
		public static bool existDatFile(IQueryContext context, DataContainerReference containerRef)
		{
			PolyflowSetup polySetup = (PolyflowSetup)findPolyflowSetup(containerRef, context);
			if (polySetup == null)
			{
				return false;
			}
			string name = polySetup.getDatFileName(context);
			if (String.IsNullOrEmpty(name))
			{
				return false;
			}
			if (File.Exists(name))
				return true;
			return false;
		}

		// param 1 working_directory
		//        2 runtime context
		// returns true if mixing files exists
		public static bool existMixingFiles(string workingDirectory,
																IQueryContext context)
		{
			// no filename => no way to find :-(
			if (String.IsNullOrEmpty(workingDirectory))
			{
				System.Console.WriteLine("found empty workingDirectory ! Unable to find MIX file(s).");
				return false;
			}

			string out_location = Path.Combine(workingDirectory, "Outputs");

			// does mix file(s) exists in working_directory/Outputs ?
			if (Directory.Exists(out_location))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(out_location);
				// Two patterns are used so the check also finds upper-case extensions on file
				// systems that are case-sensitive.
				FileInfo[] mixedfiles = dirInfo.GetFiles("*.mix");
				FileInfo[] mixedfiles2 = dirInfo.GetFiles("*.MIX");
				if ((mixedfiles.Length + mixedfiles2.Length) > 0)
				{
					return true;
				}
			}
			return false;
		}

		// param 1 system component context
		// returns true if restart files exists
		public static bool existRestartFiles(string workingDirectory,
																IQueryContext context)
		{
			// no filename => no way to find :-(
			if (String.IsNullOrEmpty(workingDirectory))
			{
				System.Console.WriteLine("found empty workingDirectory ! Unable to find restart file(s).");
				return false;
			}

			// get pub file name
			string pubfile = findPubFileName(workingDirectory, context);
			if (string.IsNullOrEmpty(pubfile))
			{
				return false;
			}
			// Restart files count as present only when the last restart, last result and last mesh
			// listed in last_result.pub all exist on disk; the first missing one returns false.
			string tag = "last restart";
			bool format;
			string res = GetRestartFromPubFile(pubfile, tag, out format);
			if (String.IsNullOrEmpty(res))
			{
				return false;
			}
			if (!File.Exists(res))
			{
				return false;
			}
			tag = "last result";
			res = GetResultFromPubFile(pubfile, tag, out format);
			if (String.IsNullOrEmpty(res))
			{
				return false;
			}
			if (!File.Exists(res))
			{
				return false;
			}
			tag = "last mesh";
			res = GetMeshFromPubFile(pubfile, tag);
			if (String.IsNullOrEmpty(res))
			{
				return false;
			}
			if (!File.Exists(res))
			{
				return false;
			}
			return true;
		}


		//---------------------- context and containers management ----------------------------
		// Template containers management

		public static DataObject GetPolyflowMshObject(DataContainerReference containerRef,
													  IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowMesh", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolyflowDatObject(DataContainerReference containerRef,
													  IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowSetup", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolydataRcObject(DataContainerReference containerRef,
													 IQueryContext context)
		{
			return GetMyObject(containerRef, "PolydataPreference", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolyflowInputsObject(DataContainerReference containerRef,
													     IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowInputs", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolyflowRcObject(DataContainerReference containerRef,
													 IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowPreference", context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetPolymatSetupObject(DataContainerReference containerRef,
													   IQueryContext context)
		{
			return GetMyObject(containerRef, "PolymatSetup", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolyfuseSetupObject(DataContainerReference containerRef,
													    IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyfuseSetup", context, Addin.polyflowDatContainerKey);
		}

		public static DataObject GetPolyflowResObject(DataContainerReference containerRef,
													  IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowSolution", context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetPolyflowPostObject(DataContainerReference containerRef,
													   IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowSolutionType", context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetExternalDataOutputObject(DataContainerReference containerRef,
													         IQueryContext context)
		{
			return GetMyObject(containerRef, "ExternalDataOutput", context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetExternalDataSetupObject(DataContainerReference containerRef,
													        IQueryContext context)
		{
			return GetMyObject(containerRef, "ExternalDataSetup", context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetComponentSolveSettingsEntity(DataContainerReference containerRef,
					 										     IQueryContext context)
		{
			return GetMyObject(containerRef, "ComponentSolveSettingsForAddin",
																context, Addin.polyflowResContainerKey);
		}

		public static DataObject GetPolyflowTransferMeshObject(DataContainerReference containerRef,
													           IQueryContext context)
		{
			return GetMyObject(containerRef, "PolyflowTransferMesh", context, Addin.polyflowResContainerKey);
		}

		public static DataObject findPolyflowSetup(DataContainerReference containerRef,
												   IQueryContext context)
		{
			// direct approach : returns a PolyflowSetup object
			PolyflowSetup dat = (PolyflowSetup)GetMyObject(containerRef, "PolyflowSetup", context,
																Addin.polyflowDatContainerKey);
			if (dat != null)
			{
				return dat;
			}

			// indirect approach, for post
			PolyflowSolution res = (PolyflowSolution)findPolyflowSolution(containerRef, context);
			if (res != null)
			{
				// Recurses through the solution's source containers, returning the first setup
				// found depth-first.
				foreach (DataContainerReference cRef in res.GetSourceReferences(context))
				{
					dat = (PolyflowSetup)findPolyflowSetup(cRef, context);
					if (dat != null)
						return dat;
				}
			}
			return null;
		}

		public static DataObject findPolyflowMesh(DataContainerReference containerRef,
												  IQueryContext context)
		{
			// direct approach : returns a PolyflowMesh object
			PolyflowMesh dat = (PolyflowMesh)GetMyObject(containerRef, "PolyflowMesh", context,
				Addin.polyflowDatContainerKey);
			if (dat != null)
			{
				return dat;
			}

			// indirect approach, for post
			PolyflowSolution res = (PolyflowSolution)findPolyflowSolution(containerRef, context);
			if (res != null)
			{
				foreach (DataContainerReference cRef in res.GetSourceReferences(context))
				{
					dat = (PolyflowMesh)findPolyflowMesh(cRef, context);
					if (dat != null)
						return dat;
				}
			}
			return null;
		}

		public static DataObject FindPolydataRcObject(DataContainerReference containerRef,
													  IQueryContext context)
		{
			// direct approach : returns a PolydataRc object
			PolydataRc dat = (PolydataRc)GetMyObject(containerRef, "PolydataPreference", context,
				Addin.polyflowDatContainerKey);
			if (dat != null)
			{
				return dat;
			}

			// indirect approach, for post
			PolyflowSolution res = (PolyflowSolution)findPolyflowSolution(containerRef, context);
			if (res != null)
			{
				foreach (DataContainerReference cRef in res.GetSourceReferences(context))
				{
					dat = (PolydataRc)FindPolydataRcObject(cRef, context);
					if (dat != null)
						return dat;
				}
			}
			return null;
		}

		public static DataObject findPolyflowSolution(DataContainerReference containerRef, IQueryContext context)
		{
			// direct approach : returns a PolyflowSolution object
			PolyflowSolution dat = (PolyflowSolution)GetMyObject(containerRef, "PolyflowSolution", context,
				Addin.polyflowResContainerKey);
			if (dat != null)
			{
				return dat;
			}
			return null;
		}

		/// <summary>
		/// Reformat polydata options.dat as a "convenient" string
		/// </summary>
		/// <param name="configfile">file containing all options</param>
		/// <param name="p3rcfile">p3rc file to write</param>
		/// <param name="args">arguments</param>
		public static void LoadPolydataOptions(string configfile,
													string p3rcfile, List<string> args)
		{
			// Option file format: a keyword line followed by its value lines; "Arg" takes exactly
			// one following line, "p3rc" a count N then N lines.
			StreamReader reader = new StreamReader(configfile);

			while (true)
			{
				string line = reader.ReadLine();
				if (line == null)
				{
					break;
				}
				if (line == "Arg")
				{
					// get another argument
					args.Add(reader.ReadLine());
				}
				else if (line == "p3rc")
				{
					// get p3rc settings
					StreamWriter p3rcStream = new StreamWriter(p3rcfile);
					// Each "p3rc" block creates the p3rc file anew, so only the last block in the
					// option file is kept.
					int count = Convert.ToInt32(reader.ReadLine());
					for (int i = 0; i < count; i++)
					{
						p3rcStream.WriteLine(reader.ReadLine());
					}
					p3rcStream.Close();
				}
			}
			reader.Close();
		}

		/// <summary>
		/// Reformat polyflow options.dat as a "convenient" string
		/// </summary>
		/// <param name="context">context</param>
		/// <param name="configfile">file containing all options</param>
		/// <param name="p3rcfile">p3rc file to write</param>
		/// <param name="args">command line arguments</param>
		public static void LoadPolyflowOptions(IFullContext context, string configfile,
					string p3rcfile, out string udfFile, out int numThreads, List<string> args)
		{
			// Defaults returned when the option file does not set them: one thread and no UDF
			// file.
			numThreads = 1;
			udfFile = "";

			StreamReader reader = new StreamReader(configfile);
			bool dbuffer = false;
			// 64 is the default block size; the p3rc file gets BLAS lines only when the option
			// file gives another value.
			int blas3 = 64;
			bool p3rc = false;
			bool nofile = false;

			while (true)
			{
				string line = reader.ReadLine();
				if (line == null)
				{
					break;
				}
				if (line == "ExpertSystem")
				{
					string ES_item = reader.ReadLine();
					// "no" is mapped to "nofile" and flagged so a warning is published once
					// reading ends.
					if (ES_item == "no")
					{
						args.Add("-ES");
						args.Add("nofile");
						nofile = true;
					}
					else if (ES_item == "nofile")
					{
						args.Add("-ES");
						args.Add("nofile");
					}
					else if (ES_item == "full (default)")
						// special case for the default value, to ensure backwards compatibility
					{
						args.Add("-ES");
						args.Add("full");
					}
					else
					{
						args.Add("-ES");
						args.Add(ES_item);
					}
				}
				else if (line == "DBUFFER")
				{
					dbuffer = true;
				}
				else if (line == "GPU")
				{
					args.Add("-acc");
					args.Add("nvidia");
					args.Add("-na");  // = number of accelerators
					args.Add("1");
				}
				else if (line.Contains("-acc"))
				{
					// add appropriate -acc <config> flag here.
					args.Add("-acc");
					args.Add(line.Substring(5));
				}
				else if (line.Contains("-na"))
				{
					// add -na <numberOfAccelerators> flag here..
					args.Add("-na");
					// Substring(4) assumes "-na <count>"; a line shorter than four characters
					// throws.
					args.Add(line.Substring(4));
				}
				else if (line == "BLAS3")
				{
					// A non-numeric value makes Convert.ToInt32 throw and leaves the reader
					// unclosed.
					blas3 = Convert.ToInt32(reader.ReadLine());
				}
				else if (line == "MeshDecomposition")
				{
					string temp = reader.ReadLine();
					if (temp != "Automatic (Default)")
					{
						args.Add("-opt");
						args.Add(temp);
					}
				}
				else if (line == "OMP_NUM_THREADS")
				{
					string omp_numthreads = reader.ReadLine();
					numThreads = Convert.ToInt32(omp_numthreads);
				}
				else if (line == "Arg")
				{
					// get other arguments
					string line2 = reader.ReadLine();
					if (line2.Length > 0)
					{
						// Splitting on single spaces keeps empty entries, so double spaces pass
						// empty arguments through.
						String[] dummies = line2.Split(' ');
						int countdummies = dummies.Length;
						if (countdummies > 0)
						{
							for (int idummy = 0; idummy < countdummies; idummy++)
							{
								args.Add(dummies[idummy]);
								// specific parsing in order to output the message below !
								// add -ES <option> case.
								if (dummies[idummy].Equals("-ES"))
								{
									int nextindex = idummy + 1;
									if (nextindex < countdummies)
									{
										// check for 'no' again, because of nofile
										if (dummies[nextindex].Equals("no"))
										{
											nofile = true;
											args.Add("nofile");
										}
										else
										{
											args.Add(dummies[nextindex]);
										}
										// skip next word in list
										idummy = nextindex;
									}
								}
							}
						}
					}
				}
				else if (line == "p3rc")
				{
					// get p3rc settings
					StreamWriter p3rcStream = new StreamWriter(p3rcfile);
					int count = Convert.ToInt32(reader.ReadLine());
					for (int i = 0; i < count; i++)
					{
						// A trailing space is added to every p3rc line, as in the DBUFFER and BLAS
						// lines written below.
						p3rcStream.WriteLine(reader.ReadLine() + " ");
					}
					p3rcStream.Close();
					p3rc = true;
				}
				else if (line == "UDF")
				{
					string isThereUdfFile = reader.ReadLine();
					if (isThereUdfFile == "TRUE")
					{
						int udfcount = Convert.ToInt32(reader.ReadLine());
						for (int i = 0; i < udfcount; i++)
						{
							// Only the last of the listed UDF file names is kept.
							udfFile = reader.ReadLine();
						}
					}
				}
			}
			reader.Close();

			// specific case to indicate that a file has to be created in order to
			// replace a no value
			if (nofile)
			{
				String msg = Message.Format("The argument '-ES no' for {0} is not available"
						+ " under Workbench. It is replaced by '-ES nofile'.", "Polyflow");
				StandardMessageEvent evt = new StandardMessageEvent(MessageType.Warning,
						"Unavailable option", "PrepRunSolver", msg, null);
				context.EventManager.PublishAndWait(evt);
			}

			// write p3rcfile
			StreamWriter writer;
			// Appends when a p3rc block already wrote the file this call; otherwise the file is
			// truncated, so the p3rc file is rewritten on every call.
			if (p3rc)
				writer = new StreamWriter(p3rcfile, true);
			else
				writer = new StreamWriter(p3rcfile);
			if (dbuffer)
			{
				writer.WriteLine("DBUFFER ");
			}
			// Any value other than 64 takes this branch, including values below 1, so the LEVEL1
			// branch below is never reached.
			if (blas3 != 64)
			{
				writer.WriteLine("BLAS LEVEL3 ");
				writer.WriteLine("BLOCS " + blas3 + " ");
			}
			else if (blas3 < 1)
			{
				writer.WriteLine("BLAS LEVEL1 ");
				writer.WriteLine("BLOCS 1 ");
			}

			writer.Close();
		}

		/// <summary>
		/// Reads a text output file referenced in pub file.
		/// Filters are set for expert system, warning & error messages,
		///  and also for mesh information in case of polydata.
		/// </summary>
		/// <param name="filename">output (console) filename</param>
		/// <param name="stopped">true if the session was interrupted</param>
		/// <returns></returns>
		public static List<string> ReadConsole(string filename, out bool stopped)
		{
			List<string> output = new List<string>();
			stopped = false;

			if (!File.Exists(filename))
			{
				return output;
			}

			StreamReader inreader;
			try
			{
				inreader = new StreamReader(filename);
			}
			catch (Exception e)
			{
				Console.WriteLine(" unable to open file " + filename);
				Console.WriteLine(" get exception :" + e.ToString());
				Console.WriteLine(" ==> assuming it is empty or not existing");
				return output;
			}

			while (true)
			{
				string line = inreader.ReadLine();
				if (line == null) break;
				// Interruption is only flagged; reading continues so later messages are still
				// collected.
				if (line.Contains("Session interrupted"))
				{
					stopped = true;
				}
				// --- parse message: syntax error
				if (line.Contains("Error in input"))
				{
					// Each captured message is framed by single-space lines so messages stay apart
					// in the output list.
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					// A syntax error ends the scan; messages after it are not collected.
					break;
				}
				// --- parse message: ERROR
				if (line.Contains("***  ERROR") || line.Contains("*** FATAL ERROR"))
				{
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					while (true)
					{
						line = inreader.ReadLine();
						if (line == null) break;
						// A block ends at its end marker or a "Hit CR to continue" prompt; the end
						// line itself is not copied.
						if (line.Contains("end of ERROR") || line.Contains("Hit CR to continue"))
						{
							break;
						}
						output.Add(line);
					}
					// End of file inside a block stops the outer loop, since the next Contains
					// call would fail on a null line.
					if (line == null) break;
				}
				// --- parse message: WARNING
				if (line.Contains("***  WARNING"))
				{
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					while (true)
					{
						line = inreader.ReadLine();
						if (line == null) break;
						if (line.Contains("end of WARNING") || line.Contains("Hit CR to continue"))
						{
							break;
						}
						output.Add(line);
					}
					if (line == null) break;
				}
				// --- parse message: INCONSISTENCY
				if (line.Contains("***  INCONSISTENCY"))
				{
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					while (true)
					{
						line = inreader.ReadLine();
						if (line == null) break;
						if (line.Contains("end of INCONSISTENCY") || line.Contains("Hit CR to continue"))
						{
							break;
						}
						output.Add(line);
					}
					if (line == null) break;
				}
				// --- parse message: CONVERSION 
				if (line.Contains("CONVERSION INFORMATION"))
				{
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					while (true)
					{
						line = inreader.ReadLine();
						if (line == null) break;
						if (line.Contains("end of INFORMATION") || line.Contains("Hit CR to continue"))
						{
							break;
						}
						output.Add(line);
					}
					if (line == null) break;
				}
				// --- mesh information 
				if (line.Contains("MESH INFORMATION"))
				{
					output.Add(" ");
					output.Add(line);
					output.Add(" ");
					while (true)
					{
						line = inreader.ReadLine();
						if (line == null) break;
						if (line.Contains("END OF MESH INFORMATION"))
						{
							break;
						}
						output.Add(line);
					}
					if (line == null) break;
				}
			}
			inreader.Close();
			return output;
		}

		/// <summary>
		/// extract type of run for solver - search for anything beginning with "TASK"!
		/// </summary>
		/// <param name="filename">datfile</param>
		/// <returns>type of run</returns>
		public static string ExtractTaskType(string filename)
		{
			// Returned unchanged when the file is missing or cannot be opened; otherwise the
			// result is normalised by ConvertTaskName.
			string default_value = "TASK_FEM";

			if (!File.Exists(filename))
			{
				return default_value;
			}

			StreamReader sourcereader;
			try
			{
				sourcereader = new StreamReader(filename);
			}
			catch (Exception e)
			{
				Console.WriteLine(" unable to open file " + filename);
				Console.WriteLine(" get exception :" + e.ToString());
				Console.WriteLine(" ==> assuming it is empty or not existing");
				return default_value;
			}

			bool within_PA3MN = false;
			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// ignore comments
				if (line.StartsWith("#")) continue;
				// search
				if (line.Contains("BEGIN PA3MN"))
				{
					within_PA3MN = true;
					continue;
				}
				// The PA3MN section ends at the next line containing "BEGIN", so a TASK outside
				// that section is never read.
				if (within_PA3MN && line.Contains("BEGIN"))
				{
					within_PA3MN = false;
					break;
				}
				if (within_PA3MN && line.Contains("TASK"))
				{
					// Takes the text from the last "TASK" to line end; e.g. "
					// TASK_CSV_CONVERSION" gives "TASK_CSV_CONVERSION".
					int indexLastWord = line.LastIndexOf("TASK");
					default_value = line.Substring(indexLastWord);
					break;
				}
			}
			sourcereader.Close();

			return ConvertTaskName(default_value);
		}

		/// <summary>
		/// convert task name so that it can be received by pa3md process
		/// </summary>
		/// <param name="task2">task as read in datfile</param>
		/// <returns>passed to solver</returns>
		public static string ConvertTaskName(string task2)
		{
			string task;
			// Any string not holding one of the four conversion names maps to "TASK_FEM".
			if (task2.Contains("TASK_RESULTS_CONVERSION"))
			{
				task = "TASK_RESULTS_CONVERSION";
			}
			else if (task2.Contains("TASK_CSV_CONVERSION"))
			{
				task = "TASK_CSV_CONVERSION";
			}
			else if (task2.Contains("TASK_SHELL_CONVERSION"))
			{
				task = "TASK_SHELL_CONVERSION";
			}
			else if (task2.Contains("TASK_FRJET_CONVERSION"))
			{
				task = "TASK_FRJET_CONVERSION";
			}
			else
			{ // normal case
				task = "TASK_FEM";
			}
			return task;
		}

		/// <summary>
		/// Read file.pub and search for ALL meshes with corresponding tags:
		///  add an undefined mesh first
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tags">tags</param>
		/// <param name="filenames">filenames</param>
		public static void GetMeshListFromPubFile(string pubfile,
											   out List<string> tags, out List<string> filenames)
		{
			tags = new List<string>();
			filenames = new List<string>();
			// The "<undefined>" entry always sits at index 0, keeping tags and filenames the same
			// length and aligned.
			tags.Add("<undefined>");
			filenames.Add("<undefined>");

			StreamReader sourcereader = new StreamReader(pubfile);
			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search a block
				if (line.Contains("BEGIN"))
				{
					// read begin block
					sourcereader.ReadLine();
					string tag = sourcereader.ReadLine();
					string filename = sourcereader.ReadLine();
					string origin = sourcereader.ReadLine();
					string run = sourcereader.ReadLine();
					if (origin == "polyflow_mesh_file")
					{
						tags.Add(tag + "[" + run + "]");
						filenames.Add(filename);
					}
				}
			}
			sourcereader.Close();
		}

		/// <summary>
		/// Read file.pub and search for result, restart, csv, mesh, mixing and probe files
		///  with corresponding tags and file types; other blocks are ignored
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tags">tags</param>
		/// <param name="filenames">filenames</param>
		/// <param name="filetypes">filetypes</param>
		public static void GetResultListFromPubFile(string pubfile,
			out List<string> tags, out List<string> filenames, out List<string> filetypes)
		{
			tags = new List<string>();
			filenames = new List<string>();
			filetypes = new List<string>();

			StreamReader sourcereader = new StreamReader(pubfile);
			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search a block
				if (line.Contains("BEGIN"))
				{
					// read begin block
					sourcereader.ReadLine();
					string tag = sourcereader.ReadLine();
					string filename = sourcereader.ReadLine();
					string origin = sourcereader.ReadLine();
					string run = sourcereader.ReadLine();
					if (origin == "polyflow_result_file")
					{
						filetypes.Add("PolyflowRes");
					}
					else if (origin == "polyflow_restart_file")
					{
						filetypes.Add("PolyflowRst");
					}
					else if (origin == "polyflow_csv_file")
					{
						filetypes.Add("PolyflowCsv");
					}
					else if (origin == "polyflow_mesh_file")
					{
						filetypes.Add("PolyflowMsh");
					}
					else if (origin == "polyflow_mixing_file")
					{
						filetypes.Add("PolyflowMix");
					}
					else if (origin == "polyflow_probe_file")
					{
						// Probe blocks can share a tag, so the file's base name is appended to
						// keep the tags distinct.
						tag = tag + "_" + Path.GetFileNameWithoutExtension(filename);
						filetypes.Add("PolyflowPrb");
					}
					else
					{
						// Unknown origins add nothing, so tags, filenames and filetypes stay
						// index-aligned.
						continue;
					}
					tags.Add(tag + "[" + run + "]");
					filenames.Add(filename);
				}
			}
			sourcereader.Close();

			return;
		}

		/// <summary>
		/// Read file.pub and search for restart files with corresponding tags:
		///  add an undefined restart first
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tags">tags</param>
		/// <param name="filenames">filenames</param>
		public static void GetRestartListFromPubFile(string pubfile,
											   out List<string> tags, out List<string> filenames)
		{
			tags = new List<string>();
			filenames = new List<string>();
			tags.Add("<undefined>");
			filenames.Add("<undefined>");

			StreamReader sourcereader = new StreamReader(pubfile);
			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search a block
				if (line.Contains("BEGIN"))
				{
					// read begin block
					sourcereader.ReadLine();
					string tag = sourcereader.ReadLine();
					string filename = sourcereader.ReadLine();
					string origin = sourcereader.ReadLine();
					string run = sourcereader.ReadLine();
					if (origin == "polyflow_restart_file")
					{
						tags.Add(tag + "[" + run + "]");
						filenames.Add(filename);
					}
				}
			}
			sourcereader.Close();

			return;
		}

		/// <summary>
		/// Read file.pub and search for csv files with corresponding tags:
		///  add an undefined csv first
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tags">tags</param>
		/// <param name="filenames">filenames</param>
		public static void GetCsvListFromPubFile(string pubfile,
											   out List<string> tags, out List<string> filenames)
		{
			tags = new List<string>();
			filenames = new List<string>();
			tags.Add("<undefined>");
			filenames.Add("<undefined>");

			StreamReader sourcereader = new StreamReader(pubfile);
			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search a block
				if (line.Contains("BEGIN"))
				{
					// read begin block
					sourcereader.ReadLine();
					string tag = sourcereader.ReadLine();
					string filename = sourcereader.ReadLine();
					string origin = sourcereader.ReadLine();
					string run = sourcereader.ReadLine();
					if (origin == "polyflow_csv_file")
					{
						tags.Add(tag + "[" + run + "]");
						filenames.Add(filename);
					}
				}
			}
			sourcereader.Close();

			return;
		}

		/// <summary>
		/// Read file.pub and search for end of block
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tag">tag searched</param>
		/// <returns>associated file name (null if failed)</returns>
		public static string GetMeshFromPubFile(string pubfile, string tag)
		{
			// hard coded settings block
			StreamReader sourcereader = new StreamReader(pubfile);
			string basefolder = Path.GetDirectoryName(pubfile);

			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search block
				if (line == tag)
				{
					string line1 = sourcereader.ReadLine();
					string line2 = sourcereader.ReadLine();
					if (line2 == "polyflow_mesh_file")
					{
						// The file name in the pub file is relative to the pub file's folder.
						string filename = Path.Combine(basefolder, line1);
						sourcereader.Close();
						return filename;
					}
				}
			}

			sourcereader.Close();
			return null;
		}

		/// <summary>
		/// Read file.pub and search for end of block
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tag">tag searched</param>
		/// <param name="format">formatted or not</param>
		/// <returns>associated file name (null if failed)</returns>
		public static string GetResultFromPubFile(string pubfile, string tag, out bool format)
		{
			// hard coded settings block
			StreamReader sourcereader = new StreamReader(pubfile);
			string basefolder = Path.GetDirectoryName(pubfile);

			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search block
				if (line == tag)
				{
					string line1 = sourcereader.ReadLine();
					string line2 = sourcereader.ReadLine();
					if (line2 == "polyflow_result_file")
					{
						string filename = Path.Combine(basefolder, line1);
						string line3 = sourcereader.ReadLine();
						// Any value other than "formatted", including a missing line, means
						// unformatted.
						format = (line3 == "formatted");
						sourcereader.Close();
						return filename;
					}
				}
			}
			sourcereader.Close();

			// When the tag is not found the result is null and format defaults to true.
			format = true;
			return null;
		}

		/// <summary>
		/// Read file.pub and search for end of block
		/// </summary>
		/// <param name="pubfile">filename for PUB file</param>
		/// <param name="tag">tag searched</param>
		/// <param name="format">formatted or not</param>
		/// <returns>associated file name (null if failed)</returns>
		public static string GetRestartFromPubFile(string pubfile, string tag, out bool format)
		{
			// hard coded settings block
			StreamReader sourcereader = new StreamReader(pubfile);
			string basefolder = Path.GetDirectoryName(pubfile);

			while (true)
			{
				string line = sourcereader.ReadLine();
				if (line == null) break;
				// search block
				if (line == tag)
				{
					string line1 = sourcereader.ReadLine();
					string line2 = sourcereader.ReadLine();
					if (line2 == "polyflow_restart_file")
					{
						string filename = Path.Combine(basefolder, line1);
						string line2b = sourcereader.ReadLine();
						format = (line2b == "formatted");
						sourcereader.Close();
						return filename;
					}
				}
			}
			sourcereader.Close();

			format = true;
			return null;
		}

		// ========================================================

		/// <summary>
		/// extraction routine for polyflow project management,
		///  from a last_result.pub dedicated file built by the Adapter when 
		///  a solution file has been obtained.
		/// </summary>
		/// <param name="pubfile"></param>
		/// <param name="filetype"></param>
		/// <returns></returns>
		public static string ExtractFromLastResultPubFile(string pubfile, string filetype)
		{
			// search for filetype
			string filename = null;

			// search for filetype
			StreamReader reader = new StreamReader(pubfile);
			string previous = null;
			while (true)
			{
				string line = reader.ReadLine();
				if (line == null) break;
				if (line == filetype)
				{
					// The file name is the line just before the file type line; a match on the
					// first line yields null.
					filename = previous;
					break;
				}
				previous = line;
			}
			reader.Close();

			return filename;
		}

		/// <summary>
		/// extraction routine for polyflow project management,
		///  from a last_result.pub dedicated file built by the Adapter when 
		///  a solution file has been obtained.
		/// </summary>
		/// <param name="pubfile"></param>
		/// <param name="filetype"></param>
		/// <returns></returns>
		public static bool ExtractFormatFromLastResultPubFile(string pubfile, string filetype)
		{
			// search for filetype
			StreamReader reader = new StreamReader(pubfile);
			// True is returned when the file type is absent; otherwise only the line "formatted"
			// gives true.
			bool format = true;
			while (true)
			{
				string line = reader.ReadLine();
				if (line == null) break;
				if (line == filetype)
				{
					string format_tag = reader.ReadLine();
					if (format_tag == "formatted")
					{
						format = true;
						break;
					}
					else
					{
						format = false;
						break;
					}
				}
			}
			reader.Close();

			return format;
		}

		/// <summary>
		/// Create a parameter type adapter spec.
		/// </summary>
		/// <param name="container">a PolyflowSetup or PolyflowSolution container</param>
		/// <param name="QuantityName">name of quantity handled</param>
		/// <returns>a spec for a parameter</returns>
		public static ParameterAdapterTypeSpec CreateParameterTypeSpec(DataObjectContainer container,
															                       string QuantityName)
		{
			ParameterAdapterTypeSpec paramSpec = new ParameterAdapterTypeSpec(typeof(Quantity), container);
			paramSpec.SetValueSpecProperty("QuantityName", QuantityName);
			paramSpec.DefineAdapterProperty("PolyflowUnits", new StringSpec());
			paramSpec.DefineAdapterProperty("ParameterId", new StringSpec());
			paramSpec.DefineAdapterProperty("ParameterName", new StringSpec());
			paramSpec.DefineAdapterProperty("Access", new StringSpec());
			paramSpec.DefineAdapterProperty("CachedValue", new QuantitySpec());

			paramSpec.DefineAdapterProperty("IsOutput", new BooleanSpec());

			return paramSpec;
		}

		/// <summary>
		/// Set a parameter value in a user file,
		///  replacing the old value when the parameter is found
		/// </summary>
		/// <param name="updfilename">filepath to udf Polyflow file to modify</param>
		/// <param name="paramId">parameter id</param>
		/// <param name="paramName">parameter name</param>
		/// <param name="value">parameter value</param>
		/// <returns>true if the parameter value was changed</returns>
		public static bool SetInputParameterValue(String updfilename, string paramId,
														string paramName, double value)
		{
			// parameter was not changed
			bool changed = false;

			// make a backup
			String tmpfile = updfilename + ".tmp";
			// The file is copied to "<name>.tmp" and rewritten from that copy; the copy is deleted
			// only after a run with no exception.
			File.Copy(updfilename, tmpfile, true);

			// read udf file
			StreamReader readr = new StreamReader(tmpfile);
			StreamWriter writr = new StreamWriter(updfilename);

			// safeguard
			String refParamId = paramId.TrimEnd();
			String refParamName = paramName.TrimEnd();

			// read and search for parameter reference
			while (true)
			{
				string line = readr.ReadLine();
				if (line == null) break;
				// Trailing blanks are removed from every line written back, not only from the
				// parameter lines.
				line = line.TrimEnd();
				writr.WriteLine(line);

				// parameter found !
				if (line == refParamId)
				{
					// assume another line is the parameter name
					line = readr.ReadLine();
					// The name line is written before it is compared, so the file keeps it whether
					// or not it matches.
					writr.WriteLine(line);
					line = line.TrimEnd();
					// Only when id and name lines both match is the following value line replaced;
					// every matching block is rewritten, not only the first.
					if (line == refParamName)
					{
						// parameter variable default value is to modify
						line = readr.ReadLine();
						if (PrecisionConverter.CompareDoubleInExponentialNotation(
											PrecisionConverter.GetDoubleFromExponentialNotation(line), value) != 0)
						{
							// parameter value was changed
							changed = true;
						}
						// The new value is always written in exponential notation, even when it
						// equals the old one; the return value reports only a real change.
						writr.WriteLine(PrecisionConverter.GetExponentialNotation(value));
					}
				}
			}

			// close
			readr.Close();
			writr.Close();
			File.Delete(tmpfile);

			return changed;
		}

		/// <summary>
		/// Check whether a parameter value in a user file
		///  differs from the given value
		/// </summary>
		/// <param name="updfilename">filepath to udf Polyflow file to check</param>
		/// <param name="paramId">parameter id</param>
		/// <param name="value">parameter value</param>
		/// <returns>true if the value in the file differs</returns>
		public static bool CheckInputParameterValue(String updfilename, string paramId, double value)
		{
			// parameter value was not changed
			bool changed = false;

			// read udf file
			StreamReader readr = new StreamReader(updfilename);

			// safeguard
			String refParamId = paramId.TrimEnd();

			// read and search for parameter reference
			while (true)
			{
				string line = readr.ReadLine();
				if (line == null) break;
				line = line.TrimEnd();

				// parameter found !
				if (line == refParamId)
				{
					// skip another line (parameter name)
					// parameter variable default value is to check
					line = readr.ReadLine();
					line = readr.ReadLine();
					if (PrecisionConverter.CompareDoubleInExponentialNotation(
										PrecisionConverter.GetDoubleFromExponentialNotation(line), value) == 0)
					{
						break;
					}
					else
					{
						// parameter value was changed
						changed = true;
						break;
					}
				}
			}

			// close
			readr.Close();

			return changed;
		}

		/// <summary>
		/// check if parameter set is coherent
		/// </summary>
		/// <param name="SetupContainer"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsParameterSetCoherent(DataContainerReference SetupContainer,
															          IQueryContext context)
		{
			Dictionary<string, DataReference> parameterRefDictionary =
													GetParametersQuery.InvokeAndWait(context, SetupContainer);

			foreach (string paramId in parameterRefDictionary.Keys)
			{
				DataReference aparameterRef = parameterRefDictionary[paramId];
				DataReferenceSet theParameterSet =
													GetParametersForEntityPropertyQuery.InvokeAndWait(context,
																								aparameterRef, "Value");
				// Code to check how many parameters that really exist for this setup
				Console.WriteLine("parameter key " + paramId);
				Console.WriteLine("parameter set count = " + theParameterSet.Count);
				// A setup is coherent only if every parameter of it has at least one parameter
				// bound to its "Value" property; an empty parameter list counts as coherent.
				if (theParameterSet.Count <= 0)
				{
					Console.WriteLine("parameter set is NOT coherent !");
					return false;
				}
			}

			Console.WriteLine("parameter set is coherent !");
			return true;
		}

		/// <summary>
		/// Get version from the first 3 lines
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string getVersion(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return string.Empty;
			}

			if (!System.IO.File.Exists(fileName))
			{
				return string.Empty;
			}

			StreamReader reader = new StreamReader(fileName);

			string version = string.Empty;
			// The three lines are joined without separators; a file with fewer lines just gives
			// fewer parts.
			for (int i = 0; i < 3; i++)
				version += reader.ReadLine();
			reader.Close();

			return version;
		}

		// MD5 cryptography services may fail due to FIPS mode setting..
		public static bool hasMD5ServiceProvider()
		{
			bool hasmd5 = true;
			try
			{
				// The provider is created only to see if construction throws; a FIPS policy makes
				// MD5 providers throw InvalidOperationException.
				MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
			}
			catch (System.InvalidOperationException)
			{
				hasmd5 = false;
			}
			return hasmd5;
		}

		/// <summary>
		/// returns the MD5 Hash code for the given file
		/// </summary>
		/// <param name="fileName">filepath</param>
		/// <returns>MD5 hashcode</returns>
		public static string getMd5Hash(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return null;
			}

			if (!System.IO.File.Exists(fileName))
			{
				return null;
			}

			try
			{
				MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
				FileStream fs = System.IO.File.OpenRead(fileName);
				byte[] bSha = md5Hasher.ComputeHash(fs);
				fs.Close();
				md5Hasher.Dispose();
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < bSha.Length; i++)
				{
					sb.Append(bSha[i].ToString("x2"));
				}
				return sb.ToString();
			}
			catch (System.InvalidOperationException)
			{
				// "-1" marks MD5 being unavailable, distinct from null for a missing file;
				// compareHashCodes treats it as an ordinary hash.
				return "-1";
			}
		}

		/// <summary>
		/// Returns the SHA-1 Hash code for the given file
		/// </summary>
		/// <param name="fileName">filepath</param>
		/// <returns>SHA-1 hashcode</returns>
		public static string getSHA1Hash(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return null;
			}

			if (!System.IO.File.Exists(fileName))
			{
				return null;
			}

			SHA1CryptoServiceProvider sha1Hasher = new SHA1CryptoServiceProvider();
			FileStream fs = System.IO.File.OpenRead(fileName);
			byte[] bSha = sha1Hasher.ComputeHash(fs);
			fs.Close();
			sha1Hasher.Dispose();
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < bSha.Length; i++)
			{
				sb.Append(bSha[i].ToString("x2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns the SHA-1 Hash code for the given file from line N to line M
		/// </summary>
		/// <param name="fileName">filepath</param>
		/// <param name="starting_string">line at which start parsing</param>
		/// <param name="ending_string">line at which stop parsing</param>
		/// <returns>SHA-1 hashcode</returns>
		public static string getSHA1Hash(string fileName, string starting_string, 
														string ending_string)
		{
			if (String.IsNullOrEmpty(fileName))
			{
				return null;
			}

			if (!File.Exists(fileName))
			{
				return null;
			}

			// Get a temporary version of the file truncated to the required lines
			//
			string tempStr = fileName + ".tmp";

			TextWriter tw = new StreamWriter(tempStr);

			string[] lines = System.IO.File.ReadAllLines(fileName);
			bool writeFromHere = false;
			foreach (string aLine in lines)
			{
				// The start and end lines are both included; if the start text never occurs the
				// hash is of an empty file.
				if (aLine.Contains(starting_string))
				{
					writeFromHere = true;
				}
				if (writeFromHere)
				{
					// Polyflow 20.1 => '\' is used instead of '/'
					// WB 20.1 => file is different when architecture and version is different
					//
					string aNewLine = aLine.Replace("\\", "/").Replace("cfx.res", "cfx");

					tw.WriteLine(aNewLine);
				}
				if (aLine.Contains(ending_string)) break;
			}
			tw.Close();

			// Compute SHA-1
			string sha1 = getSHA1Hash(tempStr);

			// Remove temp file
			File.Delete(tempStr);

			return sha1;
		}

		/// <summary>
		/// Checks whether a file match a MD5 references: for the moment,
		/// the case of a reference hashcode is null is accepted
		/// </summary>
		/// <param name="filename">filepath</param>
		/// <param name="refhash">md5 reference hashcode</param>
		/// <returns>true if they match</returns>
		public static bool compareFileAgainstMD5HashCode(string filename, string refhash)
		{
			string preshash = getMd5Hash(filename);
			return (compareHashCodes(refhash, preshash));
		}

		/// <summary>
		/// Checks whether a file match a SHA1 references: for the moment, 
		/// the case of a reference hashcode is null is accepted
		/// </summary>
		/// <param name="filename">filepath</param>
		/// <param name="refhash">SHA-1 reference hashcode</param>
		/// <returns>true if they match</returns>
		public static bool compareFileAgainstSHA1HashCode(string filename, string refhash)
		{
			string preshash = getSHA1Hash(filename);
			return (compareHashCodes(refhash, preshash));
		}

		/// <summary>
		/// Checks whether two hashcodes are the same
		/// </summary>
		/// <param name="refHash">reference hashcode</param>
		/// <param name="testHash">tested hashcode</param>
		/// <returns>true if they match</returns>
		public static bool compareHashCodes(string refHash, string testHash)
		{
			// Two empty or null hashes count as equal, so two missing files compare as matching.
			if (string.IsNullOrEmpty(refHash) && string.IsNullOrEmpty(testHash))
			{
				return true;
			}
			if (string.IsNullOrEmpty(refHash) && !string.IsNullOrEmpty(testHash))
			{
				return false;
			}
			if (!string.IsNullOrEmpty(refHash) && string.IsNullOrEmpty(testHash))
			{
				return false;
			}
			// Ordinal ignore-case compare, since hex digits may be written in either case.
			StringComparer stringComparer = StringComparer.OrdinalIgnoreCase;
			int hashOK = stringComparer.Compare(refHash, testHash);
			if (hashOK != 0)
				return false;
			return true;
		}

		// check whether absolute pathnames are equal or not
		public static bool FileEquals(string filepath1, string filepath2)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				return Equals(filepath1, filepath2);
			}
			else
			{
				// Windows paths are compared ignoring case; Unix paths exactly. Paths are not
				// normalised, so "a\b" and "a\.\b" differ.
				string str1 = filepath1.ToUpper();
				string str2 = filepath2.ToUpper();
				return Equals(str1, str2);
			}
		}

		// check whether file contents are equal or not
		public static bool FileContentEquals(string filepath1, string filepath2)
		{
			string str1;
			string str2;
			str1 = getSHA1Hash(filepath1);
			str2 = getSHA1Hash(filepath2);
			return (compareHashCodes(str1, str2));
		}


		/// <summary>
		/// clear READ attribute from file, as an asserted file is write-locked
		/// </summary>
		public static void PutAllPermissions(string filename)
		{
			// clear READ attribute from file, as the asserted file is write-locked
			FileInfo fInfo = new FileInfo(filename);
			if (fInfo.IsReadOnly)
			{
				fInfo.IsReadOnly = false;
			}
			// as stated by Microsoft
			File.SetAttributes(filename, FileAttributes.Normal);
		}

		public static void ResetDirectory(string curdir)
		{
			// Empties the folder but keeps it; subfolders are emptied first because
			// Directory.Delete without recursion needs them empty.
			string[] files = Directory.GetFiles(curdir);
			foreach (string fl in files)
			{
				File.Delete(fl);
			}
			string[] dirs = Directory.GetDirectories(curdir);
			foreach (string dr in dirs)
			{
				// GetDirectories already returns full paths, so Combine leaves them unchanged.
				string fullPath = Path.Combine(curdir, dr);
				ResetDirectory(fullPath);
				Directory.Delete(fullPath);
			}
			return;
		}

		public static void CopyDirectory(string sourceDirectory, string targetDirectory)
		{
			DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
			DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

			// copy all files
			foreach (FileInfo fi in diSource.GetFiles())
			{
				string init = fi.Name;
				string target = Path.Combine(targetDirectory, init);
				// Existing target files are overwritten; the target folder itself must already
				// exist.
				File.Copy(fi.FullName, target, true);
			}

			// recursive copy of folders
			foreach (DirectoryInfo diSourceSubDir in diSource.GetDirectories())
			{
				string init = diSourceSubDir.Name;
				// This is the target subfolder path, created before recursing so the copy has
				// somewhere to land.
				string source = Path.Combine(targetDirectory, init);
				Directory.CreateDirectory(source);
				if (!Directory.Exists(source))
					throw new ApplicationException(Message.Format(
							"Copy of directories tree failed: unable to create directory {0}", source));
				else
					CopyDirectory(diSourceSubDir.FullName, source);
			}
		}

		/// <summary>
		/// Copy File from component to project directory
		/// </summary>
		/// <remarks>
		/// invoke command source code: 
		/// 
		/// cmd.Invoke(fileRef);
		/// </remarks>
		public static DataReference CopyFile(IProtectedContext context, DataReference fileRef,
																  string oldBaseName, string newBaseName,
																  string workDir)
		{
			return CopyFile(context, fileRef, oldBaseName, newBaseName, workDir, true /* overwrite */);
		}

		/// <summary>
		/// Copy File from component to project directory
		/// </summary>
		/// <remarks>
		/// invoke command source code: 
		/// 
		/// cmd.Invoke(fileRef);
		/// </remarks>
		public static DataReference CopyFile(IProtectedContext context, DataReference fileRef,
																  string oldBaseName, string newBaseName,
																  string workDir, bool overwrite)
		{
			string fileName = null;
			string fileLocation = null;
			DataReference fileType = null;
			DataReference fileOut = null;

			// File properties are read under the container read lock; the copy and registration
			// take place after the lock is released.
			using (context.ContainerReadLock(fileRef.Container))
			{
				fileName = (string)context.Project.GetProperty(fileRef, "FileName" /*FileProperties.FileName*/);
				fileLocation = (string)context.Project.GetProperty(fileRef, "Location" /*FileProperties.FileLocation*/);
				fileType = (DataReference)context.Project.GetProperty(fileRef, "FileType" /*FileProperties.FileType*/);
			}

			// create the resulting file name
			string name = Path.Combine(workDir, fileName);

			// With overwrite off, an existing target is left alone and null is returned instead of
			// a reference.
			if (overwrite || !File.Exists(name))
			{
				// OK, copy file
				File.Copy(fileLocation, name, true);
				fileOut = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, name, (DataContainerReference)null, fileType);
			}
			else
			{
				System.Console.WriteLine(" File not copied to location {0} ", name);
			}
			return fileOut;
		}

		/// <summary>
		/// Find Polyflow root installation directory.
		/// </summary>
		/// <returns>install directory path.</returns>
		public static string findPolyflowRoot()
		{
			String productRootDir;

			// 0. try env var POLYFLOW_ROOT for admin test purpose
			productRootDir = Environment.GetEnvironmentVariable("POLYFLOW_ROOT");
			if (productRootDir != null)
			{
				if (Directory.Exists(productRootDir))
				{
					Console.WriteLine("Install directory was manually set to " + productRootDir);
					return productRootDir;
				}
				else
				{
					Console.WriteLine("Install directory was manually set to " + productRootDir);
					Console.WriteLine(".. but this directory does not exist!");
					Console.WriteLine("   ==> trying Albion root ..");
				}
			}

			// 1. Albion environment variables (priority to "root" setting, which is the default)
			productRootDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
			if (!string.IsNullOrEmpty(productRootDir))
			{
				Console.WriteLine("Albion root is " + productRootDir);
			}
			else
			{
				Console.WriteLine("Albion root was not defined.");
			}

			// 2. Albion / Framework environment variables (priority to "root" setting, which is the default)
			if (string.IsNullOrEmpty(productRootDir))
			{
				productRootDir = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
				if (!string.IsNullOrEmpty(productRootDir))
				{
					Console.WriteLine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName
														+ " root is " + productRootDir);
				}
				else
				{
					Console.WriteLine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName
														+ " root was not defined.");
				}
			}
			// Only a null, not an empty, value reaches the development variable, and only a
			// non-null root reaches the polyflow subfolder check.
			if (productRootDir == null)
			{
				// for dev and debug use
				productRootDir = Environment.GetEnvironmentVariable("ANSFRAMEWORK_ROOTDV_DEV");
				if (!string.IsNullOrEmpty(productRootDir))
				{
					Console.WriteLine("ANSFRAMEWORK_ROOTDV_DEV root is " + productRootDir);
				}
				else
				{
					Console.WriteLine("ANSFRAMEWORK_ROOTDV_DEV root was not defined.");
				}
			}

			// simple case
			if (productRootDir != null)
			{
				String productDir = Path.Combine(productRootDir, "polyflow");
				Console.WriteLine("Product directory is " + productDir);
				if (Directory.Exists(productDir))
				{
					return productDir;
				}
			}

			// Thrown when no candidate root has a "polyflow" subfolder.
			throw new InvalidOperationException(Message.Format("Could not find install directory"
					+ " for polyflow application."));
		}

		private static string AWPROOTStringForWindows
		{
			get
			{
				// Paths are built with unexpanded variables, e.g. "%AWP_ROOT_NAME%", so they can
				// be expanded on the machine that runs them.
				return "%" + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%";
			}
		}

		private static string AWPROOTStringForLinux
		{
			get
			{
				return "$" + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;
			}
		}

		/// <summary>
		/// Get polyflow/polyfite executable abs path
		/// </summary>
		/// <param name="platform"></param>
		/// <param name="executableName"></param>
		/// <param name="useX86bin"></param>
		/// <returns></returns>
		public static string getPolyflowExec(PlatformID platform, string executableName, bool useX86bin)
		{
			// All exe are in $AWP_ROOT/polyflow/bin
			// except for post that needs $AWP_ROOT/CFD-Post/bin
			string execdir;
			string pathname;

			// definition of directory
			if (executableName.Contains("cfdpost"))
			{
				if (platform == PlatformID.Unix)
					execdir = AWPROOTStringForLinux + "/CFD-Post/bin";
				else
					execdir = AWPROOTStringForWindows + "/CFD-Post/bin";
			}
			else
			{
				if (platform == PlatformID.Unix)
				{
					execdir = AWPROOTStringForLinux + "/polyflow/bin";
				}
				else
				{
					// Windows paths also use forward slashes; Windows accepts both separators.
					execdir = AWPROOTStringForWindows + "/polyflow/ntbin";
					if (useX86bin)
					{
						execdir += "/ntx86"; 
					}
					else
					{
						execdir += "/win64";
					}
				}
			}

			// definition of path
			if (platform == PlatformID.Unix)
				pathname = execdir + "/" + executableName;
			else
				pathname = execdir + "/" + executableName + ".exe";

			bool is32bits;
			if (IntPtr.Size == 4)
				is32bits = true;
			else
				is32bits = false;


			// check that executable is here, only if we are on the local computer
			if ((platform == Environment.OSVersion.Platform) && (platform != PlatformID.Unix)
														&& (is32bits == useX86bin))
			{
				if (pathname.Contains(AWPROOTStringForLinux))
				{
					pathname = pathname.Replace(AWPROOTStringForLinux, AWPROOTStringForWindows);
				}
				string expandedPathName = Environment.ExpandEnvironmentVariables(pathname);
				if (!File.Exists(expandedPathName))
				{
					Console.WriteLine(" executable " + expandedPathName + " not found !");
					throw new ApplicationException(Message.Format(
							"Executable {0} not found!", expandedPathName));
				}
			}

			return (pathname);
		}

		/// <summary>
		/// Get solver executable "expanded" path
		/// </summary>
		/// <param name="executableName">executable name</param>
		/// <returns>path to executable, fully-qualified</returns>
		public static string getLocalExpandedPolyflowExec(string executableName)
		{
			string execdir = string.Empty;

			if (IntPtr.Size == 8)
			{
				// The bitness of the current process picks the 64- or 32-bit folder.
				execdir = getPolyflowExec(Environment.OSVersion.Platform, executableName, false);
			}
			else
			{
				execdir = getPolyflowExec(Environment.OSVersion.Platform, executableName, true);
			}

			// replace string for AWP_ROOT
			if (execdir.Contains(AWPROOTStringForLinux))
			{
				execdir = execdir.Replace(AWPROOTStringForLinux, AWPROOTStringForWindows);
			}

			// expand environment variables
			return (Environment.ExpandEnvironmentVariables(execdir));
		}

		public static string getPolyflowLinuxExec(string executableName)
		{
			return getPolyflowExec(PlatformID.Unix, executableName, false);
		}

		internal static bool hasWriteAccessToFolder(string folderPath)
		{
			// Writes and deletes a probe file "tmpfil"; an existing file of that name is
			// overwritten and then removed.
			string path = Path.Combine(folderPath, "tmpfil");
			try
			{
				StreamWriter test = File.CreateText(path);
				test.Write("Hello world !");
				test.Close();
				File.Delete(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}


		// Polyflow 20.1 => '/' is replaced by '\' when needed.
		internal static void ConvertBackSlashesInFile(IFullContext context, string workingDirectory,
			string f)
		{
			// rewrite the file, replacing backslashes by normal slashes

			StreamReader wr = File.OpenText(f);
			string res = wr.ReadToEnd();
			wr.Close();

			StreamWriter writr = File.CreateText(f);
			// patch '\' hard replaced by '/'
			writr.Write(res.Replace(@"\", @"/"));
			writr.Close();
		}

		/// <summary>
		/// Remap file references for a Polyflow datacontainer
		/// </summary>
		/// <param name="context"></param>
		/// <param name="filesToRemap"></param>
		/// <param name="targetDesignPointDirectoryName"></param>
		internal static void RemapFilesReferences(IFullContext context,
						ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
		{
			// set file paths to new design point for polyflow setup
			foreach (DataContainerReference containerRef in
									context.Project.GetContainersByType
									("Melmedex.Polyflow.Addin" + Addin.DataObjectTypeSeparator +
									              "PolyflowSetup"))
			{
				// common mesh reference
				PolydataRc polydataRc = (PolydataRc)GetPolydataRcObject(containerRef, context);
				polydataRc.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);

				PolyflowMesh polyMesh = (PolyflowMesh)GetPolyflowMshObject(containerRef, context);
				polyMesh.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);

				PolyflowSetup polyDat = (PolyflowSetup)GetPolyflowDatObject(containerRef, context);
				polyDat.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);
			}

			// set file paths to new design point for polyflow solution
			foreach (DataContainerReference containerRef in
									context.Project.GetContainersByType("Melmedex.Polyflow.Addin" +
														Addin.DataObjectTypeSeparator +
														"PolyflowSolution"))
			{
				// CFD post-processing may be asked for
				PolyflowRc polyflowRc = (PolyflowRc)GetPolyflowRcObject(containerRef, context);
				polyflowRc.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);

				// main solution object
				PolyflowSolution polyflowSol = (PolyflowSolution)GetPolyflowResObject(containerRef, context);
				polyflowSol.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);

				PolyflowPost polyflowPost = (PolyflowPost)GetPolyflowPostObject(containerRef, context);
				polyflowPost.RemapFileReferences(context, filesToRemap, targetDesignPointDirectoryName);

				ExternalDataOutput extr = (ExternalDataOutput)GetExternalDataOutputObject(containerRef, context);
				// Only the external output object is optional and checked for null.
				if (extr != null)
				{
					RemapExternalFileReferences(extr, context, filesToRemap, targetDesignPointDirectoryName);
				}
			}
		}

		/// <summary>
		/// Remap file references for external results transfers
		/// </summary>
		/// <param name="extr"></param>
		/// <param name="context"></param>
		/// <param name="filesToRemap"></param>
		/// <param name="targetDesignPointDirectoryName"></param>
		internal static void RemapExternalFileReferences(ExternalDataOutput extr, IFullContext context,
						ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
		{
			DataReference parentTransferRef = extr.TransferFile;
			if (extr.TransferFile != null)
			{
				// A null filesToRemap means every reference is remapped.
				if (filesToRemap == null || filesToRemap.Contains(extr.TransferFile))
				{
					extr.TransferFile = GetDesignPointFileQuery.InvokeAndWait(context, parentTransferRef,
																		  targetDesignPointDirectoryName);
				}
			}

			List<DataReference> InputFilesDupRef = new List<DataReference>();
			foreach (DataReference inputFileRef in extr.InputFiles)
			{
				DataReference aRef = inputFileRef;
				if (inputFileRef != null)
				{
					// Input files not in filesToRemap are kept as they are; null entries are dropped.
					if (filesToRemap == null || filesToRemap.Contains(inputFileRef))
					{
						aRef = GetDesignPointFileQuery.InvokeAndWait(context, aRef,
												  targetDesignPointDirectoryName);
					}
					InputFilesDupRef.Add(aRef);
				}
			}
			extr.InputFiles = InputFilesDupRef;
		}

		public static void PrintMessage(IFullContext context, string msg,
												     string eventName, string eventSource)
		{
            StandardMessageEvent evt = new StandardMessageEvent(MessageType.Info, eventName, eventSource, msg, null);
            context.EventManager.PublishAndWait(evt);
			return;
		}
	}
}
