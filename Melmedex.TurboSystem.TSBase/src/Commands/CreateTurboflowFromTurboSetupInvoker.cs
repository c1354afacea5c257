using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateTurboflowFromTurboSetup on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTurboflowFromTurboSetupInvoker
    {
        /// <summary>Initializes a new instance of the CreateTurboflowFromTurboSetupInvoker class.</summary>
        public CreateTurboflowFromTurboSetupInvoker() { }
        /// <summary>The name of the command: CreateTurboflowFromTurboSetup.</summary>
        public static string Name = "CreateTurboflowFromTurboSetup";

        /// <summary>Invokes the CreateTurboflowFromTurboSetup async without waiting for the response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTurboflowFromTurboSetupInvoker command = new CreateTurboflowFromTurboSetupInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The holder is typed as a DataReference, not a container reference, because this
            // command produces a data item.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> turboFlowRef = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetturboFlowRef(turboFlowRef);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTurboflowFromTurboSetupInvoker.Name, command._args);
            // This returns before the command has completed, so the holder may still be unfilled.
            // Read it only after the command has finished.
            return turboFlowRef;
        }

        /// <summary>Invokes CreateTurboflowFromTurboSetup, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTurboflowFromTurboSetupInvoker command = new CreateTurboflowFromTurboSetupInvoker();
    
            // Set input values
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> turboFlowRef = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetturboFlowRef(turboFlowRef);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTurboflowFromTurboSetupInvoker.Name, command._args);
            // The wait must come before Get, or the holder could be read before the command has
            // written to it.
            result.Wait();
            return turboFlowRef.Get();
        }

        /// <summary>Static factory method to create a new CreateTurboflowFromTurboSetupInvoker instance.</summary>
        public static CreateTurboflowFromTurboSetupInvoker Create() { return new CreateTurboflowFromTurboSetupInvoker(); }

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
        public CreateTurboflowFromTurboSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Input parameter: turboFlowRef.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// The value passed will be overwritten with command output when this command is executed.
        /// </summary>
        /// <param name="turboFlowRef">Input value of type Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>.</param>
        public CreateTurboflowFromTurboSetupInvoker SetturboFlowRef(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> turboFlowRef)
        {
            // The command overwrites this holder's value when it runs, so any value placed in it
            // beforehand does not survive execution.
            this._args["turboFlowRef"] = turboFlowRef;
            return this;
        }

        /// <summary>Invokes CreateTurboflowFromTurboSetup, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now. Set the output holder first if the
            // created reference is wanted.
            CommandAsyncResult result = context.InvokeAsync(CreateTurboflowFromTurboSetupInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateTurboflowFromTurboSetup async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. An output holder is only meaningful
            // once the command has completed.
            return context.InvokeAsync(CreateTurboflowFromTurboSetupInvoker.Name, this._args);
        }
    }
}
