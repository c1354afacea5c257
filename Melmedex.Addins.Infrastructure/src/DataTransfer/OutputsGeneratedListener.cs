using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// Listens for the GenerateInputs command to finish so that consumer containers can invalidate the data connection between themselves and a transfer provider 
    /// container if the provider has been recently refreshed to contain more recent versions of outputs that are required by that consumer container.
    /// </summary>    
    public class OutputsGeneratedListener : IDisposable
    {
        /// <summary>
        /// Creates an output listener that listens for the specified output type and container type.
        /// </summary>
        /// <param name="providerDataTransferType">The data transfer type of the container which should provide this listener with data.</param>
        /// <param name="specificOutputType">The specific output type that is provided by the container.</param>
        /// <param name="consumerContainerType">The data transfer type of the container which should consume this listener's outputs.</param>
        /// <returns>An output listener that listens for the specified output type and container type.</returns>
        public static OutputsGeneratedListener Subscribe(string providerDataTransferType, string specificOutputType, string consumerContainerType)
        {
            // The single output type is wrapped in a one-item list so both overloads build the
            // listener the same way.
            var listener = new OutputsGeneratedListener(providerDataTransferType, ListOperations.Create(specificOutputType), consumerContainerType);
            // The static event keeps this listener alive and firing until Dispose unsubscribes it.
            FrameworkEvents.Instance.ContainerOutputsGenerated += listener.ContainerOutputsGenerated;
            return listener;
        }

        /// <summary>
        /// Creates an output listener that listens for the specified output type and container type.
        /// </summary>
        /// <param name="providerDataTransferType">The data transfer type of the container which should provide this listener with data.</param>
        /// <param name="specificOutputTypes">The specific output type that is provided by the container.</param>
        /// <param name="consumerContainerType">The data transfer type of the container which should consume this listener's outputs.</param>
        /// <returns>An output listener that listens for the specified output type and container type.</returns>
        public static OutputsGeneratedListener Subscribe(string providerDataTransferType, IEnumerable<string> specificOutputTypes, string consumerContainerType)
        {
            OutputsGeneratedListener listener = new OutputsGeneratedListener(providerDataTransferType, specificOutputTypes, consumerContainerType);
            FrameworkEvents.Instance.ContainerOutputsGenerated += listener.ContainerOutputsGenerated;
            return listener;
        }

        /// <summary>
        /// Subscribe the ContainerOutputsGenerated event by the args container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ContainerOutputsGenerated(object sender, FrameworkEventArgs args)
        {
            var senderContainer = args.EventInformation.GetData("Container") as DataContainerReference;
            // The unboxing cast runs before the sender null check, so every event must carry
            // "PreviousRegenTime" as a boxed long.
            long previousRegenTime = (long)args.EventInformation.GetData("PreviousRegenTime");

            if (senderContainer != null)
            {
                // Every container of the consumer type is checked on each event, not only those
                // connected to the sender.
                foreach (var dataContainer in args.Context.Project.GetContainersByType(this.consumerContainerType))
                {
                    SourceContainerDictionary sources = (SourceContainerDictionary)GetSourcesForContainerQuery.InvokeAndWait(args.Context, dataContainer);

                    if (sources != null && sources.ContainsKey(this.providerDataTransferType))
                    {
                        foreach (var providerContainer in sources[this.providerDataTransferType])
                        {
                            // Only the container that raised the event can mark a consumer for
                            // refresh; other providers of the same type are ignored.
                            if (providerContainer == senderContainer)
                            {
                                // A container listed as its own provider is skipped.
                                if (providerContainer != dataContainer)
                                {
                                    // Setting a data connection to update between a provider and the consumer should only be done 
                                    // if the provider container was the sender.

                                    // This is a special case for CE-solver where a provider container provides both the consumer and another 
                                    // provider container.
                                    if (IsTheSourceContainerProvidesMoreThanOneTransfer(providerContainer, sources))
                                    {
                                        // We are in a special case here casuse this container is a provider to the dataContainer and also another provider container
                                        // Having writelock on providerContainer causes a deadlock
                                        return;
                                    }

                                    // This loop is reached only when the provider feeds no other
                                    // transfer type of this consumer. Otherwise the handler
                                    // returned above, which also skips any consumers not yet
                                    // checked.
                                    foreach (var specificOutputType in this.specificOutputTypes)
                                    {
                                        // Zero means the provider never recorded this output type,
                                        // and the condition below then never signals a refresh.
                                        long consumerLastOutputGenerated = 0;

                                        // The read lock covers only the lookup and is released
                                        // before the write lock on the consumer is taken.
                                        using (args.Context.ContainerReadLock(providerContainer))
                                        {
                                            // This holds the time recorded in the provider
                                            // container, not in the consumer.
                                            consumerLastOutputGenerated = OutputsGeneratedManager.GetLastOutputGeneratedTime(providerContainer, specificOutputType);
                                        }

                                        long lastOutputTime = args.Context.Project.GetOutputsLastGeneratedTime(providerContainer);
                                        //if output time in senderContainer is older than sender regen time so there is nothing to refresh
                                        ReadOnlyDictionary<DataContainerReference, long> laterUpdates = args.Context.Project.GetOutputsGeneratedTimesFromLastUpdate(dataContainer);
                                        // All four must hold. With recorded 100, lastOutputTime
                                        // 150 and previousRegenTime 120, the consumer is
                                        // signalled. With previousRegenTime 90 it is not. An empty
                                        // laterUpdates also blocks the refresh.
                                        if (consumerLastOutputGenerated != 0 && laterUpdates.Count > 0 && consumerLastOutputGenerated < lastOutputTime && consumerLastOutputGenerated < previousRegenTime)
                                        {
                                            using (args.Context.ContainerWriteLock(dataContainer))
                                            {
                                                args.Context.Project.SignalRefreshed(dataContainer);
                                                // The break still disposes the write lock. It stops
                                                // the output-type loop, so each matching provider
                                                // signals the consumer at most once.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //We should not break the data connection if the provider container provides more that one type of output
        //Otherwise it will be deadlocked
        private bool IsTheSourceContainerProvidesMoreThanOneTransfer(DataContainerReference sourceContainer, SourceContainerDictionary sources)
        {
            foreach (var item in sources)
            {
                // Entries for this listener's own transfer type are skipped, so only other
                // transfer types count.
                if (item.Key == this.providerDataTransferType) continue;
                foreach (var container in item.Value)
                {
                    if (container == sourceContainer) return true;
                }
            }

            return false;
        }

        private OutputsGeneratedListener(string providerDataTransferType, IEnumerable<string> specificOutputTypes, string consumerContainerType)
        {
            this.providerDataTransferType = providerDataTransferType;
            // Copying fixes the output types at subscription time, so later changes to the
            // caller's sequence have no effect.
            this.specificOutputTypes = new List<string>(specificOutputTypes);
            this.consumerContainerType = consumerContainerType;
        }

        /// <summary>
        /// Clean up references on this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag ensures the handler is removed at most once, however often Dispose is
                // called.
                if (!this.disposed)
                {
                    FrameworkEvents.Instance.ContainerOutputsGenerated -= this.ContainerOutputsGenerated;
                }
            }

            this.disposed = true;
        }

        private bool disposed;
        private string providerDataTransferType;
        private List<string> specificOutputTypes;
        private string consumerContainerType;
    }
}
