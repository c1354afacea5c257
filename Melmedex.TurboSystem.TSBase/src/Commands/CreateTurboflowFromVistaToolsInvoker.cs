using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateTurboflowFromVistaTools on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTurboflowFromVistaToolsInvoker
    {
        /// <summary>Initializes a new instance of the CreateTurboflowFromVistaToolsInvoker class.</summary>
        public CreateTurboflowFromVistaToolsInvoker() { }
        /// <summary>The name of the command: CreateTurboflowFromVistaTools.</summary>
        public static string Name = "CreateTurboflowFromVistaTools";

        /// <summary>Invokes the CreateTurboflowFromVistaTools async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool UseBladegen)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTurboflowFromVistaToolsInvoker command = new CreateTurboflowFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The keys "Container" and "UseBladegen" must match the command's parameter names
            // exactly.
            command.SetUseBladegen(UseBladegen);
    
            // Invoke command
            return context.InvokeAsync(CreateTurboflowFromVistaToolsInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateTurboflowFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool UseBladegen)
        {
            CreateTurboflowFromVistaToolsInvoker command = new CreateTurboflowFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            command.SetUseBladegen(UseBladegen);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTurboflowFromVistaToolsInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running. No created
            // item is handed back.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateTurboflowFromVistaToolsInvoker instance.</summary>
        public static CreateTurboflowFromVistaToolsInvoker Create() { return new CreateTurboflowFromVistaToolsInvoker(); }

        /// <summary>
        /// Each instance owns its own argument set. Setting the same key twice keeps only the last
        /// value.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Input parameter: Container.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// </summary>
        /// <param name="Container">Input value of type Melmedex.Core.DataModel.ProjectSystem.DataContainerReference.</param>
        public CreateTurboflowFromVistaToolsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Input parameter: UseBladegen.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// </summary>
        /// <param name="UseBladegen">Input value of type bool.</param>
        public CreateTurboflowFromVistaToolsInvoker SetUseBladegen(bool UseBladegen)
        {
            // UseBladegen is a bool, so it always passes an explicit value and never requests the
            // default through null.
            this._args["UseBladegen"] = UseBladegen;
            return this;
        }

        /// <summary>Invokes CreateTurboflowFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now, so every setter must be called
            // before this point.
            CommandAsyncResult result = context.InvokeAsync(CreateTurboflowFromVistaToolsInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateTurboflowFromVistaTools async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. Callers that need the outcome must
            // wait on the result.
            return context.InvokeAsync(CreateTurboflowFromVistaToolsInvoker.Name, this._args);
        }
    }
}
