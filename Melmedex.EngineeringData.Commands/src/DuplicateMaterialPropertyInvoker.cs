using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    #region DuplicateMaterialProperty
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateMaterialPropertyInvoker
    {
        public static string Name = "DuplicateMaterialProperty";
        
        /// <summary>
        /// Call this static method to start an asynchronous DuplicateMaterialProperty command. 
        /// This method will return immediately with a CommandAsyncResult handle. 
        /// Call CommandAsyncResult.Wait() to wait for the command to complete, which will throw an exception if it fails.
        /// In this asynchronous case, the CreatedProperty command argument is populated when the command completes. 
        /// The Output<> parameter returned by this method can accessed after the
        /// comand is complete and provides convenient access for the CreatedProperty output argument.
        /// </summary>
        public static Output<Melmedex.Core.DataModel.DataReference /*DataReference*/> InvokeAsync(IProtectedContext context, DataReference MaterialProperty, DataReference TargetMaterial)
        {
            DuplicateMaterialPropertyInvoker i = new DuplicateMaterialPropertyInvoker();
            i.SetMaterialProperty(MaterialProperty);
            i.SetTargetMaterial(TargetMaterial);
            Output<Melmedex.Core.DataModel.DataReference> CreatedPropertyOutput = new Output<Melmedex.Core.DataModel.DataReference>();
            i.SetCreatedProperty(CreatedPropertyOutput);
            context.InvokeAsync(DuplicateMaterialPropertyInvoker.Name, i._args);
            return CreatedPropertyOutput;
        }
        
        /// <summary>
        /// Call this static method to start a synchronous DuplicateMaterialProperty command.
        /// This method will not return until the command is completed, and will throw an exception if it fails.
        /// Any results of the command will be returned to output parameters passed in the invoke call.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, DataReference MaterialProperty, DataReference TargetMaterial)
        {
            DuplicateMaterialPropertyInvoker i = new DuplicateMaterialPropertyInvoker();
            i.SetMaterialProperty(MaterialProperty);
            i.SetTargetMaterial(TargetMaterial);
            Output<Melmedex.Core.DataModel.DataReference> CreatedPropertyOutput = new Output<Melmedex.Core.DataModel.DataReference>();
            i.SetCreatedProperty(CreatedPropertyOutput);
            context.InvokeAsync(DuplicateMaterialPropertyInvoker.Name, i._args).Wait();
            return CreatedPropertyOutput.Get();
        }
        
        /// <summary>
        /// This method is used create the DuplicateMaterialProperty command invokation helper object and supply its arguments in a fluent manner.
        /// </summary>
        public static DuplicateMaterialPropertyInvoker Create()
        {
            return new DuplicateMaterialPropertyInvoker();
        }
        
        public DuplicateMaterialPropertyInvoker SetMaterialProperty(DataReference MaterialProperty)
        {
            _args["MaterialProperty"] = MaterialProperty;
            return this;
        }
        
        public DuplicateMaterialPropertyInvoker SetTargetMaterial(DataReference TargetMaterial)
        {
            _args["TargetMaterial"] = TargetMaterial;
            return this;
        }
        
        public DuplicateMaterialPropertyInvoker SetCreatedProperty(Output<Melmedex.Core.DataModel.DataReference /*DataReference*/> CreatedProperty)
        {
            _args["CreatedProperty"] = CreatedProperty;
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
            return context.InvokeAsync(DuplicateMaterialPropertyInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
    #endregion
}
