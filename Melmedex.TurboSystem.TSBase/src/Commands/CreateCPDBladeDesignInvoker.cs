using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateCPDBladeDesign on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCPDBladeDesignInvoker
    {
        /// <summary>Initializes a new instance of the CreateCPDBladeDesignInvoker class.</summary>
        public CreateCPDBladeDesignInvoker() { }
        /// <summary>The name of the command: CreateCPDBladeDesign.</summary>
        public static string Name = "CreateCPDBladeDesign";

        /// <summary>Invokes the CreateCPDBladeDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateCPDBladeDesignInvoker command = new CreateCPDBladeDesignInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateCPDBladeDesignInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateCPDBladeDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateCPDBladeDesignInvoker command = new CreateCPDBladeDesignInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateCPDBladeDesignInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateCPDBladeDesignInvoker instance.</summary>
        public static CreateCPDBladeDesignInvoker Create() { return new CreateCPDBladeDesignInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
