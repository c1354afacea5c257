/*
 * A synchronous form of SolverRsmTask: every constructor passes its arguments unchanged to the
 * base class. It changes behaviour only by overriding three properties: it reports that it is not
 * asynchronous, asks to wait after the task starts, and supplies an update state from
 * CreateCompletedUpdateState. It adds no fields of its own, so all task state stays in the base
 * class.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    [DataEntityAttribute("SolverRsmTaskBlocking", Exposure = ExposureLevel.Public, Usage = SpecUsage.Native)]
    public class SolverRsmTaskBlocking : SolverRsmTask
    {
        #region Public Members
        /// <summary>
        /// Holds the same string as the DataEntityAttribute name above, so both must be changed
        /// together.
        /// </summary>
        public const string EntityName = "SolverRsmTaskBlocking";
        #endregion

        #region Constructors

        /// <summary>
        /// The constructors add no logic, so their validation and defaults come entirely from the
        /// matching base overloads.
        /// </summary>
        public SolverRsmTaskBlocking(DataObjectContainer container)
            : base(container)
        {
        }

        public SolverRsmTaskBlocking(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
        
        public SolverRsmTaskBlocking(string name, ISolvableDataObject solution)
            : base(name, solution)
        {
        }

        public SolverRsmTaskBlocking(string name, ISolvableDataObject solution, bool useSec)
            : base(name, solution, useSec)
        {
        }

        public SolverRsmTaskBlocking(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook)
            : base(name, solution, sandboxHook)
        {
        }

        public SolverRsmTaskBlocking(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, solution, sandboxHook, useSec)
        {
        }

        public SolverRsmTaskBlocking(string name, DataObjectContainer container, ISolvableDataObject solution, bool useSec)
            : base(name, container, solution, useSec)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed at false, which marks this task as blocking.
        /// </summary>
        public override bool IsAsyncSolverTask
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Fixed at true, matching IsAsyncSolverTask being false above.
        /// </summary>
        protected override bool WaitAfterStartTask
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each read calls CreateCompletedUpdateState again rather than storing a value.
        /// </summary>
        protected override UpdateState UpdateStateObject
        {
            get
            {
                return CreateCompletedUpdateState();
            }
        }

        #endregion

        #region Private Members

        private const string StatusQueryName = "Infrastructure.SolverRsmTaskGetStatus";

        #endregion
    }
}
