/*
 * Defines an abstract data object for project components and a globally exposed file entity.
 * ComponentBase offers three helper views of its own DataObjectContainer: connections, files and
 * outputs. Each view is created on first access and then cached in a private field for the
 * object's lifetime. Subclasses supply the transfer subtypes, working directory, state and
 * lifecycle operations, each of which takes an IFullContext. ComponentFile pairs a DataReference
 * with a string property map.
 */
using Melmedex.Addins.Infrastructure.Communication;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.DesignPoints;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    public abstract class ComponentBase : DataObject
    {
        private ComponentFiles _files;
        private ComponentOutputs _outputs;
        private ComponentConnections _connections;


        protected ApplicationAdapterBase _applicationAdapter;

        [Spec(Usage = SpecUsage.None, Default = State.NeedsUpdate, Exposure = ExposureLevel.ReadOnly)]
        public State ComponentState;

        public ComponentConnections Connections
        {
            get
            {
                // DataTransferSubTypes is read only when this view is first built, so reassigning
                // that property later does not rebuild the cached connections view.
                if (_connections == null)
                {
                    var dataObjects = Container.GetDataObjectsByType<ConnectionsDataObject>();
                    var connectionsDataObject = dataObjects[0];
                    //It's safe to assume we always have one, and only one connection data object
                    _connections = new ComponentConnections(Container, connectionsDataObject, this.DataTransferSubTypes);
                }
                return _connections;
            }
        }

        public ComponentFiles Files
        {
            get
            {
                // Unlike Connections, this view needs only the container, so no lookup of other
                // data objects runs before it is constructed.
                if(_files==null)
                {
                    _files = new ComponentFiles(Container);
                }
                return _files;
            }
        }

        public ComponentOutputs Outputs
        {
            get
            {
                if (_outputs==null)
                {
                    _outputs = new ComponentOutputs(Container);
                }
                return _outputs;
            }
        }

        public abstract Dictionary<string, string> DataTransferSubTypes { get; set; }

        public abstract string WorkingDirectory { get; }

        public abstract void Reset(IFullContext context);

        public abstract void Delete(IFullContext context);

        public abstract void Clean(IFullContext context);

        public abstract object Clone(IFullContext context);

        public abstract void Backup(IFullContext context);

        /// <summary>
        /// Passes the name and container straight to DataObject; the helper views stay null until
        /// their getters run, so constructing a component reads nothing from the container.
        /// </summary>
        public ComponentBase(string name, DataObjectContainer container) : base(name, container)
        {
        }

        public abstract State GetState();
    }

    [DataEntity("ComponentFile", Exposure = ExposureLevel.Public, IsGlobal = true)]
    public class ComponentFile : DataObject
    {
        [DesignPointFile]
        [Spec]
        public DataReference File;

        [Spec]
        public Dictionary<string, string> Properties;

        public ComponentFile(string name, DataObjectContainer container) : base(name, container)
        {
        }
    }
}
