using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>
    /// Allows passing data into the actual start method of a previously created <see cref="SolverTask"/>.
    /// </summary>
    public class SolverTaskStartTag
    {
        /// <summary>
        /// An empty or null working directory is rejected in the constructor, so this is never null
        /// or empty.
        /// </summary>
        private readonly string workingDirectory;
        /// <summary>
        /// Only a data reference is stored, not the PersistedTaskData object itself; it stays null
        /// when no persisted data was given.
        /// </summary>
        private readonly DataReference persistedTaskData;
        /// <summary>
        /// This is true for both a project update and a design point update via RSM, in spite of
        /// its name.
        /// </summary>
        private readonly bool isRunningAsPartOfDesignPointUpdateViaRsm;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskStartTag"/> class.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        public SolverTaskStartTag(string workingDirectory)
            :this(workingDirectory, (PersistedTaskData)null, (UpdateOptions)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskStartTag" /> class.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="persistedTaskData">The persisted task data.</param>
        [Obsolete("Use the overload with UpdateOptions instead.")]
        public SolverTaskStartTag(string workingDirectory, PersistedTaskData persistedTaskData)
            : this(workingDirectory, persistedTaskData, false)
        {         
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskStartTag" /> class.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="updateOptions">The <see cref="UpdateOptions" />.</param>
        public SolverTaskStartTag(string workingDirectory, UpdateOptions updateOptions)
            : this(workingDirectory, (PersistedTaskData)null, updateOptions)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskStartTag" /> class.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="persistedTaskData">The persisted task data.</param>
        /// <param name="updateOptions">The <see cref="UpdateOptions" />.</param>
        public SolverTaskStartTag(string workingDirectory, PersistedTaskData persistedTaskData, UpdateOptions updateOptions)
            : this(workingDirectory, persistedTaskData, updateOptions?.IsProjectOrDpUpdateViaRsm ?? false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskStartTag" /> class.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="persistedTaskData">The persisted task data.</param>
        /// <param name="isRunningAsPartOfDesignPointUpdateViaRsm">A value indicating whether update is running as part of project or design point update via rsm.</param>
        internal SolverTaskStartTag(string workingDirectory, PersistedTaskData persistedTaskData, bool isRunningAsPartOfDesignPointUpdateViaRsm)
        {
            // An empty string is rejected as well as null, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(workingDirectory))
            {
                throw new ArgumentNullException("workingDirectory");
            }

            this.workingDirectory = workingDirectory;
            // The casts in the public overloads let null be passed without an ambiguous call; null
            // persisted data gives a null reference here.
            this.persistedTaskData = persistedTaskData == null ? null : persistedTaskData.GetDataReference();
            // Public overloads built without UpdateOptions, or given null options, always set this
            // to false.
            this.isRunningAsPartOfDesignPointUpdateViaRsm = isRunningAsPartOfDesignPointUpdateViaRsm;
        }

        /// <summary>
        /// Gets working directory.
        /// </summary>
        internal string WorkingDirectory
        {
            get { return this.workingDirectory; }
        }

        /// <summary>
        /// Gets the <see cref="PersistedTaskData"/>.
        /// </summary>
        internal DataReference PersistedTaskData
        {
            get { return this.persistedTaskData; }
        }

        /// <summary>
        /// Gets a value indicating whether update is running as part of project or design point update via rsm.
        /// </summary>
        internal bool IsRunningAsPartOfDesignPointUpdateViaRsm
        {
            get { return this.isRunningAsPartOfDesignPointUpdateViaRsm; }
        }
    }
}
