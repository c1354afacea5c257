/*
 * Two commands import a case file into turbo geometry data. The first takes the first
 * TurboGeometryProperties reference in the given container, reading it under the container's read
 * lock, and resolves it to a TurboGeometry object. It then imports the file through that object
 * and returns the blade row names. The second creates a new system named after the file from a
 * template. It then runs the first command on that system's data container.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.ProjectSchematic.Data;
using Melmedex.CFX.Foundation.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    #region ImportBladeGenCaseCommand

    [Command("ImportBladeGenCase", Namespace = "CFX", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry", "Import")]
    public partial class ImportBladeGenCaseCommand : ICommand
    {
        #region Properties
        [Parameter(DeprecatedAlias = "BladeDesign")]
        public DataContainerReference Container;

        [Parameter(DeprecatedAlias = "File", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        [Parameter(IsReturnValue = true)]
        public Output<string[]> BladerowNames;
        #endregion

        public void Execute(IFullContext context)
        {
            var bladeDesign = context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey) as DataObjectContainer;
            DataReference geomRef = null;
            using (context.ContainerReadLock(Container))
            {
                // Get blade geometry data object
                foreach (
                    DataReference dataRef in
                        context.Project.GetDataReferencesByType(Container, "TurboGeometryProperties"))
                {
                    // Only the first matching reference is used; any further matches are ignored.
                    geomRef = dataRef;
                    break;
                }
            }

            // Reached when the container holds no TurboGeometryProperties reference.
            if (geomRef == null)
            {
                throw new Exception("Could not find TurboGeometry object for Cell!");
            }

            TurboGeometry geometry = (TurboGeometry)bladeDesign.GetDataObject(geomRef);

            // The names returned by ImportCase become the command's return value.
            BladerowNames.Set(geometry.ImportCase(context, FilePath));
        }
    }
    #endregion

    #region ImportBladeGenFileToNewSystem

    [Command("ImportBladeGenFileToNewSystemCommand", Namespace = "Turbo", Exposure = ExposureLevel.Internal)]
    public class ImportBladeGenFileToNewSystemCommand : ICommand
    {
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            // For example, "cases/rotor.bgd" gives the system name "rotor".
            var systemname = Path.GetFileNameWithoutExtension(FilePath);
            var sysRef = CreateSystemForImportCommand.InvokeAndWait(context, "BladeGen", systemname, "TSGeometryTemplate");
            // A null reference from system creation ends the command quietly, without importing
            // anything.
            if (sysRef == null)
                return;

            var cmp = context.Project.Bind<ComponentEntity>(sysRef);

            // This runs only after the system exists, because the import needs the new component's
            // container.
            ImportBladeGenCaseCommand.InvokeAndWait(context, cmp.DataContainer, FilePath);
        }
    }
    #endregion
}
