namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Generated helper to launch the  Convert FUSE input files to Polyflow .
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
    public class StartFuseToolInBatchInvoker
    {
        /// <summary>
        /// Name of the invoked command.
        /// </summary>
        public static string Name = "StartFuseToolInBatch";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// Invokes the  Convert FUSE input files to Polyflow  asynchronously.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="SetupContainer">SetupContainer</param>
        /// <param name="mergeMode">mergeMode</param>
        /// <param name="FilePath">FilePath</param>
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, bool mergeMode, string FilePath)
        {
            StartFuseToolInBatchInvoker invoker = new StartFuseToolInBatchInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SetmergeMode(mergeMode);
            invoker.SetFilePath(FilePath);
            Output<bool> returnFlag = new Output<bool>();
            invoker.SetreturnFlag(returnFlag);
            context.InvokeAsync(Name, invoker._args);
            return returnFlag;
        }
        
        /// <summary>
        /// Invokes the  Convert FUSE input files to Polyflow  and waits for its completion.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="SetupContainer">SetupContainer</param>
        /// <param name="mergeMode">mergeMode</param>
        /// <param name="FilePath">FilePath</param>
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, bool mergeMode, string FilePath)
        {
            StartFuseToolInBatchInvoker invoker = new StartFuseToolInBatchInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SetmergeMode(mergeMode);
            invoker.SetFilePath(FilePath);
            Output<bool> returnFlag = new Output<bool>();
            invoker.SetreturnFlag(returnFlag);
            context.InvokeAsync(Name, invoker._args).Wait();
            return returnFlag.Get();
        }
        
        /// <summary>
        /// Creates an instance of this invoker.
        /// </summary>
        public static StartFuseToolInBatchInvoker Create()
        {
            return new StartFuseToolInBatchInvoker();
        }
        
        /// <summary>
        /// Setter for the SetupContainer parameter.
        /// </summary>
        /// <param name="SetupContainer">Latest value for SetupContainer.</param>
        /// <returns>This invoker.</returns>
        public StartFuseToolInBatchInvoker SetSetupContainer(DataContainerReference SetupContainer)
        {
            _args["SetupContainer"] = SetupContainer;
            return this;
        }
        
        /// <summary>
        /// Setter for the mergeMode parameter.
        /// </summary>
        /// <param name="mergeMode">Latest value for mergeMode.</param>
        /// <returns>This invoker.</returns>
        public StartFuseToolInBatchInvoker SetmergeMode(bool mergeMode)
        {
            _args["mergeMode"] = mergeMode;
            return this;
        }
        
        /// <summary>
        /// Setter for the FilePath parameter.
        /// </summary>
        /// <param name="FilePath">Latest value for FilePath.</param>
        /// <returns>This invoker.</returns>
        public StartFuseToolInBatchInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        
        /// <summary>
        /// Setter for the returnFlag parameter.
        /// </summary>
        /// <param name="returnFlag">returnFlag.</param>
        /// <returns>This invoker.</returns>
        public StartFuseToolInBatchInvoker SetreturnFlag(Output<bool> returnFlag)
        {
            _args["returnFlag"] = returnFlag;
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
