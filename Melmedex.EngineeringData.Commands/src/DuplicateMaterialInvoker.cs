using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    #region DuplicateMaterial
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateMaterialInvoker
    {
        public static string Name = "DuplicateMaterial";
        
        /// <summary>
        /// Call this static method to start an asynchronous DuplicateMaterial command. 
        /// This method will return immediately with a CommandAsyncResult handle. 
        /// Call CommandAsyncResult.Wait() to wait for the command to complete, which will throw an exception if it fails.
        /// In this asynchronous case, the targetObject command argument is populated when the command completes. 
        /// The Output<> parameter returned by this method can accessed after the
        /// comand is complete and provides convenient access for the targetObject output argument.
        /// </summary>
        public static Output<Melmedex.Core.DataModel.DataReference /*DataReference*/> InvokeAsync(IProtectedContext context, DataReference Material, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference TargetContainer)
        {
            DuplicateMaterialInvoker i = new DuplicateMaterialInvoker();
            i.SetMaterial(Material);
            i.SetTargetContainer(TargetContainer);
            Output<Melmedex.Core.DataModel.DataReference> targetObjectOutput = new Output<Melmedex.Core.DataModel.DataReference>();
            i.SettargetObject(targetObjectOutput);
            context.InvokeAsync(DuplicateMaterialInvoker.Name, i._args);
            return targetObjectOutput;
        }
        
        /// <summary>
        /// Call this static method to start a synchronous DuplicateMaterial command.
        /// This method will not return until the command is completed, and will throw an exception if it fails.
        /// Any results of the command will be returned to output parameters passed in the invoke call.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, DataReference Material, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference TargetContainer)
        {
            DuplicateMaterialInvoker i = new DuplicateMaterialInvoker();
            i.SetMaterial(Material);
            i.SetTargetContainer(TargetContainer);
            Output<Melmedex.Core.DataModel.DataReference> targetObjectOutput = new Output<Melmedex.Core.DataModel.DataReference>();
            i.SettargetObject(targetObjectOutput);
            context.InvokeAsync(DuplicateMaterialInvoker.Name, i._args).Wait();
            return targetObjectOutput.Get();
        }
        
        /// <summary>
        /// This method is used create the DuplicateMaterial command invokation helper object and supply its arguments in a fluent manner.
        /// </summary>
        public static DuplicateMaterialInvoker Create()
        {
            return new DuplicateMaterialInvoker();
        }
        
        public DuplicateMaterialInvoker SetMaterial(DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }
        
        public DuplicateMaterialInvoker SetTargetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference TargetContainer)
        {
            _args["TargetContainer"] = TargetContainer;
            return this;
        }
        
        public DuplicateMaterialInvoker SettargetObject(Output<Melmedex.Core.DataModel.DataReference /*DataReference*/> targetObject)
        {
            _args["targetObject"] = targetObject;
            return this;
        }
        
        /// <summary>
        /// Call this method on a helper invoker object that has already had its parameters set using fluent 
        /// syntax to start a synchronous command invokation. This method will not return until the command is 
        /// completed, and will throw an exception if it fails. Any results of the command will be returned to 
        /// output parameters set in the invoker object.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        /// <summary>
        /// Call this method on a helper invoker object that has already had its parameters set using fluent syntax 
        /// to start an asynchronous command invocation. This method will return immediately with a CommandAsyncResult 
        /// handle. Call CommandAsyncResult.Wait() to wait for the command to complete, which will throw an exception 
        /// if it fails. If any results are produced when the command is completed these will be available by 
        /// checking the value of any output parameter set in the invoker object after CommandAsyncResult.Wait() 
        /// returns successfully.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(DuplicateMaterialInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
    #endregion
}
