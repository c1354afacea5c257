/*
 * Adds an Exit context-menu entry for a selected Polyflow setup container. The entry asks the user
 * to confirm stopping the running Polydata application and then starts the Exit command
 * asynchronously. GuiItemCallBack decides whether the entry is shown, and Invoke performs the
 * action. Both find the selected container through the same entity type string, so the two must
 * stay in step.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;



using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Polyflow
{
    [GuiOperation("Exit...", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 0.0f, IsDefault = true)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class ExitPolydataGui : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            Console.WriteLine(" In Exit .. ");
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            // With no selected setup container there is nothing to stop, so the confirmation
            // dialog is never built or shown.
            if (null == myDataContainerRef) return;

            PrebuiltDialog confirmQuitDlg = new PrebuiltDialog(DialogButtons.Yes | DialogButtons.No);
            confirmQuitDlg.Size = new Size(370, 200);
            Label aGroupBoxLabel = new Label(Message.Format("Do you want to stop {0}?\n(immediate kill of the application)", "Polydata"));
            confirmQuitDlg.SetControl(aGroupBoxLabel);
            confirmQuitDlg.StartLocation = Dialog.DialogStartLocation.DisplayCentered;
            confirmQuitDlg.ShowDialog();
            if (confirmQuitDlg.DialogResult == DialogResult.OK)
            {
               // InvokeAsync returns without waiting, so the UI is not held while the application
               // is being stopped.
               Exit.InvokeAsync(context.CommandContext, myDataContainerRef);
            }
            return;
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // The entry starts hidden, and every early return below leaves it hidden. It appears
            // only when a setup object exists and reports that it is running.
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;

            PolyflowSetup myDatObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myDatObject) return;

            if (! myDatObject.isRunning()) return;

            guiInformation.Visible = true;
        }
        #endregion          
    }    
}
