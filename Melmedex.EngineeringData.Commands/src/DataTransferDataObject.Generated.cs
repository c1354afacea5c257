namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Serialization.Json;
    
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel.ProjectSystem;

    #region ==== AcquireTransferConnection ====

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireTransferConnectionInvoker
    {
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            System.String DataType)
        {
            var b = new AcquireTransferConnectionInvoker();
            b.SetEntity(Entity);
            
            var ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            b.SetConnectionKey(ConnectionKey);
            
            b.SetDataType(DataType);
            
            context.InvokeAsync(Name, b._args);
            return ConnectionKey;
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            System.String DataType)
        {
            var b = new AcquireTransferConnectionInvoker();
            b.SetEntity(Entity);
            
            var ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            b.SetConnectionKey(ConnectionKey);
            
            b.SetDataType(DataType);
            
            context.InvokeAsync(Name, b._args).Wait();
            return ConnectionKey.Get();
        }

        public static AcquireTransferConnectionInvoker Create()
        {
            return new AcquireTransferConnectionInvoker();
        }
        
        ///<param name="Entity">Primary Entity for which container is needed for data transfer</param>
        public AcquireTransferConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            (_args)["Entity"] = Entity;
            return this;
        }
        
        public AcquireTransferConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            (_args)["ConnectionKey"] = ConnectionKey;
            return this;
        }
        ///<param name="DataType">Data type, provided by how user uses the given data</param>
        public AcquireTransferConnectionInvoker SetDataType(System.String DataType)
        {
            (_args)["DataType"] = DataType;
            return this;
        }

        // Preferred method to invoke an Invoker. The context must be from an OverridablePropertyHandler.
        // This method blocks until the result of the command is available.  
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Use this method with care, as it introduces concurrency into the control-flow. Typically this will be used with Task.WhenAll()) which can have significant performance benefits.
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "AcquireTransferConnection";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    #endregion ==== AcquireTransferConnection ====
    #region ==== RetrieveData ====

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveDataInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            object ConnectionKey)
        {
            var b = new RetrieveDataInvoker();
            b.SetEntity(Entity);
            b.SetConnectionKey(ConnectionKey);
            
            var Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetData(Data);
            
            context.InvokeAsync(Name, b._args);
            return Data;
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            object ConnectionKey)
        {
            var b = new RetrieveDataInvoker();
            b.SetEntity(Entity);
            b.SetConnectionKey(ConnectionKey);
            
            var Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetData(Data);
            
            context.InvokeAsync(Name, b._args).Wait();
            return Data.Get();
        }

        public static RetrieveDataInvoker Create()
        {
            return new RetrieveDataInvoker();
        }
        
        ///<param name="Entity">Primary Entity for which container is needed for data transfer</param>
        public RetrieveDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            (_args)["Entity"] = Entity;
            return this;
        }
        
        public RetrieveDataInvoker SetConnectionKey(object ConnectionKey)
        {
            (_args)["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        public RetrieveDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
        {
            (_args)["Data"] = Data;
            return this;
        }

        // Preferred method to invoke an Invoker. The context must be from an OverridablePropertyHandler.
        // This method blocks until the result of the command is available.  
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Use this method with care, as it introduces concurrency into the control-flow. Typically this will be used with Task.WhenAll()) which can have significant performance benefits.
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "RetrieveData";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    #endregion ==== RetrieveData ====
    #region ==== ReleaseTransferConnection ====

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseTransferConnectionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            object ConnectionKey)
        {
            var b = new ReleaseTransferConnectionInvoker();
            b.SetEntity(Entity);
            b.SetConnectionKey(ConnectionKey);
            
            return context.InvokeAsync(Name, b._args);
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, 
            object ConnectionKey)
        {
            var b = new ReleaseTransferConnectionInvoker();
            b.SetEntity(Entity);
            b.SetConnectionKey(ConnectionKey);
            
            context.InvokeAsync(Name, b._args).Wait();
            return;
        }

        public static ReleaseTransferConnectionInvoker Create()
        {
            return new ReleaseTransferConnectionInvoker();
        }
        
        public ReleaseTransferConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            (_args)["Entity"] = Entity;
            return this;
        }
        
        public ReleaseTransferConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            (_args)["ConnectionKey"] = ConnectionKey;
            return this;
        }

        // Preferred method to invoke an Invoker. The context must be from an OverridablePropertyHandler.
        // This method blocks until the result of the command is available.  
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Use this method with care, as it introduces concurrency into the control-flow. Typically this will be used with Task.WhenAll()) which can have significant performance benefits.
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "ReleaseTransferConnection";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    #endregion ==== ReleaseTransferConnection ====

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferDataObjectEntityReader
    {
        public const string TypeString = "DataTransferDataObject";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public DataTransferDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type DataTransferDataObject, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }

        public System.Collections.Generic.Dictionary<System.String,Melmedex.Core.DataModel.DataReference> DataTypeToTransferData
        {
            get
            {
                return (System.Collections.Generic.Dictionary<System.String,Melmedex.Core.DataModel.DataReference>) this._project.GetProperty(this._entity, "DataTypeToTransferData");
            }
        }
        public Melmedex.Core.DataModel.DataReference TransferFile
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference) this._project.GetProperty(this._entity, "TransferFile");
            }
        }
        public static System.Collections.Generic.Dictionary<System.String,Melmedex.Core.DataModel.DataReference> GetDataTypeToTransferData(DataReference entity, IReadDataModel project)
        {
            return new Melmedex.EngineeringData.Commands.DataTransferDataObjectEntityReader(entity, project).DataTypeToTransferData;
        }

        public static void SetDataTypeToTransferData(DataReference entity, System.Collections.Generic.Dictionary<System.String,Melmedex.Core.DataModel.DataReference> DataTypeToTransferData, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new Melmedex.EngineeringData.Commands.DataTransferDataObjectEntityWriter(entity, project).DataTypeToTransferData = DataTypeToTransferData;
        }
        public static Melmedex.Core.DataModel.DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new Melmedex.EngineeringData.Commands.DataTransferDataObjectEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity, Melmedex.Core.DataModel.DataReference TransferFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new Melmedex.EngineeringData.Commands.DataTransferDataObjectEntityWriter(entity, project).TransferFile = TransferFile;
        }
    }
}
