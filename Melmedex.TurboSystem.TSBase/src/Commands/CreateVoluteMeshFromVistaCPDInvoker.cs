using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateVoluteMeshFromVistaCPD on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateVoluteMeshFromVistaCPDInvoker
    {
        /// <summary>Initializes a new instance of the CreateVoluteMeshFromVistaCPDInvoker class.</summary>
        public CreateVoluteMeshFromVistaCPDInvoker() { }
        /// <summary>The name of the command: CreateVoluteMeshFromVistaCPD.</summary>
        public static string Name = "CreateVoluteMeshFromVistaCPD";

        /// <summary>Invokes the CreateVoluteMeshFromVistaCPD async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateVoluteMeshFromVistaCPDInvoker command = new CreateVoluteMeshFromVistaCPDInvoker();
    
            // Set input values
            command.SetContainer(Container);
    
            // Invoke command
            return context.InvokeAsync(CreateVoluteMeshFromVistaCPDInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateVoluteMeshFromVistaCPD, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CreateVoluteMeshFromVistaCPDInvoker command = new CreateVoluteMeshFromVistaCPDInvoker();
    
            // Set input values
            command.SetContainer(Container);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateVoluteMeshFromVistaCPDInvoker.Name, command._args);
            // This blocks the calling thread until the command has finished running. No created
            // item is handed back.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateVoluteMeshFromVistaCPDInvoker instance.</summary>
        public static CreateVoluteMeshFromVistaCPDInvoker Create() { return new CreateVoluteMeshFromVistaCPDInvoker(); }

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
        public CreateVoluteMeshFromVistaCPDInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // This stores the value under "Container". A null entry leaves the command to apply
            // its default.
            this._args["Container"] = Container;
            return this;
        }

        /// <summary>Invokes CreateVoluteMeshFromVistaCPD, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now, so set the container first.
            CommandAsyncResult result = context.InvokeAsync(CreateVoluteMeshFromVistaCPDInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateVoluteMeshFromVistaCPD async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. Callers that need the outcome must
            // wait on the result.
            return context.InvokeAsync(CreateVoluteMeshFromVistaCPDInvoker.Name, this._args);
        }
    }
}
