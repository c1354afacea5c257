/*
 * Updates a turbo machine's setup after a VistaTF blading import. QueryState enables the command
 * only for a TurboMachine whose FromVistaToolBlading flag is set. OnUpdate clears that flag,
 * re-runs the blade design import through RoutedUpdateVistaToolsBladeDesignCommand, and then shows
 * a message box.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.Utility.SourceServerHelpers;
using System.Windows;
using Melmedex.TurboSystem.TSBase.DataModel;
using Melmedex.WBDBMigrate;
namespace Melmedex.TurboSystem.TSBase.Commands 
{
    [SourceLocation("tsbase", "TSBase/CommnadsImplementation/UpdateTurboSetupCommand.cs", "Melmedex.TurboSystem.TSBase.Commands","UpdateTurboSetupCommand")]
    public class UpdateTurboSetupCommand : RoutedUpdateTurboSetupCommand
    {
        protected override void OnUpdate(DataContainerReference container)
        {
            DataModelObject dataModelObject = container.Container.GetDataModelObject();
            TurboMachine Bladedesign = dataModelObject as TurboMachine;
            // A cleared flag ends the update with no import and no message.
            if (!Bladedesign.FromVistaToolBlading)
            {
                return;
            }
            else
            {
                // The flag is cleared before the re-import; the import in
                // UpdateVistaToolsBladeDesignCommand sets it to true again only when it finds
                // blade design data.
                Bladedesign.FromVistaToolBlading = false;
            }
            UpdateBladeDesign(dataModelObject);
            MessageBox.Show("To be Added");
        }

        public void UpdateBladeDesign(DataModelObject dataModelObject)
        {
            TurboMachine Bladedesign = dataModelObject as TurboMachine;
            RoutedUpdateVistaToolsBladeDesignCommand MelvirenXMLUtils = new RoutedUpdateVistaToolsBladeDesignCommand();
            // The reference is rebuilt from the machine's own path from the root, not taken from
            // the incoming container.
            DataContainerReference containertemp = new DataContainerReference(Bladedesign.PathFromRoot("."));
            MelvirenXMLUtils.Execute(containertemp);
        }
        public void UpdateDrivenSection(TurboMachine Bladedesign)
        {
        }
        public override CommandState QueryState(DataContainerReference container)
        {
            DataModelObject dataModelObject = container.Container.GetDataModelObject();
            TurboMachine Bladedesign = dataModelObject as TurboMachine;
            if (Bladedesign == null)
            {
                return CommandState.Disabled;
            }
            if (Bladedesign.FromVistaToolBlading == true)
            {
                return CommandState.Enabled;
            }
            return CommandState.Disabled;
        }
    }
}
