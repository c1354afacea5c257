using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Invoke the method RegisterSolverSystem
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RegisterSolverSystemInvoker
    {
        /// <summary>
	    /// Register the RomObject with the given setup
	    /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Setup)
    	{
    		RegisterSolverSystemInvoker invoker = new RegisterSolverSystemInvoker();
    		invoker.SetSetup(Setup);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, DataReference Setup)
        {
        	RegisterSolverSystemInvoker invoker = new RegisterSolverSystemInvoker();
    		invoker.SetSetup(Setup);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static RegisterSolverSystemInvoker Create()
        {
            return new RegisterSolverSystemInvoker();
        }
        
        /// <summary>
        /// The setup containing the definition of the rom system
      
        /// </summary>
        public RegisterSolverSystemInvoker SetSetup(DataReference Setup)
    	{
    		_args["Setup"] = Setup;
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
        public static string Name = "RegisterSolverSystem";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
