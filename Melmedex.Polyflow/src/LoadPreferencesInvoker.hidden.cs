namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Generated helper to launch the  LoadPreferencesInvoker  tool.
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
    public class LoadPreferencesInvoker
    {
        /// <summary>
        /// Name of the invoked command.
        /// </summary>
        public static string Name = "LoadPreferences";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// Invokes the  LoadPreferencesInvoker  tool asynchronously.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="Container">Container</param>
        /// <param name="FilePath">FilePath</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            LoadPreferencesInvoker invoker = new LoadPreferencesInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        /// <summary>
        /// Invokes the  LoadPreferencesInvoker  tool and waits for its completion.
        /// </summary>
        /// <param name="context">The context from which to run the command</param>
        /// <param name="Container">Container</param>
        /// <param name="FilePath">FilePath</param>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            LoadPreferencesInvoker invoker = new LoadPreferencesInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        /// <summary>
        /// Creates an instance of this invoker.
        /// </summary>
        public static LoadPreferencesInvoker Create()
        {
            return new LoadPreferencesInvoker();
        }
        
        /// <summary>
        /// Setter for the Container parameter.
        /// </summary>
        /// <param name="Container">Latest value for Container.</param>
        /// <returns>This invoker.</returns>
        public LoadPreferencesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary>
        /// Setter for the FilePath parameter.
        /// </summary>
        /// <param name="FilePath">Latest value for FilePath.</param>
        /// <returns>This invoker.</returns>
        public LoadPreferencesInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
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
