/*
 * Hands out a shared transfer data object to consumers that hold a connection key.
 * AcquireDataConnection registers a new random key and, on the first one, can signal the container
 * as modified and publishes a FirstConnectionAdded event. ReleaseDataConnection removes a key and
 * publishes LastConnectionRemoved when none remain. RetrieveData returns the transfer reference
 * only for a registered key, so a key must be acquired before it is used and not used after
 * release. Clean and Reset delete the transfer object from the container.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [DataEntityMethod( "AcquireDataConnection", typeof( AcquireDataConnectionCommand ) )]
    [DataEntityMethod( "RetrieveData", typeof( RetrieveDataCommand ) )]
    [DataEntityMethod( "ReleaseDataConnection", typeof( ReleaseDataConnectionCommand ) )]
    [DataEntity( "DataTransferProviderType", Exposure = ExposureLevel.Internal, Usage = SpecUsage.ReadOnly )]
    public abstract class DataTransferProvider : DataObject, ICleanable, IResettable
    {
        #region Properties and Constructor

        /// <summary>
        /// Also used as the event data key under which both connection events carry the transfer
        /// reference.
        /// </summary>
        public const string TransferDataObjectPropertyName = "TransferDataObject";

        protected DataTransferProvider( string name ) : base( name ) { }
        protected DataTransferProvider( string name, DataObjectContainer container ) : base( name, container ) { }

        /// <summary>
        /// Contains the list information on all data connections on this specific provider.
        /// </summary>
        [Spec( Exposure = ExposureLevel.Internal, Usage = SpecUsage.ReadOnly )]
        public List<Guid> DataConnections
        {
            get { return dataConnections; }
            set { dataConnections = value; }
        }
        /// <summary>
        /// Backing list read and changed by acquire, release and retrieve; changes happen under the
        /// container write lock.
        /// </summary>
        private List<Guid> dataConnections;

        /// <summary>
        /// Reference to the data that would get transfered to the connected outputs
        /// </summary>
        [Spec( Default = null )]
        public DataReference TransferDataObject
        {
            get { return transferDataObjectReference; }
            set { transferDataObjectReference = value; }
        }
        private DataReference transferDataObjectReference;

        #endregion
        #region Public Methods

        public virtual void Clean()
        {
            DeeplyDeleteTransferDataObjectFromContainer();
        }

        public virtual void Reset()
        {
            Clean();
        }

        #endregion
        #region Internal Methods

        /// <summary>
        /// The key is added under its own write lock, which is released before the first-connection
        /// work runs; the modified signal then takes a fresh write lock.
        /// </summary>
        protected internal virtual Guid AcquireDataConnection( string transferDataType )
        {
            bool isFirst;
            var connectionKey = AddDataConnection( transferDataType, out isFirst );

            // Only the acquisition that takes the count from 0 to 1 gets here: with two
            // acquisitions, the first sees a count of 1 and the second a count of 2.
            if ( isFirst )
            {
                if ( CanSignalModifiedAfterFirstConnection() )
                {
                    using ( CurrentContext.AsWriteContext.ContainerWriteLock( Container.ContainerReference ) )
                        CurrentContext.AsWriteContext.Project.SignalModified( Container.ContainerReference );
                }

                var evnt = new StandardEvent( "FirstConnectionAdded", "FirstConnectionAdded", "Infrastructure" );
                evnt.AddData( "Container", Container.ContainerReference );
                evnt.AddData( TransferDataObjectPropertyName, TransferDataObject );
                CurrentContext.EventManager.PublishAndWait( evnt );
            }

            return connectionKey;
        }

        /// <summary>
        /// Derived classes can return false to skip the modified signal; the FirstConnectionAdded
        /// event is still published.
        /// </summary>
        protected internal virtual bool CanSignalModifiedAfterFirstConnection()
        {
            return true;
        }

        /// <summary>
        /// Releasing an unknown key, including releasing the same key twice, throws instead of
        /// being ignored. The write lock is held while the LastConnectionRemoved event is
        /// published.
        /// </summary>
        protected internal virtual void ReleaseDataConnection( Guid connectionKey )
        {
            using ( CurrentContext.AsWriteContext.ContainerWriteLock( Container.ContainerReference ) )
            {
                if ( dataConnections.Contains( connectionKey ) )
                {
                    dataConnections.Remove( connectionKey );

                    // For example, with one key registered, releasing it drops the count to 0 and
                    // publishes the event.
                    if ( DataConnections.Count == 0 )
                    {
                        var evnt = new StandardEvent( "LastConnectionRemoved", "LastConnectionRemoved", "Infrastructure" );
                        evnt.AddData( "Container", Container.ContainerReference );
                        evnt.AddData( TransferDataObjectPropertyName, TransferDataObject );
                        CurrentContext.EventManager.PublishAndWait( evnt );
                    }
                }
                else
                    throw new ArgumentException( "Data Transfer: Attempt to release connection key failed, key not found: " + connectionKey.ToString() );
            }
        }

        /// <summary>
        /// Every valid key gets the same transfer reference; a key that was never acquired or was
        /// already released throws.
        /// </summary>
        protected internal virtual DataReference RetrieveData( Guid connectionKey )
        {
            // Retrieval of the data should only need a read lock on the container
            using ( CurrentContext.AsWriteContext.ContainerReadLock( Container.ContainerReference ) )
            {
                if ( dataConnections.Contains( connectionKey ) )
                    return transferDataObjectReference;
                else
                    throw new ArgumentException( "Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey.ToString() );
            }
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Lets derived classes register a key without the first-connection signal and event.
        /// </summary>
        protected Guid AddDataConnection( string transferDataType )
        {
            bool isFirst;
            return AddDataConnection( transferDataType, out isFirst );
        }

        private Guid AddDataConnection( string transferDataType, out bool isFirst )
        {
            // The requested type must equal this object's TypeString exactly (ordinal comparison);
            // otherwise no key is added.
            if ( TypeString != transferDataType )
            {
                throw new ArgumentException( string.Format( CultureInfo.InvariantCulture,
                    "Invalid transfer data type: {0}", transferDataType ) );
            }

            // Keys are random Guids, so the list is not checked for duplicates.
            Guid connectionKey = Guid.NewGuid();

            using ( CurrentContext.AsWriteContext.ContainerWriteLock( Container.ContainerReference ) )
            {
                dataConnections.Add( connectionKey );
                // This is computed inside the same lock as the Add, so two concurrent acquisitions
                // cannot both see a count of 1.
                isFirst = dataConnections.Count == 1;
            }

            return connectionKey;
        }

        // Use this method only if the implementation somehow references the objects of the transferredDataObject
        private void DeeplyDeleteTransferDataObjectFromContainer()
        {
            if ( transferDataObjectReference != null )
            {
                // Objects held inside the transfer object are removed first, then the transfer
                // object itself.
                if ( CurrentContext.AsQueryContext.Project.Implements<IDeeplyDeletableFromContainer>( transferDataObjectReference ) )
                    CurrentContext.AsWriteContext.Project.Bind<IDeeplyDeletableFromContainer>( transferDataObjectReference ).DeleteContainedDataObjects();

                Container.DeleteDataObject( Container.GetDataObject( transferDataObjectReference ) );
                // Clearing the reference makes a second Clean or Reset do nothing.
                transferDataObjectReference = null;
            }
        }

        #endregion
    }
}
