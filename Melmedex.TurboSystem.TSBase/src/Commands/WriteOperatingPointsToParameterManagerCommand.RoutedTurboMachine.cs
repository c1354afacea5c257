/*
 * Controls when the command that writes operating points to the parameter manager is available:
 * only for a TurboMachine. The update step itself takes no action on the container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.DataModel;
using Melmedex.Utility.SourceServerHelpers;

namespace Melmedex.TurboSystem.TSBase.Commands 
{
    [SourceLocation("tsbase", "TSBase/CommnadsImplementation/WriteOperatingPointsToParameterManagerCommand.cs", "Melmedex.TurboSystem.TSBase.Commands","WriteOperatingPointsToParameterManagerCommand")]
    public class WriteOperatingPointsToParameterManagerCommand : RoutedWriteOperatingPointsToParameterManagerCommand
    {
        protected override void OnUpdate(DataContainerReference container)
        {
        }

        /// <summary>
        /// Disabled when the container's data model object is missing or is not a TurboMachine.
        /// </summary>
        public override CommandState QueryState(DataContainerReference container)
        {
            DataModelObject dataModelObject = container.Container.GetDataModelObject();
            TurboMachine Bladedesign = dataModelObject as TurboMachine;
            if (Bladedesign == null)
            {
                return CommandState.Disabled;
            }
            return CommandState.Enabled;
        }
    }
}
