using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
   
    /// <summary>
    /// Provides a mechanism for data transfer provider objects to record the time at which their
    /// outputs were generated.
    /// </summary>
    /// <remarks>
    /// Every container should have one instance of this class, which can then be used to keep 
    /// track of the times at which datatransfer providers within the container were regenerated.
    /// </remarks>
    [DataEntity("OutputsGeneratedManagerDataEntityType", Exposure = ExposureLevel.Framework)]
    public class OutputsGeneratedManager : DataObject, IResettable
    {
        /// <summary>
        /// Creates a new OutputsGeneratedManager object, stores it in the project, and returns
        /// a reference to it.
        /// </summary>
        /// <param name="name">The name of the DataObject for the OutputsGeneratedManager object.</param>
        /// <param name="container">
        /// The <see cref="DataObjectContainer"/> that is to contain this OutputsGeneratedManager object.
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if an attempt is made to create an OutputsGeneratedManager in a container that
        /// already has an OutputsGeneratedManager.
        /// </exception>
        public OutputsGeneratedManager(string name, DataObjectContainer container)
            : base(name, container)
        {
            // The check treats a count of exactly one as valid, so it relies on this instance
            // already being counted after the base constructor. A second manager makes the count
            // two and throws.
            if (container.GetDataObjectsByType<OutputsGeneratedManager>().Count != 1)
            {
                throw new InvalidOperationException("Only 1 instance of the OutputsGeneratedManager class should be in each container.");
            }
        }

        /// <summary>
        /// Records the fact that a particular output was regenerated within a particular container.
        /// </summary>
        /// <param name="containerReference">The container within which the output was regenerated.</param>
        /// <param name="specificOutputType">The type of the output that was regenerated.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if the data container does not contain an OutputsGeneratedManager object.  In this case
        /// the consumer should ensure that all containers contain such objects.
        /// </exception>
        public static void RecordOutputGenerated(DataContainerReference containerReference, string specificOutputType)
        {
            // The manager is found through the current context, not through a context passed in by
            // the caller.
            OutputsGeneratedManager outputsGeneratedManager = OutputsGeneratedManager.GetOutputsManagerReferenceFromContainer(containerReference);
            // Recording requires a manager and throws without one, while reading tolerates a
            // missing manager and returns zero.
            if (outputsGeneratedManager == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "No OutputsGeneratedManager object exists in the container {0}.  The add-in must add this object to its container.",
                        containerReference));
            }

            outputsGeneratedManager.RecordOutputGenerated(specificOutputType);
        }

        /// <summary>
        /// Gets the time at which the given data transfer provider was last regenerated in the given
        /// container, or zero if the data transfer never generated outputs.
        /// </summary>
        /// <param name="containerReference">The container within which the data transfer output was regenerated.</param>
        /// <param name="specificOutputType">The type of the output that was regenerated.</param>
        /// <returns>The time at which the given data transfer provider was last regenerated in the given container.</returns>
        public static long GetLastOutputGeneratedTime(DataContainerReference containerReference, string specificOutputType)
        {
            OutputsGeneratedManager outputsGeneratedManager = OutputsGeneratedManager.GetOutputsManagerReferenceFromContainer(containerReference);
            if (outputsGeneratedManager != null)
            {
                return outputsGeneratedManager.GetLastOutputGeneratedTime(specificOutputType);
            }

            // Zero stands for "never generated", both for a missing manager and for an unrecorded
            // type. The listener treats zero as nothing to refresh.
            return 0;
        }

        /// <summary>
        /// Resets all internal state maintained by this instance.  This method must be defined
        /// when this instance is a data object and when the "reset" command is being implemented.
        /// </summary>
        public void Reset()
        {
            // After a reset every output type reads as zero until it is recorded again.
            this.outputGeneratedTimes.Clear();
        }

        /// <summary>
        /// Gets the output cache manager from a data container by looking up the data object and binding to it.
        /// </summary>
        /// <param name="containerReference">The container to search.</param>
        /// <returns>The output cache manager object, or null if some problem was encountered while obtaining it.</returns>
        private static OutputsGeneratedManager GetOutputsManagerReferenceFromContainer(DataContainerReference containerReference)
        {
            // Only the first manager reference found in the container is used.
            DataReference outputsGeneratedManagerReference =
                ListOperations.TryFirst(
                    CurrentContext.AsQueryContext.Project.GetDataReferencesByType(containerReference, "OutputsGeneratedManagerDataEntityType"));

            if (outputsGeneratedManagerReference != null)
            {
                // A reference that cannot be bound is treated the same as a missing manager.
                OutputsGeneratedManager outputsGeneratedManager = CurrentContext.AsQueryContext.Project.TryBind<OutputsGeneratedManager>(outputsGeneratedManagerReference);
                if (outputsGeneratedManager != null)
                {
                    return outputsGeneratedManager;
                }
            }

            return null;
        }

        private void RecordOutputGenerated(string specificOutputType)
        {
            if (this.outputGeneratedTimes.ContainsKey(specificOutputType))
            {
                // The stored value is the container's last modification time, not a clock reading.
                // Recording the same type again overwrites the earlier time.
                this.outputGeneratedTimes[specificOutputType] = CurrentContext.AsQueryContext.Project.GetLastModificationTime(
                    this.Container.ContainerReference);
            }
            else
            {
                this.outputGeneratedTimes.Add(specificOutputType,
                    CurrentContext.AsQueryContext.Project.GetLastModificationTime(
                        this.Container.ContainerReference));
            }
        }

        private long GetLastOutputGeneratedTime(string specificOutputType)
        {
            if (this.outputGeneratedTimes.ContainsKey(specificOutputType))
            {
                return this.outputGeneratedTimes[specificOutputType];
            }
            return 0;
        }

        [Spec(Access = SpecAccess.Local)]
        private Dictionary<string, long> outputGeneratedTimes = new Dictionary<string, long>();
    }
}
