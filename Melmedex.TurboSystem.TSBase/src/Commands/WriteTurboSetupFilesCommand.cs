/*
 * Writes a turbo setup file for the object in the given container to the given path by passing
 * both to the SetupFile Helper.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.Utility.SourceServerHelpers;
using System.Windows;
using Melmedex.TurboSystem.TSBase.Services.SetupFile;
using Melmedex.TurboSystem.TSBase.DataModel;

namespace Melmedex.TurboSystem.TSBase.Commands 
{
    [SourceLocation("tsbase", "TSBase/CommnadsImplementation/WriteTurboSetupFilesCommand.cs", "Melmedex.TurboSystem.TSBase.Commands","WriteTurboSetupFilesCommand")]
    public class WriteTurboSetupFilesCommand : RoutedWriteTurboSetupFileCommand
    {
        protected override void OnUpdate(DataContainerReference container, FilePath path)
        {
            // The using block disposes the helper after Update, even when Update throws.
            using (Helper helper = new Helper())
            {
                helper.Update(container.Container.GetDataModelObject(), path);
            }
        }

        /// <summary>
        /// Enablement is left entirely to the routed base command.
        /// </summary>
        public override CommandState QueryState(DataContainerReference container)
        {
            return base.QueryState(container);
        }
    }
}
