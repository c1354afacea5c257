using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
    #region DuplicateEngineeringDataCell
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateEngineeringDataCellInvoker
    {
        public static string Name = "DuplicateEngineeringDataCell";
        
        /// <summary>
        /// Call this static method to start an asynchronous DuplicateEngineeringDataCell command. 
        /// This method will return immediately with a CommandAsyncResult handle. 
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean CanDestroySourceData, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            DuplicateEngineeringDataCellInvoker i = new DuplicateEngineeringDataCellInvoker();
            i.SetName(Name);
            i.SetContainer(Container);
            i.SetCanDestroySourceData(CanDestroySourceData);
            i.SetUpstreamContainerMap(UpstreamContainerMap);
            i.SetCreatedContainer(CreatedContainer);
            i.SetAllSystemProperties(AllSystemProperties);
            return context.InvokeAsync(DuplicateEngineeringDataCellInvoker.Name, i._args);
        }
        
        /// <summary>
        /// Call this static method to start a synchronous DuplicateEngineeringDataCell command.
        /// This method will not return until the command is completed, and will throw an exception if it fails.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean CanDestroySourceData, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            DuplicateEngineeringDataCellInvoker i = new DuplicateEngineeringDataCellInvoker();
            i.SetName(Name);
            i.SetContainer(Container);
            i.SetCanDestroySourceData(CanDestroySourceData);
            i.SetUpstreamContainerMap(UpstreamContainerMap);
            i.SetCreatedContainer(CreatedContainer);
            i.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateEngineeringDataCellInvoker.Name, i._args).Wait();
        }
        
        /// <summary>
        /// This method is used create the DuplicateEngineeringDataCell command invokation helper object and supply its arguments in a fluent manner.
        /// </summary>
        public static DuplicateEngineeringDataCellInvoker Create()
        {
            return new DuplicateEngineeringDataCellInvoker();
        }
        
        public DuplicateEngineeringDataCellInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public DuplicateEngineeringDataCellInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public DuplicateEngineeringDataCellInvoker SetCanDestroySourceData(System.Boolean CanDestroySourceData)
        {
            _args["CanDestroySourceData"] = CanDestroySourceData;
            return this;
        }
        
        public DuplicateEngineeringDataCellInvoker SetUpstreamContainerMap(System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        
        public DuplicateEngineeringDataCellInvoker SetCreatedContainer(Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public DuplicateEngineeringDataCellInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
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
            return context.InvokeAsync(DuplicateEngineeringDataCellInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
    #endregion
}
