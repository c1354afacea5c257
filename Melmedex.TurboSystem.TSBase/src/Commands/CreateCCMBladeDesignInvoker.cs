using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateCCMBladeDesign on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCCMBladeDesignInvoker
    {
        /// <summary>Initializes a new instance of the CreateCCMBladeDesignInvoker class.</summary>
        public CreateCCMBladeDesignInvoker() { }
        /// <summary>The name of the command: CreateCCMBladeDesign.</summary>
        public static string Name = "CreateCCMBladeDesign";

        /// <summary>Invokes the CreateCCMBladeDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateCCMBladeDesignInvoker command = new CreateCCMBladeDesignInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateCCMBladeDesignInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateCCMBladeDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateCCMBladeDesignInvoker command = new CreateCCMBladeDesignInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateCCMBladeDesignInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateCCMBladeDesignInvoker instance.</summary>
        public static CreateCCMBladeDesignInvoker Create() { return new CreateCCMBladeDesignInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
