using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateTSPreferences on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTSPreferencesInvoker
    {
        /// <summary>Initializes a new instance of the CreateTSPreferencesInvoker class.</summary>
        public CreateTSPreferencesInvoker() { }
        /// <summary>The name of the command: CreateTSPreferences.</summary>
        public static string Name = "CreateTSPreferences";

        /// <summary>Invokes the CreateTSPreferences async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // No inputs are set, so the command runs with whatever defaults it defines.
            CreateTSPreferencesInvoker command = new CreateTSPreferencesInvoker();
    
            // Invoke command
            return context.InvokeAsync(CreateTSPreferencesInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateTSPreferences, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateTSPreferencesInvoker command = new CreateTSPreferencesInvoker();
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTSPreferencesInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateTSPreferencesInvoker instance.</summary>
        public static CreateTSPreferencesInvoker Create() { return new CreateTSPreferencesInvoker(); }

        /// <summary>
        /// This dictionary is never filled, because the command takes no inputs through this class.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
