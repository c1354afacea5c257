/*
 * Declares a data entity holding what a solver update task needs: references to the solvable
 * object and an optional sandbox hook, the name of the machine where the task was created, and a
 * flag for the solver execution controller. The creation constructor builds the two references
 * from live objects and records the local host name. The other constructors leave every field at
 * its default. Solution and SandboxHook take a value only while they are unset, so once assigned
 * they cannot be changed.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
using Melmedex.Addins.Infrastructure.Interfaces;
using System;

using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>
    /// Holds the data needed by a managed solver update task.
    /// </summary>
    [DataEntity("SolverTaskData", Exposure = ExposureLevel.Normal, Usage = SpecUsage.ReadOnly)]
    public class SolverTaskData : DesignPointTaggedDataObject
    {
        #region Spec Names

        /// <summary>
        /// Used both as the DataEntity name and as the object name that the creation constructor
        /// passes to the base.
        /// </summary>
        public const string EntityName = "SolverTaskData";

        #endregion Spec Names

        #region Member Data

        private DataReference solution;
        private DataReference sandboxHook;
        private string originalUpdateHostMachineName;
        private bool useSec;

        #endregion Member Data

        #region Constructors

        /// <summary>
        /// This is the static construct constructor used by reflection during attach
        /// </summary>
        /// <param name="container"></param>
        public SolverTaskData(DataObjectContainer container) : base((string)null, container) { }
        /// <summary>
        /// Passes the name to the base and sets no fields, so the references stay null and the flag
        /// stays false.
        /// </summary>
        public SolverTaskData(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>
        /// This constructor is used to create a new Update data object
        /// </summary>
        /// <param name="container"></param>
        /// <param name="solution"></param>
        /// <param name="sandboxHook"></param>
        /// <param name="useSec"></param>
        internal SolverTaskData(DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(EntityName, container, DataObjectConstructorChooser.CreationConstructor)
        {
            // Error checking
            if (solution == null)
            {
                // Only solution is required; a null sandboxHook is accepted and stored as a null
                // reference.
                throw new ArgumentNullException("solution");
            }

            // Set the member variables
            this.sandboxHook = (sandboxHook == null ? null : sandboxHook.GetDataReference());
            this.solution = solution.GetDataReference();
            // Goes through the property setter and records the machine running this constructor,
            // as returned by Dns.GetHostName.
            this.OriginalUpdateHostMachineName = System.Net.Dns.GetHostName();
            this.useSec = useSec;
        }

        #endregion Constructors

        #region Spec Accessor Methods

        [Spec(Access = SpecAccess.Internal)]
        public DataReference Solution
        {
            get { return solution; }
            set
            {
                // The cast to object forces a reference comparison and bypasses any == overload on
                // DataReference. Once the field is non-null, every later assignment throws, even
                // one with the same value.
                if ((object)solution != null)
                {
                    throw new InvalidOperationException("The Solution Spec can not be changed once it has been set");
                }
                solution = value;
            }
        }

        [Spec(Access = SpecAccess.Internal)]
        public DataReference SandboxHook
        {
            get { return sandboxHook; }
            set
            {
                // Follows the same write-once rule as Solution.
                if ((object)sandboxHook != null)
                {
                    throw new InvalidOperationException("The SandboxHook Spec can not be changed once it has been set");
                }
                sandboxHook = value;
            }
        }

        [Spec(Access = SpecAccess.Internal)]
        public bool UseSolverExecutionController
        {
            get { return useSec; }
            // Unlike the two references, this flag can be reassigned at any time.
            set {useSec = value;}
        }
        
        [Spec(Access = SpecAccess.Internal)]
        public string OriginalUpdateHostMachineName
        {
            get { return originalUpdateHostMachineName; }
            // Has no write-once check, so the name stored by the creation constructor can be
            // overwritten.
            set { originalUpdateHostMachineName = value; }
        }

        #endregion Spec Accessor Methods
    }
}
