using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities;

using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Add a snapshot coming from an external project for ROM production.
    /// The snapshot must already be in the solver production folder that can be retrieved by GetSystemProductionDirectoryQuery.
    /// </summary>
    [Command]
    public class ImportSnapshotCommand : ICommand
    {
        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;

        /// <summary>
        /// Dictionary indicating all the scalar input values and the scalar output values.
        /// The key can be:
        ///  - A DataReference to the parameter
        ///  - A string with the name of the parameter ("P1", "P2", ...)
        /// 
        /// The dictionary must contain a value for all the inputs and all the outputs of the parameter set bar.
        /// </summary>
        [Parameter]
        public Dictionary<object, double> ScalarValues;

        /// <summary>
        /// The name of the snapshot file.
        /// The snapshot must already be in the solver production folder that can be retrieved by GetSystemProductionDirectoryQuery.
        /// </summary>
        [Parameter]
        public string SnapshotName;

        /// <summary>
        /// Looks up the handler registered for SolverSystemId and hands the import over to it; no
        /// other work is done here.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var solverSystemHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            // An unknown system id is reported as an argument error rather than a null
            // dereference, so the caller learns which id was not registered.
            if (solverSystemHandler == null)
                throw new CommandArgumentException(Message.Format("The system {0} is not registered.", SolverSystemId));

            // ScalarValues and SnapshotName are passed through unchanged, so checking that every
            // input and output has a value is left to the handler.
            solverSystemHandler.ImportSnapshot(context, ScalarValues, SnapshotName);
        }
    }
}
