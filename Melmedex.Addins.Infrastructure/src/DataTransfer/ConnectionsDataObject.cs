using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// Global data entity holding a reference to input connections and the container references
    /// queued for removal; both specs are read-only.
    /// </summary>
    [DataEntity( IsGlobal = true )]
    public class ConnectionsDataObject : DataObject
    {
        public ConnectionsDataObject( string name, DataObjectContainer container )
            : base( name, container )
        { }

        [Spec( Default = null, Usage = SpecUsage.ReadOnly )]
        public DataReference InputConnections;

        [Spec( Usage = SpecUsage.ReadOnly )]
        public List<DataContainerReference> InputConnectionsToRemove;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConnectionsDataObjectEntityReader
    {
        public const string TypeString = "ConnectionsDataObject";

        public ConnectionsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException($"Expected entity of type ConnectionsDataObject, got {entityReference.DataIdentifier}", "entityReference");
            this._entity = entityReference;
            this._project = project;
        }

        public DataReference InputConnections
        {
            get
            {
                return (DataReference)this._project.GetProperty(this._entity, "InputConnections");
            }
        }

        public List<DataContainerReference> InputConnectionsToRemove
        {
            get
            {
                return (List<DataContainerReference>)this._project.GetProperty(this._entity, "InputConnectionsToRemove");
            }
        }

        public static DataReference GetInputConnections(DataReference entity, IReadDataModel project)
        {
            return new ConnectionsDataObjectEntityReader(entity, project).InputConnections;
        }

        public static void SetInputConnections(DataReference entity, DataReference InputConnections, Project project)
        {
            new ConnectionsDataObjectEntityWriter(entity, project).InputConnections = InputConnections;
        }

        public static List<DataContainerReference> GetInputConnectionsToRemove(DataReference entity, IReadDataModel project)
        {
            return new ConnectionsDataObjectEntityReader(entity, project).InputConnectionsToRemove;
        }

        public static void SetInputConnectionsToRemove(DataReference entity, List<DataContainerReference> InputConnectionsToRemove, Project project)
        {
            new ConnectionsDataObjectEntityWriter(entity, project).InputConnectionsToRemove = InputConnectionsToRemove;
        }

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConnectionsDataObjectEntityWriter : ConnectionsDataObjectEntityReader
    {
        public ConnectionsDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public new DataReference InputConnections
        {
            get
            {
                return base.InputConnections;
            }
            set
            {
                this._project.SetProperties(this._entity, new Dictionary<string, object>
                {
                    {
                        "InputConnections",
                        value
                    }
                });
            }
        }

        public new List<DataContainerReference> InputConnectionsToRemove
        {
            get
            {
                return base.InputConnectionsToRemove;
            }
            set
            {
                this._project.SetProperties(this._entity, new Dictionary<string, object>
                {
                    {
                        "InputConnectionsToRemove",
                        value
                    }
                });
            }
        }

        private readonly Project _project;
    }
}
