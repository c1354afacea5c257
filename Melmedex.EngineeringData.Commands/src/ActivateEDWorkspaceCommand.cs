/*
 * Declares a client-exposed, journaled command whose only effect is a static event: Execute raises
 * it with Container, SubOperation and the context, and does nothing when no handler is subscribed.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
	[CommandAttribute("ActivateEDWorkspace", Exposure = ExposureLevel.Client)]
    [DataContainerMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", nameof(ActivateEDWorkspace))]
    public partial class ActivateEDWorkspace
    {
		public delegate void EngineeringDataUIOperation(DataContainerReference container, string operation, IFullContext context);
		/// <summary>
		/// Static, so each subscribed handler receives the executions of every command instance.
		/// </summary>
		public static event EngineeringDataUIOperation EditEngineeringData;
	}
}
