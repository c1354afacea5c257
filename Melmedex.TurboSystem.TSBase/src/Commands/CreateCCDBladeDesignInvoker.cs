using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateCCDBladeDesign on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCCDBladeDesignInvoker
    {
        /// <summary>Initializes a new instance of the CreateCCDBladeDesignInvoker class.</summary>
        public CreateCCDBladeDesignInvoker() { }
        /// <summary>The name of the command: CreateCCDBladeDesign.</summary>
        public static string Name = "CreateCCDBladeDesign";

        /// <summary>Invokes the CreateCCDBladeDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateCCDBladeDesignInvoker command = new CreateCCDBladeDesignInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateCCDBladeDesignInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateCCDBladeDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateCCDBladeDesignInvoker command = new CreateCCDBladeDesignInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateCCDBladeDesignInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateCCDBladeDesignInvoker instance.</summary>
        public static CreateCCDBladeDesignInvoker Create() { return new CreateCCDBladeDesignInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
