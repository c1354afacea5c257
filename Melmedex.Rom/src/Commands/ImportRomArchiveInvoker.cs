using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{

    /// <summary>
    /// Invoke the method ImportRomArchive
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportRomArchiveInvoker
    {
        /// <summary>
	    /// Import rom files as a zip archive
	    /// </summary>
    	public static Output<List<string>> InvokeAsync(IProtectedContext context, string SolverSystemId, string ArchivePath)
    	{
    		ImportRomArchiveInvoker invoker = new ImportRomArchiveInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetArchivePath(ArchivePath);
            Output<List<string>> output = new Output<List<string>>();
    		invoker.SetSolverFiles(output);
    		context.InvokeAsync(Name, invoker._args);
            return output;
    	}

        public static List<string> InvokeAndWait(IProtectedContext context, string SolverSystemId, string ArchivePath)
        {
        	ImportRomArchiveInvoker invoker = new ImportRomArchiveInvoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetArchivePath(ArchivePath);
            Output<List<string>> output = new Output<List<string>>();
    		invoker.SetSolverFiles(output);
    		context.InvokeAsync(Name, invoker._args).Wait();
    		return output.Get();
        }
        
        public static ImportRomArchiveInvoker Create()
        {
            return new ImportRomArchiveInvoker();
        }
        
        /// <summary>
        /// Identifier of the rom system whose results we are exporting
      
        /// </summary>
        public ImportRomArchiveInvoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// Path to the source zip file
      
        /// </summary>
        public ImportRomArchiveInvoker SetArchivePath(string ArchivePath)
    	{
    		_args["ArchivePath"] = ArchivePath;
    		return this;
    	}
        /// <summary>
        /// List of created solver_files
    	
        /// </summary>
        public ImportRomArchiveInvoker SetSolverFiles(Output<List<string>> SolverFiles)
    	{
    		_args["SolverFiles"] = SolverFiles;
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
        public static string Name = "ImportRomArchive";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
