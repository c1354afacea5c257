using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    #region EnableFilter
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EnableFilterInvoker
    {
        public static string Name = "EnableFilter";
        
        /// <summary>
        /// Call this static method to start an asynchronous EnableFilter command. 
        /// This method will return immediately with a CommandAsyncResult handle. 
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.Boolean Enable)
        {
            EnableFilterInvoker i = new EnableFilterInvoker();
            i.SetEnable(Enable);
            return context.InvokeAsync(EnableFilterInvoker.Name, i._args);
        }
        
        /// <summary>
        /// Call this static method to start a synchronous EnableFilter command.
        /// This method will not return until the command is completed, and will throw an exception if it fails.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, System.Boolean Enable)
        {
            EnableFilterInvoker i = new EnableFilterInvoker();
            i.SetEnable(Enable);
            context.InvokeAsync(EnableFilterInvoker.Name, i._args).Wait();
        }
        
        /// <summary>
        /// This method is used create the EnableFilter command invokation helper object and supply its arguments in a fluent manner.
        /// </summary>
        public static EnableFilterInvoker Create()
        {
            return new EnableFilterInvoker();
        }
        
        public EnableFilterInvoker SetEnable(System.Boolean Enable)
        {
            _args["Enable"] = Enable;
            return this;
        }
        
        /// <summary>
        /// Call this method on a helper invoker object that has already had its parameters set using fluent 
        /// syntax to start a synchronous command invokation. This method will not return until the command is 
        /// completed, and will throw an exception if it fails.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        /// <summary>
        /// Call this method on a helper invoker object that has already had its parameters set using fluent syntax 
        /// to start an asynchronous command invocation. This method will return immediately with a CommandAsyncResult handle.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(EnableFilterInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
    #endregion
}
