using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method ExportTBLearningData
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportTBLearningDataInvoker
    {
        /// <summary>
	    /// Export the TB learing snapshots in a folder.
	    /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string DestinationFolder)
    	{
    		ExportTBLearningDataInvoker invoker = new ExportTBLearningDataInvoker();
    		invoker.SetDestinationFolder(DestinationFolder);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, string DestinationFolder)
        {
        	ExportTBLearningDataInvoker invoker = new ExportTBLearningDataInvoker();
    		invoker.SetDestinationFolder(DestinationFolder);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ExportTBLearningDataInvoker Create()
        {
            return new ExportTBLearningDataInvoker();
        }
        
        /// <summary>
        /// The path to the destination directory.
      
        /// </summary>
        public ExportTBLearningDataInvoker SetDestinationFolder(string DestinationFolder)
    	{
    		_args["DestinationFolder"] = DestinationFolder;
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
        public static string Name = "ExportTBLearningData";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
