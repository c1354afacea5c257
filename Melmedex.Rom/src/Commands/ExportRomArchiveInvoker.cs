using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method ExportRomArchive
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportRomArchiveInvoker
    {
        /// <summary>
	    /// Export rom files as a zip archive
	    /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, DataReferenceSet RomFiles, string ArchivePath, bool IncludeApiBinaries)
    	{
    		ExportRomArchiveInvoker invoker = new ExportRomArchiveInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetRomFiles(RomFiles);
    		invoker.SetArchivePath(ArchivePath);
    		invoker.SetIncludeApiBinaries(IncludeApiBinaries);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, DataReferenceSet RomFiles, string ArchivePath, bool IncludeApiBinaries)
        {
        	ExportRomArchiveInvoker invoker = new ExportRomArchiveInvoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetRomFiles(RomFiles);
    		invoker.SetArchivePath(ArchivePath);
    		invoker.SetIncludeApiBinaries(IncludeApiBinaries);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ExportRomArchiveInvoker Create()
        {
            return new ExportRomArchiveInvoker();
        }
        
        /// <summary>
        /// Identifier of the rom system whose results we are exporting
      
        /// </summary>
        public ExportRomArchiveInvoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// The source expression
      
        /// </summary>
        public ExportRomArchiveInvoker SetRomFiles(DataReferenceSet RomFiles)
    	{
    		_args["RomFiles"] = RomFiles;
    		return this;
    	}
        /// <summary>
        /// Path to the target zip file
      
        /// </summary>
        public ExportRomArchiveInvoker SetArchivePath(string ArchivePath)
    	{
    		_args["ArchivePath"] = ArchivePath;
    		return this;
    	}
        /// <summary>
        /// Include the C api binaries along with the model archive
    	
        /// </summary>
        public ExportRomArchiveInvoker SetIncludeApiBinaries(bool IncludeApiBinaries)
    	{
    		_args["IncludeApiBinaries"] = IncludeApiBinaries;
    		return this;
    	}
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
    	public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
    		return context.InvokeAsync(Name, _args);
		}

        /// <summary>
        /// Name of the command to invoke
        /// </summary>
        public static string Name = "ExportRomArchive";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
