using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;

using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
	#region DownstreamAwareDataTransferObject Class

	/// <summary>
	/// Defines a data transfer that links to a downstream container and 
	/// maintains the link after it is transferred.
	/// </summary>
	[DataEntity("DownstreamAwareDataTransferObjectType",
				Exposure = ExposureLevel.Legacy, Usage = SpecUsage.Required)]
	public class DownstreamAwareDataTransferObject
	{
		#region Constructors

		/// <summary>
		/// Constructor that takes no argument 
		/// </summary>
		public DownstreamAwareDataTransferObject() : this(null, null)
		{
		}

		/// <summary>
		/// Constructor that builds and returns a <see cref="DownstreamAwareDataTransferObject"/>
		/// </summary>
		/// <param name="downstreamContainer">Data container that will receive the data</param>
		/// <param name="transferObject">Data transfer object</param>
		public DownstreamAwareDataTransferObject(DataContainerReference downstreamContainer,
												 DataReference transferObject)
		{
			// Both arguments may be null, as the parameterless constructor passes them.
			TransferObject = transferObject;
			DownstreamContainer = downstreamContainer;
		}

		#endregion

		#region Public Data Specs

		/// <summary>
		/// The <see cref="DataReference"/> of the transferred object
		/// </summary>
		[Spec(Exposure = ExposureLevel.Legacy, Usage = SpecUsage.Required)]
		public DataReference TransferObject
		{
			get;
			set;
		}

		/// <summary>
		/// The <see cref="DataContainerReference"/> of the downstream container
		/// </summary>
		[Spec(Exposure = ExposureLevel.Legacy, Usage = SpecUsage.Required)]
		public DataContainerReference DownstreamContainer
		{
			get;
			set;
		}

		#endregion
	}
	#endregion

	#region DownstreamAwareDataTransferProvider Class

	/// <summary>
	/// Defines a downstream-aware data transfer provider that sends and receives data
	/// between data containers.
	/// This data object would be nested within a <see cref="DataTransferContainer"/> or one
	/// of its subclasses.
	/// </summary>
	[DataEntity("DownstreamAwareDataTransferProviderType",
				Exposure = ExposureLevel.Legacy, Usage = SpecUsage.Required)]
	[DataEntityMethod("AcquireDataConnection", typeof(DownstreamAwareAcquireDataConnectionCommand))]
	[DataEntityMethod("RetrieveData", typeof(DownstreamAwareRetrieveDataCommand))]
	[DataEntityMethod("ReleaseDataConnection", typeof(DownstreamAwareReleaseDataConnectionCommand))]
	public abstract class DownstreamAwareDataTransferProvider : 
		DataObject, ICleanable, IResettable
	{
		#region Construction / Destruction

		/// <summary>
		/// Constructor: Provides nested data connection from data
		/// sources to data sinks.  The provider is attached to its parent
		/// container and serves its Data Set Methods
		/// </summary>
		protected DownstreamAwareDataTransferProvider(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Constructor: Provides nested data connection from data
		/// sources to data sinks.  The provider is attached to its parent
		/// container and serves its Data Set Methods
		/// </summary>
		protected DownstreamAwareDataTransferProvider(string name,
								  DataObjectContainer container)
			: base (name, container)
		{
		}

		#endregion

		#region Public Data Specs

		/// <summary>
		/// Registry of data connections, keyed by their connection keys
		/// </summary>
		[Spec(Exposure = ExposureLevel.Legacy, Usage = SpecUsage.Required)]
		public Dictionary<Guid, DownstreamAwareDataTransferObject> DataConnections
		{
			get;
			set;
		}

		#endregion

		#region ICleanable Members

		/// <summary>
		/// Cleans the <see cref="DownstreamAwareDataTransferProvider"/>
		/// </summary>
		public void Clean()
		{
			DeeplyDeleteTransferDataObjectFromContainer();
		}

		#endregion

		#region IResettable Members

		/// <summary>
		/// Resets the <see cref="DownstreamAwareDataTransferProvider"/>
		/// </summary>
		public void Reset()
		{
			// Reset does exactly what Clean does and deletes the transferred data without clearing
			// the registry.
			Clean();
		}

		#endregion

		#region Acquire/Retrieve/Release Data Functions

		/// <summary>
		/// API function to obtain a connection from the data transfer provider.
		/// The data provider copies the data, hence the consumer may not modify the data in place.
		/// Any modification of the transferred data will be lost.
		/// Developers can create custom container data transfer classes. Custom acquire/release/retrieve 
		/// commands need to be added to any custom acquire/release/retrieve command. 
		/// The <see cref="DownstreamAwareDataTransferProvider"/> is designed to receive the two findings: 
		/// 1) The downstream container that will receive the data, and 
		/// 2) The <see cref="DataReference"/> of the transferred object
		/// </summary>
		/// <param name="transferDataType">DataTransferType name, describes the data being transfered</param>
		/// <param name="downstreamContainer">Data container that will receive the data</param>
		protected internal virtual Guid AcquireDataConnection(string transferDataType,
									 DataContainerReference downstreamContainer)
		{
			// This throws ArgumentException when the type name does not match, before any lock is
			// taken or event published, so a rejected call leaves no entry and raises no events.
			bool isFirst;
			Guid connectionKey = AddDataConnection(transferDataType, out isFirst);

			using (((IWriteLockContainer)CurrentContext.AsWriteContext).ContainerWriteLock(Container.ContainerReference))
			{
				// AddDataConnection reports whether this call's entry was the first, counted
				// under its own lock. Only then is the project signalled modified and
				// FirstConnectionAdded published.
				if (isFirst)
				{
					CurrentContext.AsWriteContext.Project.SignalModified(Container.ContainerReference);
					StandardEvent evt = new StandardEvent("FirstConnectionAdded",
														  "FirstConnectionAdded",
														  "Infrastructure");
					evt.AddData("Container", Container.ContainerReference);
					CurrentContext.EventManager.PublishAndWait(evt);
				}

				if (downstreamContainer != null)
				{
					// The entry created by AddDataConnection starts with both references null.
					// Only the downstream container is filled in here, so TransferObject is still
					// null at this point.
					DataConnections[connectionKey].DownstreamContainer = downstreamContainer;
					StandardEvent evt = new StandardEvent("DownstreamContainerAdded",
														  "DownstreamContainerAdded",
														  "Infrastructure");
					evt.AddData("Container", Container.ContainerReference);
					evt.AddData("DownstreamContainer", downstreamContainer);
					CurrentContext.EventManager.PublishAndWait(evt);
				}
			}
			// AfterAcquire is published after the write lock is released, on every successful
			// acquire. When no downstream container was given, its DownstreamContainer data is
			// null.
			StandardEvent standardEvent = new StandardEvent("AfterAcquire", "AfterAcquire", "Infrastructure");
			standardEvent.AddData("Container", Container.ContainerReference);
			standardEvent.AddData("DownstreamContainer", downstreamContainer);
			CurrentContext.EventManager.PublishAndWait(standardEvent);

			return connectionKey;
		}

		/// <summary>
		/// Releases a data connection from the <see cref="DownstreamAwareDataTransferProvider"/>, 
		/// usually called right after the consumer reads the copied data.
		/// </summary>
		/// <param name="connectionKey">Key used by the consumer, used to access DataConnections</param>
		protected internal virtual void ReleaseDataConnection(Guid connectionKey)
		{
			using (((IWriteLockContainer)CurrentContext.AsWriteContext).ContainerWriteLock(Container.ContainerReference))
			{
				if (DataConnections.ContainsKey(connectionKey))
				{
					// The event goes out before the entry is removed, so handlers run while the
					// entry is still in DataConnections and its container can still be read.
					StandardEvent evt = new StandardEvent("DownstreamContainerRemoved",
														  "DownstreamContainerRemoved",
														  "Infrastructure");
					evt.AddData("Container", Container.ContainerReference);
					evt.AddData("DownstreamContainer", DataConnections[connectionKey].DownstreamContainer);
					CurrentContext.EventManager.PublishAndWait(evt);

					DataConnections.Remove(connectionKey);
				}
				else
				{
					// An unknown key throws, so releasing the same key twice fails on the second
					// call.
					throw new ArgumentException("Data Transfer: Attempt to release connection key failed, key not found: " +
												connectionKey.ToString());
				}
			}
		}

		/// <summary>
		/// API function used by the connection's consumer to retrieve the transferred
		/// data using the given <paramref name="connectionKey"/>.
		/// </summary>
		/// <param name="connectionKey">Key used to lookup the transferred data</param>
		/// <returns>The transferred data</returns>
		protected internal virtual DataReference RetrieveData(Guid connectionKey)
		{
			// Only a read lock is taken, since retrieval does not change the registry.
			using (((IReadLockContainer)CurrentContext.AsWriteContext).ContainerReadLock(Container.ContainerReference))
			{
				if (DataConnections.ContainsKey(connectionKey))
				{
					// The stored reference is returned as is and may be null if no transferred
					// object was assigned to the entry.
					return DataConnections[connectionKey].TransferObject;
				}
				else
				{
					throw new ArgumentException("Data Transfer: Attempt to retrieve data failed, key not found: " +
												connectionKey.ToString());
				}
			}
		}
		#endregion

		#region Private Methods and Data Members
		/// <summary>
		/// Method to Add a new <see cref="DownstreamAwareDataTransferObject"/> to
		/// the <see cref="DataConnections"/> registry.
		/// </summary>
		/// <param name="transferDataType">DataTransferType name, describes the data being transfered</param>
		/// <returns>The <see cref="Guid"/> key of the added object</returns>
		protected Guid AddDataConnection(string transferDataType)
		{
			bool isFirst;
			return AddDataConnection(transferDataType, out isFirst);
		}

		private Guid AddDataConnection(string transferDataType, out bool isFirst)
		{
			// The string comparison is ordinal and case-sensitive; a name differing only in case
			// is rejected.
			if (TypeString != transferDataType)
			{
				throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
					"Invalid transfer data type: {0}", transferDataType));
			}

			// Each call gets a fresh key, so every consumer holds its own entry even for the same
			// downstream container.
			Guid connectionKey = Guid.NewGuid();
			using (((IWriteLockContainer)CurrentContext.AsWriteContext).ContainerWriteLock(Container.ContainerReference))
			{
				// The parameterless constructor leaves TransferObject and DownstreamContainer
				// null; callers fill them in later.
				DataConnections.Add(connectionKey, new DownstreamAwareDataTransferObject());
				isFirst = DataConnections.Count == 1;
			}
			return connectionKey;
		}

		/// <summary>
		/// Method to remove the transfered data objects from Container if the data should no longer exist
		/// </summary>
		private void DeeplyDeleteTransferDataObjectFromContainer()
		{
			// With no registry assigned, cleaning does nothing.
			if (DataConnections != null)
			{
				foreach (DownstreamAwareDataTransferObject transferData in DataConnections.Values)
				{
					// Only entries whose transferred object is set and implements
					// IDeeplyDeletableFromContainer are deleted; all others are skipped. The
					// entries themselves stay in DataConnections, so their keys still resolve
					// after Clean.
					if (transferData.TransferObject != null &&
						((IExecutionContext)CurrentContext.AsQueryContext).Project.Implements<IDeeplyDeletableFromContainer>
							(transferData.TransferObject))
					{
						CurrentContext.AsWriteContext.Project.Bind<IDeeplyDeletableFromContainer>
							(transferData.TransferObject).DeleteContainedDataObjects();
					}
				}
			}
		}
		#endregion
	}
	#endregion
}
