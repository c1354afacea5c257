using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateThroughflowFromTurboSetup on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateThroughflowFromTurboSetupInvoker
    {
        /// <summary>Initializes a new instance of the CreateThroughflowFromTurboSetupInvoker class.</summary>
        public CreateThroughflowFromTurboSetupInvoker() { }
        /// <summary>The name of the command: CreateThroughflowFromTurboSetup.</summary>
        public static string Name = "CreateThroughflowFromTurboSetup";

        /// <summary>Invokes the CreateThroughflowFromTurboSetup async without waiting for the response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateThroughflowFromTurboSetupInvoker command = new CreateThroughflowFromTurboSetupInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The output holder is created empty and passed in as an argument, so the command can
            // write the created container into it.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> tfSetupContainer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            command.SettfSetupContainer(tfSetupContainer);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateThroughflowFromTurboSetupInvoker.Name, command._args);
            // This returns before the command has completed, so the holder may still be unfilled.
            // Read it only after the command has finished.
            return tfSetupContainer;
        }

        /// <summary>Invokes CreateThroughflowFromTurboSetup, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateThroughflowFromTurboSetupInvoker command = new CreateThroughflowFromTurboSetupInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The output holder is registered under "tfSetupContainer" so the command can write
            // its result there.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> tfSetupContainer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            command.SettfSetupContainer(tfSetupContainer);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateThroughflowFromTurboSetupInvoker.Name, command._args);
            // The wait must come before Get, or the holder could be read before the command has
            // written to it.
            result.Wait();
            return tfSetupContainer.Get();
        }

        /// <summary>Static factory method to create a new CreateThroughflowFromTurboSetupInvoker instance.</summary>
        public static CreateThroughflowFromTurboSetupInvoker Create() { return new CreateThroughflowFromTurboSetupInvoker(); }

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
        public CreateThroughflowFromTurboSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Input parameter: tfSetupContainer.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// The value passed will be overwritten with command output when this command is executed.
        /// </summary>
        /// <param name="tfSetupContainer">Input value of type Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>.</param>
        public CreateThroughflowFromTurboSetupInvoker SettfSetupContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> tfSetupContainer)
        {
            // The command overwrites this holder's value when it runs, so any value placed in it
            // beforehand does not survive execution.
            this._args["tfSetupContainer"] = tfSetupContainer;
            return this;
        }

        /// <summary>Invokes CreateThroughflowFromTurboSetup, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now, so set the output holder first if
            // a result is wanted.
            CommandAsyncResult result = context.InvokeAsync(CreateThroughflowFromTurboSetupInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateThroughflowFromTurboSetup async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. An output holder is only meaningful
            // once the command has completed.
            return context.InvokeAsync(CreateThroughflowFromTurboSetupInvoker.Name, this._args);
        }
    }
}
