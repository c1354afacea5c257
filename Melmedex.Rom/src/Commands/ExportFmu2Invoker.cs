using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method ExportFmu2
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportFmu2Invoker
    {
        /// <summary>
	    /// Export results as a Fmu2 bundle
	    /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, DataReference ProjectFile, DataReference CustomMesh, string ArchivePath, bool IncludeApiBinaries, string ModelPicture)
    	{
    		ExportFmu2Invoker invoker = new ExportFmu2Invoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetProjectFile(ProjectFile);
    		invoker.SetCustomMesh(CustomMesh);
    		invoker.SetArchivePath(ArchivePath);
    		invoker.SetIncludeApiBinaries(IncludeApiBinaries);
    		invoker.SetModelPicture(ModelPicture);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, DataReference ProjectFile, DataReference CustomMesh, string ArchivePath, bool IncludeApiBinaries, string ModelPicture)
        {
        	ExportFmu2Invoker invoker = new ExportFmu2Invoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetProjectFile(ProjectFile);
    		invoker.SetCustomMesh(CustomMesh);
    		invoker.SetArchivePath(ArchivePath);
    		invoker.SetIncludeApiBinaries(IncludeApiBinaries);
    		invoker.SetModelPicture(ModelPicture);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ExportFmu2Invoker Create()
        {
            return new ExportFmu2Invoker();
        }
        
        /// <summary>
        /// Set the id of the solver system. Required if exporting a Python script AND valid in all other cases
      
        /// </summary>
        public ExportFmu2Invoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// Project file already prepared for the solver
      
        /// </summary>
        public ExportFmu2Invoker SetProjectFile(DataReference ProjectFile)
    	{
    		_args["ProjectFile"] = ProjectFile;
    		return this;
    	}
        /// <summary>
        /// Mesh file used during export (.cdb or .msh)
      
        /// </summary>
        public ExportFmu2Invoker SetCustomMesh(DataReference CustomMesh)
    	{
    		_args["CustomMesh"] = CustomMesh;
    		return this;
    	}
        /// <summary>
        /// Path to the target zip file
      
        /// </summary>
        public ExportFmu2Invoker SetArchivePath(string ArchivePath)
    	{
    		_args["ArchivePath"] = ArchivePath;
    		return this;
    	}
        /// <summary>
        /// Include the C api binaries along with the fmu2 archive
      
        /// </summary>
        public ExportFmu2Invoker SetIncludeApiBinaries(bool IncludeApiBinaries)
    	{
    		_args["IncludeApiBinaries"] = IncludeApiBinaries;
    		return this;
    	}
        /// <summary>
        /// Path to model preview image
    	
        /// </summary>
        public ExportFmu2Invoker SetModelPicture(string ModelPicture)
    	{
    		_args["ModelPicture"] = ModelPicture;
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
        public static string Name = "ExportFmu2";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
