/*
 * Exposes update-option settings as the parallel, license and cluster information used when a
 * design-point update runs through RSM. The public constructor wraps an UpdateOptions in an
 * UpdateOptionsProvider, and the internal one takes any IUpdateOptionsProvider and keeps it as the
 * only state. No setting is copied at construction; each property asks the provider when it is
 * read. Apart from LicenseStatsId and IsRsmUadpUpdate, every property throws NotSupportedException
 * unless IsRsmUadpUpdate is true, so callers must check that flag first. The process count,
 * execution mode, distribution flag, machine list and instance factory are virtual so a derived
 * provider can narrow them.
 */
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
    /// The UpdateOptions backed implementation for both IUadpInformationProvider and IParallelInformationProvider.
    /// </summary>
    public class UadpInformationProvider : IUadpInformationProvider, IParallelInformationProvider, ILicenseInformationProvider
    {
        /// <summary>
        /// The updateOptions to use.
        /// </summary>
        private readonly IUpdateOptionsProvider updateOptions;

        /// <summary>
        /// Creates a new instance of <see cref="UadpInformationProvider"/>.
        /// </summary>
        /// <param name="updateOptions">The UpdateOptions object to read the settings from.</param>
        public UadpInformationProvider(UpdateOptions updateOptions)
            :this(new UpdateOptionsProvider(updateOptions))
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="UadpInformationProvider"/>.
        /// </summary>
        /// <param name="updateOptions">The <see cref="IUpdateOptionsProvider"/> object to read the settings from.</param>
        internal UadpInformationProvider(IUpdateOptionsProvider updateOptions)
        {
            // Null is rejected here because every property later dereferences the stored provider
            // without further checks.
            if (updateOptions == null)
            {
                throw new ArgumentNullException("updateOptions");
            }

            // This provider is the only field; all later reads go through it.
            this.updateOptions = updateOptions;
        }

        /// <inheritdoc/>
        public string LicenseStatsId
        {
            get
            {
                // This property has no RSM guard, so license statistics stay readable for updates
                // that do not run through RSM.
                return updateOptions.LicenseStatsId;
            }
        }

        /// <inheritdoc/>
        public bool IsRsmUadpUpdate
        {
            get
            {
                // Every guarded property tests this flag, and a false value makes them throw
                // rather than return a default.
                return updateOptions.IsDesignPointUpdateViaRsm;
            }
        }

        /// <inheritdoc/>
        public virtual int NumberOfProcesses
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                // The maximum core count is used directly as the process count, so a value of 8
                // gives 8 processes.
                return updateOptions.MaxNumberOfCores;
            }
        }

        /// <inheritdoc/>
        public virtual string ExecutionMode
        {
            // The mode comes from the virtual NumberOfProcesses, so an override of the count also
            // changes it. A count of 1 gives "Serial", and any other count, including 0, gives
            // "Parallel".
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                // Note: for the UadpInformationProvider, no information is passed
                //       relative to the 'SolveOnLocalMachine' so this nuance is not handled.
                return NumberOfProcesses == 1 ? "Serial" : "Parallel";
            }
        }

        /// <inheritdoc/>
        public virtual bool Distributed
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }
                // The master-node-only derived provider forces this to true when it restricts the
                // run to the master node.
                return updateOptions.Distributed;
            }
        }

        /// <inheritdoc/>
        public virtual IEnumerable<KeyValuePair<string, string>> MachineList
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                // Cores per machine are turned into strings, and a null cluster list yields an
                // empty list rather than null.
                return CreateStringList(updateOptions.ClusterMachineList);
            }
        }

        /// <inheritdoc/>
        public bool ReuseSharedClusterDirectory
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                // A null or empty local scratch directory means the shared cluster directory is
                // reused, and any set scratch path turns reuse off. The call goes through the
                // guarded property, so the RSM check runs twice.
                return String.IsNullOrEmpty(ClusterLocalScratchDirectory);
            }
        }

        /// <inheritdoc/>
        public string ClusterSharedDirectory
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.ClusterSharedDirectory;
            }
        }

        /// <inheritdoc/>
        public string ClusterLocalScratchDirectory
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.ClusterLocalScratchDirectory;
            }
        }

        /// <inheritdoc/>
        public string PartialUncForWindowsLocalScratch
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.PartialUncForWindowsLocalScratch;
            }
        }

        /// <inheritdoc/>
        public string ClusterType
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.ClusterType;
            }
        }

        /// <inheritdoc/>
        public bool SharedMemoryParallel
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.SharedMemoryParallel;
            }
        }

        /// <inheritdoc/>
        public string MasterMachineName
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.MasterMachineName;
            }
        }

        /// <inheritdoc/>
        public bool UseSshForLinux
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.UseSshForLinux;
            }
        }

        /// <inheritdoc/>
        public string RsmComputeServerMachineName
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.RsmComputeServerMachineName;
            }
        }

        /// <inheritdoc/>
        public string RsmQueueName
        {
            get
            {
                if (!IsRsmUadpUpdate)
                {
                    throw new NotSupportedException("This property should not be used during non RSM DP updates");
                }

                return updateOptions.RsmQueueName;
            }
        }

        /// <inheritdoc/>
        public virtual IUadpInformationProvider NewInstanceWithChangedUpdateOptions(IUpdateOptionsProvider updateOptions)
        {
            // Derived types override this so the new instance keeps their behaviour, while the
            // base returns a plain provider for the changed options.
            return new UadpInformationProvider(updateOptions);
        }

        /// <summary>
        /// Converts from a List of KeyValuePair&lt;string, int&gt; to the requisite List of KeyValuePair&lt;string, string&gt; for use in creating a machine list for the SEC.
        /// </summary>
        /// <param name="origList">The original list to convert.</param>
        /// <returns>The resultant list.</returns>
        private static List<KeyValuePair<string, string>> CreateStringList(IEnumerable<KeyValuePair<string, int>> origList)
        {
            if (origList == null)
            {
                // A null input gives an empty list, so callers can enumerate the result without a
                // null check.
                return new List<KeyValuePair<string, string>>();
            }
            var result = new List<KeyValuePair<string, string>>();
            foreach (var pair in origList)
            {
                // Invariant culture keeps the digits free of locale formatting, so ("hostA", 4)
                // becomes ("hostA", "4").
                result.Add(new KeyValuePair<string, string>(pair.Key, pair.Value.ToString(CultureInfo.InvariantCulture)));
            }

            // Entries keep their input order, and duplicate machine names are not merged.
            return result;
        }
    }
}
