using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    #region ComponentInputDataTransferProvider

    /// <summary>
    /// Specifies a DataObject that manages generic input data transfer between components.
    /// Supports general transfer of array of files.
    /// </summary>
    [DataEntity(IsGlobal = true)]
    public class ComponentDataTransferProvider : DataTransferProvider
    {
        #region Data Transfer Object

        /// <summary>
        /// Wraps the files that are to be transferred.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Read)]
        public DataReference TransferFile;

        /// <summary>
        /// Gets the transfer files.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Read)]
        public ReadOnlyCollection<DataReference> Files;

        #endregion

        /// <summary>
        /// Creates the data object for ComponentInputDataTransferProvider.
        /// </summary>
        /// <param name="name">The name.</param>
        public ComponentDataTransferProvider(string name)
            : base(name)
        {
            // Both constructors point the transfer object at this entity itself.
            TransferDataObject = GetDataReference();
        }

        /// <summary>
        /// Creates the data object for ComponentInputDataTransferProvider.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="container">The container.</param>
        public ComponentDataTransferProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
            TransferDataObject = GetDataReference();
        }

        /// <summary>
        /// Method to add file to transfer.
        /// </summary>
        /// <param name="file">The file.</param>
        public void AddTransferFile(ComponentFile file)
        {
        }

        /// <summary>
        /// Gets all the files to transfer.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<ComponentFile> GetFiles()
        {
            // Callers currently always receive null and must handle that case.
            return null;
        }
    }

    #endregion ComponentInputDataTransferProvider

    #region ComponentConnections

    /// <summary>
    /// Class that houses the functionality that provides all the DataTransfer functionality
    /// </summary>
    public class ComponentConnections
    {
        /// <summary>
        /// <see cref="DataObjectContainer"/>
        /// </summary>
        public DataObjectContainer Container;

        /// <summary>
        /// <see cref="ConnectionsDataObject"/>
        /// </summary>
        public ConnectionsDataObject Connections;

        /// <summary>
        /// This dictionary has a data transfer type as the key and its "subtype" as the value. This is usually used by systems that need a distinction
        /// between the DataTransfer type of two entities when connecting them.
        /// </summary>
        public Dictionary<string, string> DataTransferSubTypes;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">The DataObject Container</param>
        /// <param name="connections">The Connection DataObject</param>
        /// <param name="dataTransferSubTypes">The dictionary of subtypes for connections</param>
        public ComponentConnections(DataObjectContainer container, ConnectionsDataObject connections, Dictionary<string, string> dataTransferSubTypes)
        {
            Container = container;
            Connections = connections;
            DataTransferSubTypes = dataTransferSubTypes;
        }

        /// <summary>
        /// The base version does nothing; derived classes may override it to clean up before the
        /// container is removed.
        /// </summary>
        internal virtual void PrepareForContainerDelete()
        {
            // Must be overridden by descendants for cleanup behavior when DataContainer is being Removed.
        }

        #region Data Transfer

        /// <summary>
        /// Processes <see cref="DataTransferSource">DataTransferSources</see>.
        /// </summary>
        /// <param name="sourceContainers">The source containers.</param>
        public void ProcessInputDataTransferSources(SourceContainerDictionary sourceContainers)
        {
            // The connection-state object is created the first time it is needed, under a
            // container write lock. Later calls bind to the stored reference.
            if (Connections.InputConnections == null) // Create remote state management object first time.
            {
                CreateContainerConnections();
            }

            // This binds in the write context because the connection state is changed below.
            ContainerInputConnections containerConnections =
                CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(Connections.InputConnections);

            //Convert source containers to ContainerInputConnection set
            Set<ContainerInputConnection> sourceConnections = new Set<ContainerInputConnection>();
            foreach (string key in sourceContainers.Keys)
            {
                foreach (DataContainerReference containerRef in sourceContainers[key])
                {
                    // Only the first data reference of the requested type in each source container
                    // is used. A container with no such reference adds no connection, so any
                    // existing connection to it will be removed.
                    DataReference dataEntity =
                        ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsCommandContext,
                            containerRef, key));
                    if (dataEntity != null)
                    {
                        // Guid.Empty stands in for the key until AddInputConnections obtains the
                        // real one from the upstream provider.
                        sourceConnections.Add(new ContainerInputConnection(containerRef, dataEntity, key, Guid.Empty));
                    }
                }
            }

            // Do this within the transaction, for better granularity on system errors - retried automatically upon failure.
            var connFromProj = containerConnections.BuildConnectionSet();
            // Both differences rely on ContainerInputConnection equality, which ignores the
            // connection identifier: a freshly built source connection carries Guid.Empty yet
            // matches a stored connection with a real key, so an unchanged source is neither
            // re-added nor removed.
            Set<ContainerInputConnection> connectionsToAdd = sourceConnections.Difference(connFromProj);
            // Elements of this set come from the project, so they carry the stored connection
            // identifier that the release and removal in RemoveInputConnections need.
            Set<ContainerInputConnection> connectionsToRemove = connFromProj.Difference(sourceConnections);

            // Find what to keep.  Get all connections followed by removing all that must go, finishing with stuff that should stay
            var existingStuffToKeep = connFromProj.Difference(connectionsToRemove);

            // Ensures that any connections that are not new do not have issues in the new connection context, else we'll need to remove them, and maybe we
            // were just doing setup so a user isn't even aware of this situation.
            // nothing awesome comes without a price!
            ValidateSourceConnections(existingStuffToKeep, connectionsToAdd);

            // Runs before any connection is opened, so a subclass sees the planned additions while
            // the stored state is still unchanged.
            WarnIfConnectionisNotAllowed(connectionsToAdd); // usually no-op unless requested by a DT system.

            try
            {
                AddInputConnections(connectionsToAdd);
            }
            catch (CommandFailedException e)
            {
                // Only an InvalidOperationException wrapped inside the command failure is turned
                // into a readable error; any other failure is rethrown unchanged and nothing
                // already added is rolled back.
                if (e.InnerException is InvalidOperationException)
                {
                    //Get all connections that actually failed to Create
                    Set<ContainerInputConnection> failedConnStuff = containerConnections.BuildConnectionSet().
                        Intersection(connectionsToAdd);

                    //Remove them
                    RemoveInputConnections(failedConnStuff);

                    //And rethrow this exception
                    var ex = new UserReadableFailureException(e.InnerException.Message, e.InnerException);
                    // The message is marked as an error with no call stack, so the user sees only
                    // the inner message.
                    ex.SetMessageType(Melmedex.Core.Messaging.MessageType.Error);
                    ex.SetIncludeCallStack(false);
                    throw ex;
                }
                else throw;
            }

            // Removal runs only after every addition has succeeded; when an addition throws, the
            // connections to remove stay in place.
            RemoveInputConnections(connectionsToRemove);
        }

        /// <summary>
        /// Called after the connections to remove/add/keep are determined. Meant as a helper method to find connections that
        /// no longer work either as a result of the connections being removed or added (upsetting the apple cart).  This can occur during automatic setup and causes UI exceptions
        /// that may surprise users.
        /// </summary>
        /// <param name="connectionsToKeep">Connections that will remain in the container.</param>
        /// <param name="connectionsToAdd">Connections that will be added to the container.</param>
        public void ValidateSourceConnections(Set<ContainerInputConnection> connectionsToKeep, Set<ContainerInputConnection> connectionsToAdd)
        {
        }

        /// <summary>
        /// Some connection systems perform extra connection validation that is not meant to be immediately resolved but issues warnings after configuration has been
        /// completed.  This hook allows systems to gather those connections where applicable and report on them at a later time.
        /// </summary>
        /// <param name="connectionsToAdd">Connections that will be added to the container.</param>
        public virtual void WarnIfConnectionisNotAllowed(Set<ContainerInputConnection> connectionsToAdd)
        {
        }

        /// <summary>
        /// Helper method to prepare TransferObjects and invokes DataTransferUtilityMethods
        /// </summary>
        /// <param name="context"></param>
        /// <param name="workingDirectory"></param>
        public List<TransferedData> Refresh(IFullContext context, string workingDirectory)
        {
            // Only upstream containers reported as modified take part in the transfer; unchanged
            // ones give no data.
            SourceContainerDictionary modifiedUpstreamContainers =
                ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container.ContainerReference);

            return ProcessTransferData(context, workingDirectory, modifiedUpstreamContainers);
        }

        /// <summary>
        /// Processes the transfer data.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="containerWorkingDirectory"></param>
        /// <param name="modifiedUpstreamContainers">The outdated containers.</param>
        /// <returns></returns>
        public List<TransferedData> ProcessTransferData(IFullContext context, string containerWorkingDirectory, SourceContainerDictionary modifiedUpstreamContainers)
        {
            var listData = new List<TransferedData>();

            // Initially, there is nothing to transfer
            if (Connections.InputConnections == null)
            {
                return listData;
            }

            // This binding reads only, so the command context is enough.
            ContainerInputConnections containerConnections =
                CurrentContext.AsCommandContext.Project.Bind<ContainerInputConnections>(Connections.InputConnections);

            foreach (ContainerInputConnection conn in containerConnections.BuildConnectionSet())
            {
                // The existance of the dataTransferType key is tested because if we are connecting an IDRS Simulation to a ISD Model & DS Results,
                // the first time that the Model connection is being checked, IDRS simulation, corresponding to DS Results type has not transmitted its data yet.
                if (modifiedUpstreamContainers.ContainsKey(conn.DataTransferType) && modifiedUpstreamContainers[conn.DataTransferType].Contains(conn.UpstreamProviderDataContainer))
                {
                    // Checking if there is data to be transferred.
                    DataReference entity = TransferDataHelper.RetrieveData(context, conn.UpstreamProviderDataEntity, conn.ConnectionIdentifier);

                    // A null entity means there is nothing to transfer for this connection at
                    // present, so the connection is skipped.
                    if (entity != null)
                    {
                        // Binding data entity.
                        ITransferable databaseItem = DataModelHelper.TryBind<ITransferable>(context, entity);

                        // An entity that cannot be bound as ITransferable aborts the whole call,
                        // and the results already gathered are dropped.
                        if (databaseItem == null)
                        {
                            throw new InvalidOperationException("DEBUG: The given connection does not support generic file transfer system!!");
                        }

                        var transferData = new TransferedData(conn.UpstreamProviderDataContainer, conn.DataTransferType, databaseItem.GetTransferFiles());

                        listData.Add(transferData);
                    }
                }
            }

            return listData;
        }

        /// <summary>
        /// Gets the data transfer sub type.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public string GetDataTransferSubType(ContainerInputConnection connection)
        {
            // A transfer type with no entry in DataTransferSubTypes is used as its own sub-type.
            // DataTransferSubTypes must not be null.
            if (!DataTransferSubTypes.ContainsKey(connection.DataTransferType))
                return connection.DataTransferType;
            return DataTransferSubTypes[connection.DataTransferType];
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Contains Upstream providers connections 
        /// </summary>
        /// <param name="connectionsToAdd"></param>
        protected virtual void AddInputConnections(Set<ContainerInputConnection> connectionsToAdd)
        {
            var containerConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(Connections.InputConnections);
            foreach (ContainerInputConnection conn in connectionsToAdd)
            {
                var args = new ArgumentDictionary { { "DataType", GetDataTransferSubType(conn) } };
                var connectionKey = new Output<Guid>();
                args.Add("ConnectionKey", connectionKey);

                // The upstream entity is asked to open a connection for the sub-type, and it
                // writes the new key into the Output argument. The call waits, so the key can be
                // read straight after.
                CurrentContext.AsCommandContext.InvokeMethodAndWait(conn.UpstreamProviderDataEntity,
                    "AcquireDataConnection", args);

                // The key is stored under the full transfer type, not the sub-type, because
                // ProcessTransferData and the removal lookups match on the full type.
                containerConnections.AddConnection(conn.UpstreamProviderDataContainer, conn.UpstreamProviderDataEntity,
                    conn.DataTransferType, connectionKey.Get());
            }
        }

        protected virtual void RemoveInputConnections(Set<ContainerInputConnection> connectionsToRemove)
        {
            var containerConnections =
                CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(Connections.InputConnections);
            foreach (ContainerInputConnection conn in connectionsToRemove)
            {
                // The upstream connection is released before its record is dropped here; the
                // record holds the only copy of the identifier needed for the release.
                TransferDataHelper.ReleaseDataConnection(CurrentContext.AsWriteContext,
                    conn.UpstreamProviderDataEntity, conn.ConnectionIdentifier);
                containerConnections.RemoveConnection(conn.UpstreamProviderDataContainer,
                    conn.UpstreamProviderDataEntity, conn.DataTransferType, conn.ConnectionIdentifier);
                // set up connection removed list to let the upstream providers know,
                // in case some clean up necessary at the upstream level.
                if (!(Connections.InputConnectionsToRemove.Contains(conn.UpstreamProviderDataContainer)))
                {
                    Connections.InputConnectionsToRemove.Add(conn.UpstreamProviderDataContainer);
                }
            }
        }

        private void CreateContainerConnections()
        {
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                // The new state object belongs to this component's container, and only its
                // reference is kept on Connections.
                ContainerInputConnections userInput = new ContainerInputConnections("ComponentContainerConnections", Container);
                Connections.InputConnections = userInput.GetDataReference();
            }
        }

        #endregion
    }

    #endregion ComponentConnections

    #region DataTransferConnections

    /// <summary>
    /// Specifies the class that manages input data transfer connections between different data
    /// containers.
    /// </summary>
    public class ContainerInputConnection : IEquatable<ContainerInputConnection>
    {
        #region Variables

        private DataContainerReference upstreamProviderContainer;
        private DataReference upstreamProviderDataEntity;
        private string dataTransferType;
        private Guid connectionIdentifier;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="upstreamProviderContainer"></param>
        /// <param name="upstreamProviderDataEntity"></param>
        /// <param name="dataTransferType"></param>
        /// <param name="connectionIdentifier"></param>
        public ContainerInputConnection(DataContainerReference upstreamProviderContainer, DataReference upstreamProviderDataEntity,
            string dataTransferType, Guid connectionIdentifier)
        {
            this.upstreamProviderContainer = upstreamProviderContainer;
            this.upstreamProviderDataEntity = upstreamProviderDataEntity;
            this.dataTransferType = dataTransferType;
            this.connectionIdentifier = connectionIdentifier;
        }

        #region Properties

        /// <summary>
        /// Gets the upstream provider data container.
        /// </summary>
        /// <value>The upstream provider data container.</value>
        public DataContainerReference UpstreamProviderDataContainer { get { return upstreamProviderContainer; } }
        
        /// <summary>
        /// Gets the upstream provider data entity.
        /// </summary>
        /// <value>The upstream provider data entity.</value>
        public DataReference UpstreamProviderDataEntity { get { return upstreamProviderDataEntity; } }
        
        /// <summary>
        /// Gets the type of the data transfer.
        /// </summary>
        /// <value>The type of the data transfer.</value>
        public string DataTransferType { get { return dataTransferType; } }

        /// <summary>
        /// Gets the connection identifier.
        /// </summary>
        /// <value>The connection identifier.</value>
        public Guid ConnectionIdentifier { get { return connectionIdentifier; } }

        #endregion

        #region IEquatable<ContainerInputConnection> Members

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with the current <see cref="System.Object"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, <c>false</c>.</returns>
        public bool Equals(ContainerInputConnection other)
        {
            if (other == null)
                return false;

            // Equality compares container, entity and transfer type only; the connection
            // identifier is left out so that sets built with Guid.Empty match stored connections.
            // Changing this breaks the add and remove differences in
            // ProcessInputDataTransferSources.
            if (upstreamProviderContainer == other.upstreamProviderContainer &&
                    upstreamProviderDataEntity == other.upstreamProviderDataEntity &&
                        dataTransferType == other.dataTransferType)
                   
                return true;
            else
                return false;
        }

        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, and never the identifier, so
            // equal connections hash alike. For example, container hash 12, entity hash 34 and
            // type "Mesh" give the string "1234Mesh", and that string's hash is returned.
            // Container and entity must be non-null here.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}{2}", 
                upstreamProviderContainer.GetHashCode(),
                upstreamProviderDataEntity.GetHashCode(),
                dataTransferType).GetHashCode();
        }
    }

    /// <summary>
    /// The public interface for the <see cref="ContainerInputConnections"/> object.
    /// </summary>
    [DataEntity("ContainerInputConnections", IsGlobal = true,
       Exposure = ExposureLevel.Read)]
    public class ContainerInputConnections : DataObject
    {
        // Main dictionary that has a DataContainer as Key and as Value a Dictionary with DataReferences as key and data connection keys (Guid)
        // Dictionary for connections includes most importantly connection keys, upstream DataContainerReference and upstream DataReference
        // That dictionary is used to release data connection on upstream side, but is also managed at a general data transfre level here below
        private Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> connections;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerInputConnections"/> class.
        /// </summary>
        /// <param name="name">Entity's Name.</param>
        /// <param name="container">The <see cref="DataObjectContainer"/> that contains this <see cref="DataObject"/>.</param>
        public ContainerInputConnections(string name, DataObjectContainer container)
            : base(name, container)
        {
            connections = new Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>>();
        }

        /// <summary>
        /// Specifies the dictionary that manages input connections.  The key is the container that the connection originates from, and the value
        /// is a dictionary of data entities and their corresponding connection guid in the container (may be more than one for multi-connect instances).
        /// </summary>
        [Spec()]
        public Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> Connections
        {
            get { return connections; }
            set { connections = value; }
        }

        #region Connection Manipulation

        /// <summary>
        /// Adds the specified connection to the management system.
        /// </summary>
        /// <param name="upstreamProviderContainer">The upstream provider container.</param>
        /// <param name="upstreamProviderDataEntity">The upstream provider data entity.</param>
        /// <param name="dataTransferType">Type of the data transfer.</param>
        /// <param name="connectionIdentifier">The connection identifier.</param>
        public void AddConnection(DataContainerReference upstreamProviderContainer,
            DataReference upstreamProviderDataEntity, string dataTransferType, Guid connectionIdentifier)
        {
            // The map nests container, then entity, then transfer type, down to a list of keys.
            // Missing levels are created on the way down, so one call always adds exactly one key.
            if (connections.ContainsKey(upstreamProviderContainer))
            {
                if (connections[upstreamProviderContainer].ContainsKey(upstreamProviderDataEntity))
                {
                    if (connections[upstreamProviderContainer][upstreamProviderDataEntity].ContainsKey(
                        dataTransferType))
                    {
                        // A key that is already present is added again, because duplicates are not
                        // checked. BuildConnectionSet then collapses such entries, since they
                        // compare equal.
                        connections[upstreamProviderContainer][upstreamProviderDataEntity][dataTransferType].
                            Add(connectionIdentifier);
                    }
                    else
                    {
                        connections[upstreamProviderContainer][upstreamProviderDataEntity].Add(
                            dataTransferType, new List<Guid>(new Guid[] { connectionIdentifier }));
                    }
                }
                else
                {
                    var tmpDataTransfer = new Dictionary<string, List<Guid>>();
                    tmpDataTransfer.Add(dataTransferType, new List<Guid>(new Guid[] { connectionIdentifier }));
                    connections[upstreamProviderContainer].Add(upstreamProviderDataEntity, tmpDataTransfer);
                }
            }
            else
            {
                var tmpDataTransfer = new Dictionary<string, List<Guid>>();
                tmpDataTransfer.Add(dataTransferType, new List<Guid>(new Guid[] { connectionIdentifier }));

                var tmpProvider = new Dictionary<DataReference, Dictionary<string, List<Guid>>>();
                tmpProvider.Add(upstreamProviderDataEntity, tmpDataTransfer);
                connections.Add(upstreamProviderContainer, tmpProvider);
            }
        }

        /// <summary>
        /// Removes the specified connection from the management system.
        /// </summary>
        /// <param name="upstreamProviderContainer">The upstream provider container.</param>
        /// <param name="upstreamProviderDataEntity">The upstream provider data entity.</param>
        /// <param name="dataTransferType">Type of the data transfer.</param>
        /// <param name="connectionIdentifier">The connection identifier.</param>
        public void RemoveConnection(DataContainerReference upstreamProviderContainer,
            DataReference upstreamProviderDataEntity, string dataTransferType, Guid connectionIdentifier)
        {
            if (connections.ContainsKey(upstreamProviderContainer) &&
                connections[upstreamProviderContainer].ContainsKey(upstreamProviderDataEntity))
            {
                if (connections[upstreamProviderContainer][upstreamProviderDataEntity].ContainsKey(
                    dataTransferType))
                {
                    // When the list holds a single key, the whole type entry is dropped without
                    // checking that the key matches the one given.
                    if ((connections[upstreamProviderContainer][upstreamProviderDataEntity][dataTransferType].Count == 1))
                    {
                        connections[upstreamProviderContainer][upstreamProviderDataEntity].Remove(dataTransferType);
                    }
                    else
                    {
                        // List.Remove drops only the first occurrence of the key, and an unknown
                        // key leaves the list as it is.
                        connections[upstreamProviderContainer][upstreamProviderDataEntity][dataTransferType].Remove(connectionIdentifier);
                    }
                    // Empty levels are pruned upward, so that BuildConnectionSet and ContainsKey
                    // never see empty inner dictionaries.
                    if (connections[upstreamProviderContainer][upstreamProviderDataEntity].Count == 0)
                    {
                        connections[upstreamProviderContainer].Remove(upstreamProviderDataEntity);
                    }
                }
                // This also runs when the type was not present; a container left with no entities
                // is removed.
                if (connections[upstreamProviderContainer].Count == 0)
                {
                    connections.Remove(upstreamProviderContainer);
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes all inputconnections
        /// </summary>
        public void RemoveAll()
        {
            connections.Clear();
        }


        /// <summary>
        /// Builds + returns a set of <see cref="ContainerInputConnection"/> objects from the data obj's <see cref="Connections"/> member.
        /// </summary>
        /// <returns></returns>
        public Set<ContainerInputConnection> BuildConnectionSet()
        {
            var s = new Set<ContainerInputConnection>();
            // Connections that differ only by identifier compare equal, so the set keeps just one
            // of them per container, entity and type.
            foreach (var conn in connections)
            {
                foreach (var dataTransfer in conn.Value)
                {
                    foreach (var upstreamTransferType in dataTransfer.Value)
                    {
                        foreach (Guid connectionIdentifier in upstreamTransferType.Value)
                        {
                            s.Add(new ContainerInputConnection(conn.Key, dataTransfer.Key,
                                 upstreamTransferType.Key, connectionIdentifier));
                        }
                    }
                }
            }
            return s;
        }
    }
    #endregion ContainerInputConnections
}
