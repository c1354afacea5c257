using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateAFDDesign on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateAFDDesignInvoker
    {
        /// <summary>Initializes a new instance of the CreateAFDDesignInvoker class.</summary>
        public CreateAFDDesignInvoker() { }
        /// <summary>The name of the command: CreateAFDDesign.</summary>
        public static string Name = "CreateAFDDesign";

        /// <summary>Invokes the CreateAFDDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateAFDDesignInvoker command = new CreateAFDDesignInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateAFDDesignInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateAFDDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateAFDDesignInvoker command = new CreateAFDDesignInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateAFDDesignInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateAFDDesignInvoker instance.</summary>
        public static CreateAFDDesignInvoker Create() { return new CreateAFDDesignInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
