using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    /// Definition of Input and Output files for a given Analysis System (ie. Workbench Solution/Simulation Solution)
    /// and an Advanced Task.
    /// </summary>
    public abstract class AdvancedTaskDefinitionData
    {
        /// <summary>
        /// Both lists are private and the getters return copies, so only the Add methods below can
        /// change them.
        /// </summary>
        private readonly List<TaskFileInfo> additionalInclusions = new List<TaskFileInfo>();
        private readonly List<TaskFileInfo> exclusions = new List<TaskFileInfo>();

        /// <summary>
        /// With no arguments, both lists start empty.
        /// </summary>
        protected AdvancedTaskDefinitionData()
            : this(null, null)
        {
        }

        /// <summary>
        /// Constructs an <see cref="AdvancedTaskDefinitionData"/> using the given sets of additionalInclusions and
        /// exclusions.
        /// </summary>
        /// <param name="additionalInclusions"> Files that should be copied over with the Entity(<code>null</code> indicates there are no additionalInclusions).</param>
        /// <param name="exclusions"> Files that should <b>NOT</b> be copied over with the Entity(<code>null</code> indicates there are no exclusions).</param>
        protected AdvancedTaskDefinitionData(IEnumerable<TaskFileInfo> additionalInclusions, IEnumerable<TaskFileInfo> exclusions)
        {
            // A null argument means there are none of that kind. Given items are copied in, so
            // later changes to the caller's sequence have no effect.
            if (additionalInclusions != null)
            {
                this.additionalInclusions.AddRange(additionalInclusions);
            }

            if (exclusions != null)
            {
                this.exclusions.AddRange(exclusions);
            }
        }

        /// <summary>
        /// The Set of <see cref="TaskFileInfo"/>s that represent additional files to include along with the Entity.
        /// </summary>
        protected internal IEnumerable<TaskFileInfo> AdditionalInclusions
        {
            // Each read returns a new list. Changing that list does not affect this object, and
            // later additions do not appear in a list taken earlier.
            [System.Diagnostics.DebuggerStepThrough]
            get { return new List<TaskFileInfo>(additionalInclusions); }
        }

        /// <summary>
        /// The Set of <see cref="TaskFileInfo"/>s that represent files to <b>NOT</b> include along with the Entity.
        /// </summary>
        protected internal IEnumerable<TaskFileInfo> Exclusions
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new List<TaskFileInfo>(exclusions); }
        }

        /// <summary>
        /// Adds and additional input or output to be processed along with the Entity, regardless of whether a TaskFileInfo
        /// refers to an input or an output.
        /// </summary>
        /// <param name="taskFileInfo"> Another TaskFileInfo to be processed along with the Entity </param>
        public void AddAdditionalInclusion(TaskFileInfo taskFileInfo)
        {
            // Any non-null entry is accepted here, whether it describes an input or an output.
            // Duplicates are kept.
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            additionalInclusions.Add(taskFileInfo);
        }

        /// <summary>
        /// Adds a collection of <see cref="TaskFileInfo"/>s to the set that will be processed along with the Entity
        /// </summary>
        /// <typeparam name="T">The Type of TaskFileInfo present in taskFileInfoCollection (must implement TaskFileInfo)</typeparam>
        /// <param name="taskFileInfoCollection">The Collection of TaskFileInfos</param>
        public void AddRangeOfAdditionalInclusions<T>(IEnumerable<T> taskFileInfoCollection) where T: TaskFileInfo
        {
            if (taskFileInfoCollection == null)
                throw new ArgumentNullException("taskFileInfoCollection");

            // Items are added one at a time, so a null item throws and leaves the items before it
            // already added.
            foreach (T taskFileInfo in taskFileInfoCollection)
            {
                AddAdditionalInclusion(taskFileInfo);
            }
        }

        /// <summary>
        /// Adds and additional exclusion to be left out when processing the Entity.  Only exclusions can be passed to this method.
        /// </summary>
        /// <param name="taskFileInfo"> Another TaskFileInfo to be excluded when processing the Entity.  Must be an exclusion </param>
        public void AddExclusion(TaskFileInfo taskFileInfo)
        {
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            // Only entries flagged IsExclusion are accepted. Anything else throws
            // InvalidOperationException and the list stays unchanged.
            if (!taskFileInfo.IsExclusion)
                throw new System.InvalidOperationException("Only Exclusions can be added to the exclusion list");

            exclusions.Add(taskFileInfo);
        }

        /// <summary>
        /// Adds the collection of exclusions to the exclusions that will be ignored when processing the Entity.  Only exclusions 
        /// can be passed to this method.
        /// </summary>
        /// <typeparam name="T">The Type of TaskFileInfo present in taskFileInfoCollection (must implement TaskFileInfo)</typeparam>
        /// <param name="taskFileInfoCollection">The Collection of TaskFileInfos</param>
        public void AddRangeOfExclusions<T>(IEnumerable<T> taskFileInfoCollection) where T : TaskFileInfo
        {
            if (taskFileInfoCollection == null)
                throw new ArgumentNullException("taskFileInfoCollection");

            // A null or non-exclusion item stops the loop partway, and the earlier items remain
            // added.
            foreach (T taskFileInfo in taskFileInfoCollection)
            {
                AddExclusion(taskFileInfo);
            }
        }
    }
}
