using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders
{
    /// <summary>
    /// Derived type of <see cref="UadpInformationProvider"/> where if SMP and/or SSH are not enabled, then modifications are made to only use the master node/only use 1 core.
    /// </summary>
    public class MasterNodeOnlyUadpInformationProvider : UadpInformationProvider
    {
        /// <summary>
        /// The master node info in a format that <see cref="UadpInformationProvider"/> can give.
        /// </summary>
        private readonly KeyValuePair<string, int> masterNode;

        /// <summary>
        /// Whether to restrict parallel settings.
        /// </summary>
        private readonly bool restrictParallelSettings;

        /// <summary>
        /// Creates a new instance of <see cref="MasterNodeOnlyUadpInformationProvider"/>.
        /// </summary>
        /// <param name="updateOptions">The <see cref="UpdateOptions"/> to use.</param>
        public MasterNodeOnlyUadpInformationProvider(UpdateOptions updateOptions)
            : this(new UpdateOptionsProvider(updateOptions))
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="MasterNodeOnlyUadpInformationProvider"/>.
        /// </summary>
        /// <param name="updateOptions">The <see cref="IUpdateOptionsProvider"/> to use.</param>
        internal MasterNodeOnlyUadpInformationProvider(IUpdateOptionsProvider updateOptions)
            : base(updateOptions)
        {
            // Restriction applies only when more than one core is allowed, shared memory parallel
            // is off, and a non-empty cluster machine list exists.
            if (updateOptions.MaxNumberOfCores > 1 && !updateOptions.SharedMemoryParallel &&
                updateOptions.ClusterMachineList != null && !updateOptions.ClusterMachineList.IsEmpty())
            {
                // The first machine becomes the only machine, keeping its listed core count.
                masterNode = updateOptions.ClusterMachineList.TryFirst();
                restrictParallelSettings = true;
            }
        }

        /// <inheritdoc/>
        public override bool Distributed
        {
            get
            {
                // As in the base class, these properties are valid only for design point updates
                // via RSM.
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non-RSM DP updates");
                }

                if (restrictParallelSettings)
                {
                    // Reported as distributed even when restricted, since the single master node
                    // entry is given as a machine list.
                    return true;
                }
                return base.Distributed;
            }
        }

        /// <inheritdoc/>
        public override int NumberOfProcesses
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                if (restrictParallelSettings)
                {
                    // Example: a list starting with a machine of 8 cores gives 8 processes,
                    // whatever MaxNumberOfCores says.
                    return masterNode.Value;
                }
                return base.NumberOfProcesses;
            }
        }

        /// <inheritdoc/>
        public override IEnumerable<KeyValuePair<string, string>> MachineList
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                if (restrictParallelSettings)
                {
                    // The count is formatted with the invariant culture, matching the base class
                    // conversion.
                    return ListOperations.Create(new KeyValuePair<string, string>(masterNode.Key, masterNode.Value.ToString(CultureInfo.InvariantCulture)));
                }

                return base.MachineList;
            }
        }

        /// <inheritdoc/>
        public override IUadpInformationProvider NewInstanceWithChangedUpdateOptions(IUpdateOptionsProvider updateOptions)
        {
            // Overridden so that a changed-options copy keeps the master-node restriction.
            return new MasterNodeOnlyUadpInformationProvider(updateOptions);
        }
    }
}
