using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
    #region EngineeringDataCanUseTransferData
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EngineeringDataCanUseTransferDataInvoker
    {
        public static string Name = "EngineeringDataCanUseTransferData";
        
        /// <summary>
        /// Call this static method to start an asynchronous EngineeringDataCanUseTransferData command. 
        /// This method will return immediately with a CommandAsyncResult handle. 
        /// Call CommandAsyncResult.Wait() to wait for the command to complete, which will throw an exception if it fails.
        /// In this asynchronous case, the CanUseDataTypes command argument is populated when the command completes. 
        /// The Output<> parameter returned by this method can accessed after the
        /// comand is complete and provides convenient access for the CanUseDataTypes output argument.
        /// </summary>
        public static Output<System.Collections.Generic.List<System.String /*String*/>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, System.String TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            EngineeringDataCanUseTransferDataInvoker i = new EngineeringDataCanUseTransferDataInvoker();
            i.SetSourceComponentTemplate(SourceComponentTemplate);
            i.SetTargetComponentTemplate(TargetComponentTemplate);
            i.SetTransferName(TransferName);
            i.SetSourceSystemProperties(SourceSystemProperties);
            i.SetTargetSystemProperties(TargetSystemProperties);
            i.SetTransferDataTypes(TransferDataTypes);
            Output<System.Collections.Generic.List<System.String>> CanUseDataTypesOutput = new Output<System.Collections.Generic.List<System.String>>();
            i.SetCanUseDataTypes(CanUseDataTypesOutput);
            context.InvokeAsync(EngineeringDataCanUseTransferDataInvoker.Name, i._args);
            return CanUseDataTypesOutput;
        }
        
        /// <summary>
        /// Call this static method to start a synchronous EngineeringDataCanUseTransferData command.
        /// This method will not return until the command is completed, and will throw an exception if it fails.
        /// Any results of the command will be returned to output parameters passed in the invoke call.
        /// </summary>
        public static System.Collections.Generic.List<System.String> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, System.String TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            EngineeringDataCanUseTransferDataInvoker i = new EngineeringDataCanUseTransferDataInvoker();
            i.SetSourceComponentTemplate(SourceComponentTemplate);
            i.SetTargetComponentTemplate(TargetComponentTemplate);
            i.SetTransferName(TransferName);
            i.SetSourceSystemProperties(SourceSystemProperties);
            i.SetTargetSystemProperties(TargetSystemProperties);
            i.SetTransferDataTypes(TransferDataTypes);
            Output<System.Collections.Generic.List<System.String>> CanUseDataTypesOutput = new Output<System.Collections.Generic.List<System.String>>();
            i.SetCanUseDataTypes(CanUseDataTypesOutput);
            context.InvokeAsync(EngineeringDataCanUseTransferDataInvoker.Name, i._args).Wait();
            return CanUseDataTypesOutput.Get();
        }
        
        /// <summary>
        /// This method is used create the EngineeringDataCanUseTransferData command invokation helper object and supply its arguments in a fluent manner.
        /// </summary>
        public static EngineeringDataCanUseTransferDataInvoker Create()
        {
            return new EngineeringDataCanUseTransferDataInvoker();
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetTransferName(System.String TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        
        public EngineeringDataCanUseTransferDataInvoker SetCanUseDataTypes(Output<System.Collections.Generic.List<System.String> /*StringList*/> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }
        
        /// <summary>
        /// Call this method on a helper invoker object that has already had its parameters set using fluent 
        /// syntax to start a synchronous command invokation. This method will not return until the command is 
        /// completed, and will throw an exception if it fails. Any results of the command will be returned to 
        /// output parameters set in the invoker object.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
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
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(EngineeringDataCanUseTransferDataInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
    #endregion
}
