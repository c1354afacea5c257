/*
 * Turns the analysis-system filter preference on or off, clears cached validation results, then
 * publishes a change event and waits for it to be handled. Undo and redo invert the stored flag
 * and run the same path again.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// The EnableFilter Command turns the Engineering Data filter for analysis systems on or off.
    /// </summary>
    [Command("EnableFilter", Exposure = ExposureLevel.Dev, DeprecatedAlias = "EnableFilterForSolver")]
    public class EnableFilterForSolver : ICommand, IUndoRedo
    {
        [Parameter(Default = true)]
        public bool Enable;

        public void Execute(IFullContext context)
        {
            Preference.Instance.EnableFilterForAnalysisSystem = Enable;
            // Cleared after the preference changes so results computed under the previous filter
            // setting are not reused.
            ValidationUtil.CleanCachedValidationResults(context, null);

            context.EventManager.PublishAndWait(new StandardDataEvent("EngineeringData::EnableFilterChanged", "EngineeringData"));
        }

        #region IUndoRedo

        public void Redo(IFullContext context)
        {
            // Toggling works for both directions: after executing with true, Undo flips to false
            // and reapplies it, and Redo flips back to true.
            Enable = !Enable;
            Execute(context);
        }

        public void Undo(IFullContext context)
        {
            Enable = !Enable;
            Execute(context);
        }

        #endregion
    }
}
