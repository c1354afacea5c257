using System;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>Invokes CreateRTDBladeDesign on an instance of <see cref="IProtectedContext" /></summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateRTDBladeDesignInvoker
    {
        /// <summary>Initializes a new instance of the CreateRTDBladeDesignInvoker class.</summary>
        public CreateRTDBladeDesignInvoker() { }
        /// <summary>The name of the command: CreateRTDBladeDesign.</summary>
        public static string Name = "CreateRTDBladeDesign";

        /// <summary>Invokes the CreateRTDBladeDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            // Here the caller supplies the output holder, so the caller reads the created
            // container from it after completion.
            CreateRTDBladeDesignInvoker command = new CreateRTDBladeDesignInvoker();
    
            // Set input values
            command.SetName(Name);
            // The holder must be the same object the caller keeps, because the command writes the
            // result into it.
            command.SetCreatedContainer(CreatedContainer);
    
            // Invoke command
            return context.InvokeAsync(CreateRTDBladeDesignInvoker.Name, command._args);
        }

        /// <summary>Invokes CreateRTDBladeDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public static void InvokeAndWait(IProtectedContext context, System.String Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateRTDBladeDesignInvoker command = new CreateRTDBladeDesignInvoker();
    
            // Set input values
            command.SetName(Name);
            command.SetCreatedContainer(CreatedContainer);
    
            // Invoke command
            CommandAsyncResult result = context.InvokeAsync(CreateRTDBladeDesignInvoker.Name, command._args);
            // Once this wait returns, the caller's CreatedContainer holder has been written by the
            // command.
            result.Wait();
        }

        /// <summary>Static factory method to create a new CreateRTDBladeDesignInvoker instance.</summary>
        public static CreateRTDBladeDesignInvoker Create() { return new CreateRTDBladeDesignInvoker(); }

        /// <summary>
        /// Each instance owns its own argument set. Setting the same key twice keeps only the last
        /// value.
        /// </summary>
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Input parameter: Name.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// </summary>
        /// <param name="Name">Input value of type System.String.</param>
        public CreateRTDBladeDesignInvoker SetName(System.String Name)
        {
            // A null name leaves the command to apply its default name.
            this._args["Name"] = Name;
            return this;
        }
        /// <summary>
        /// Input parameter: CreatedContainer.
        /// Sets the input parameter value of this command. Passing null value will mean that default value will be applied.
        /// The value passed will be overwritten with command output when this command is executed.
        /// </summary>
        /// <param name="CreatedContainer">Input value of type Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>.</param>
        public CreateRTDBladeDesignInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            // The command overwrites this holder's value when it runs, so any value placed in it
            // beforehand does not survive execution.
            this._args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>Invokes CreateRTDBladeDesign, waiting synchronously for a response.</summary>
        /// <param name="context">The context in which to invoke this command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // This sends the arguments as they stand right now, so set the name and the holder
            // first.
            CommandAsyncResult result = context.InvokeAsync(CreateRTDBladeDesignInvoker.Name, this._args);
            result.Wait();
        }

        /// <summary>Invokes the CreateRTDBladeDesign async without waiting for the response.</summary>
        /// <returns>A <see cref="CommandAsyncResult" /> object representing the execution of this command.</returns>
        /// <param name="context">The context in which to invoke this command.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {;
            // This returns as soon as the command is queued. The holder is only filled after the
            // command completes.
            return context.InvokeAsync(CreateRTDBladeDesignInvoker.Name, this._args);
        }
    }
}
