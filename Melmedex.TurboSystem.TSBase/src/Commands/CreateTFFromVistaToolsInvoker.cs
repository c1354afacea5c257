using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateTFFromVistaTools on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTFFromVistaToolsInvoker
    {
        /// <summary>Initializes a new instance of the CreateTFFromVistaToolsInvoker class.</summary>
        public CreateTFFromVistaToolsInvoker() { }
        /// <summary>The name of the command: CreateTFFromVistaTools.</summary>
        public static string Name = "CreateTFFromVistaTools";

        /// <summary>Invokes the CreateTFFromVistaTools async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool UseBladegen)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTFFromVistaToolsInvoker command = new CreateTFFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The keys "Container" and "UseBladegen" must match the command's parameter names
            // exactly, because the command is looked up by name and reads its inputs by key.
            command.SetUseBladegen(UseBladegen);
    
            // Invoke command
            return context.InvokeAsync(CreateTFFromVistaToolsInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateTFFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool UseBladegen)
        {
            CreateTFFromVistaToolsInvoker command = new CreateTFFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            command.SetUseBladegen(UseBladegen);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTFFromVistaToolsInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateTFFromVistaToolsInvoker instance.</summary>
        public static CreateTFFromVistaToolsInvoker Create() { return new CreateTFFromVistaToolsInvoker(); }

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
        public CreateTFFromVistaToolsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // This stores the value under "Container". A null entry leaves the command to apply
            // its default.
            this._args["Container"] = Container;
            // Returning this lets setters be chained after Create().
            return this;
        }
        /// <summary>
        /// Input parameter: UseBladegen.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// </summary>
        /// <param name="UseBladegen">Input value of type bool.</param>
        public CreateTFFromVistaToolsInvoker SetUseBladegen(bool UseBladegen)
        {
            // UseBladegen is a bool, so unlike the reference inputs it can never carry null to
            // request the default.
            this._args["UseBladegen"] = UseBladegen;
            return this;
        }

        /// <summary>Invokes CreateTFFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now, so every setter must be called
            // before this point.
            CommandAsyncResult result = context.InvokeAsync(CreateTFFromVistaToolsInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateTFFromVistaTools async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. Callers that need the outcome must
            // wait on the result.
            return context.InvokeAsync(CreateTFFromVistaToolsInvoker.Name, this._args);
        }
    }
}
