using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateAFDMeanline on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateAFDMeanlineInvoker
    {
        /// <summary>Initializes a new instance of the CreateAFDMeanlineInvoker class.</summary>
        public CreateAFDMeanlineInvoker() { }
        /// <summary>The name of the command: CreateAFDMeanline.</summary>
        public static string Name = "CreateAFDMeanline";

        /// <summary>Invokes the CreateAFDMeanline async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateAFDMeanlineInvoker command = new CreateAFDMeanlineInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateAFDMeanlineInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateAFDMeanline, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateAFDMeanlineInvoker command = new CreateAFDMeanlineInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateAFDMeanlineInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateAFDMeanlineInvoker instance.</summary>
        public static CreateAFDMeanlineInvoker Create() { return new CreateAFDMeanlineInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
