using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateTurboSetupFromVistaTools on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTurboSetupFromVistaToolsInvoker
    {
        /// <summary>Initializes a new instance of the CreateTurboSetupFromVistaToolsInvoker class.</summary>
        public CreateTurboSetupFromVistaToolsInvoker() { }
        /// <summary>The name of the command: CreateTurboSetupFromVistaTools.</summary>
        public static string Name = "CreateTurboSetupFromVistaTools";

        /// <summary>Invokes the CreateTurboSetupFromVistaTools async without waiting for the response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTurboSetupFromVistaToolsInvoker command = new CreateTurboSetupFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            // The output holder is created empty and passed in as an argument, so the command can
            // write the created setup container into it.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> SetupContainer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            command.SetSetupContainer(SetupContainer);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTurboSetupFromVistaToolsInvoker.Name, command._args);
            // This returns before the command has completed, so the holder may still be unfilled.
            // Read it only after the command has finished.
            return SetupContainer;
        }

        /// <summary>Invokes CreateTurboSetupFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh instance per call keeps arguments from an earlier call out of this
            // invocation.
            CreateTurboSetupFromVistaToolsInvoker command = new CreateTurboSetupFromVistaToolsInvoker();
    
            // Set input values
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> SetupContainer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            command.SetSetupContainer(SetupContainer);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateTurboSetupFromVistaToolsInvoker.Name, command._args);
            // The wait must come before Get, or the holder could be read before the command has
            // written to it.
            result.Wait();
            return SetupContainer.Get();
        }

        /// <summary>Static factory method to create a new CreateTurboSetupFromVistaToolsInvoker instance.</summary>
        public static CreateTurboSetupFromVistaToolsInvoker Create() { return new CreateTurboSetupFromVistaToolsInvoker(); }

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
        public CreateTurboSetupFromVistaToolsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Input parameter: SetupContainer.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// The value passed will be overwritten with command output when this command is executed.
        /// </summary>
        /// <param name="SetupContainer">Input value of type Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>.</param>
        public CreateTurboSetupFromVistaToolsInvoker SetSetupContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> SetupContainer)
        {
            // The command overwrites this holder's value when it runs, so any value placed in it
            // beforehand does not survive execution.
            this._args["SetupContainer"] = SetupContainer;
            return this;
        }

        /// <summary>Invokes CreateTurboSetupFromVistaTools, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now. Set the output holder first if the
            // created container is wanted.
            CommandAsyncResult result = context.InvokeAsync(CreateTurboSetupFromVistaToolsInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateTurboSetupFromVistaTools async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. An output holder is only meaningful
            // once the command has completed.
            return context.InvokeAsync(CreateTurboSetupFromVistaToolsInvoker.Name, this._args);
        }
    }
}
