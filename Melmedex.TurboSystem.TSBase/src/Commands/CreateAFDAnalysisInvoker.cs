using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateAFDAnalysis on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateAFDAnalysisInvoker
    {
        /// <summary>Initializes a new instance of the CreateAFDAnalysisInvoker class.</summary>
        public CreateAFDAnalysisInvoker() { }
        /// <summary>The name of the command: CreateAFDAnalysis.</summary>
        public static string Name = "CreateAFDAnalysis";

        /// <summary>Invokes the CreateAFDAnalysis async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateAFDAnalysisInvoker command = new CreateAFDAnalysisInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateAFDAnalysisInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateAFDAnalysis, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateAFDAnalysisInvoker command = new CreateAFDAnalysisInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateAFDAnalysisInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateAFDAnalysisInvoker instance.</summary>
        public static CreateAFDAnalysisInvoker Create() { return new CreateAFDAnalysisInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
