namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Generated helper to launch the  Settings File Importer .
    /// 
    /// Motivation
    /// ----------
    /// More than simplifying Command invocation, these generated classes also perform type
    /// checking at compile time which results in better readability, refactoring capabilities
    /// and developer experience in general.
    /// 
    /// For example, suppose that we have the `bool Foo(int a)` command. We'd like to call this
    /// command from Scripting. Instead of doing
    /// 
    /// ```C#
    /// foo = new Melmedex.Core.Commands.CommandInvoker("Foo");
    /// foo.Invoke("a", 42);
    /// ```
    /// 
    /// Which doesn't have type information and could result in bugs, we do:
    /// 
    /// ```C#
    /// FooInvoker foo = FooInvoker.Create();
    /// foo.SetA(42);
    /// foo.Invoke(scriptingContext);
    /// ```
    /// 
    /// Which is writing identical in C# but much safer and that will also autocomplete.
    /// 
    /// Usage
    /// -----
    /// There are 4 ways to invoke a Command:
    /// 
    /// 1. `FooInvoker foo = FooInvoker.Create();`: First create the FooInvoker.
    /// 2. `foo.SetA(10);`: Set desired parameters.
    /// 3. `foo.InvokeAndWait(scriptingContext)`: If the command is not asynchronous, it can be
    ///    directly invoked from Scripting using the provided scritpingContext.
    /// 4. `foo.InvokeAsync(serverContext)`: If the command is asynchronous, since this invokes
    ///    an asynchronous operation it must be awaited (if run from another task, like a Task ?
    ///    Server Command or just from a Task.Run) with the serverContext.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StartFuseToolInvoker
    {
        /// <summary>
        /// Name of the invoked command.
        /// </summary>
        public static string Name = "StartFuseTool";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// Invokes the  Settings File Importer asynchronously.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="SetupContainer">SetupContainer</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer)
        {
            StartFuseToolInvoker invoker = new StartFuseToolInvoker();
            invoker.SetSetupContainer(SetupContainer);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        /// <summary>
        /// Invokes the  Settings File Importer and waits for its completion.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="SetupContainer">SetupContainer</param>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer)
        {
            StartFuseToolInvoker invoker = new StartFuseToolInvoker();
            invoker.SetSetupContainer(SetupContainer);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        /// <summary>
        /// Creates an instance of this invoker.
        /// </summary>
        public static StartFuseToolInvoker Create()
        {
            return new StartFuseToolInvoker();
        }
        
        /// <summary>
        /// Setter for the SetupContainer parameter.
        /// </summary>
        /// <param name="SetupContainer">Latest value for SetupContainer.</param>
        /// <returns>This invoker.</returns>
        public StartFuseToolInvoker SetSetupContainer(DataContainerReference SetupContainer)
        {
            _args["SetupContainer"] = SetupContainer;
            return this;
        }
        
        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        /// <summary>
        /// Invokes the command and returns a task that the caller can await.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
