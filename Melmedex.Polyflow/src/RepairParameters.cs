/*
 * Reloads the parameters of the selected PolyflowSetup from the templates.upd file in its working
 * directory. Invoke resolves the selection to its PolydataRc object and that object's directory.
 * When the file exists, Invoke runs RefreshParameters to completion before returning.
 * GuiItemCallBack shows the entry only if the file exists, the parameter set is reported as not
 * coherent, and the ShowBetaOptions preference is on.
 */
using System;
using System.IO;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;

namespace Melmedex.Polyflow
{
    [GuiOperation("Repair Parameters... (Beta)", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 0.1f, IsDefault = false)]
    [Visibility(AttributeOptions.ShowInGui | AttributeOptions.EnableInGui |  AttributeOptions.AllowStop)]
    public class RepairParameters : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke method for the gui command.
        /// Refreshes the parameters from the templates file of the working directory.
        /// </summary>
        /// <param name="context">the gui context </param> 
        public void Invoke(GuiOperationContext context)
        {

            var polydataReference = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (polydataReference == null) return;

            // The cast expects GetPolydataRcObject to return a PolydataRc or null; any other type
            // throws InvalidCastException.
            PolydataRc polydataObject = (PolydataRc)Utilities.GetPolydataRcObject(polydataReference, context.CommandContext); 
            if (polydataObject == null) return;


            string workingDirectory = polydataObject.GetWorkingDirectory(context.CommandContext);
            String fileName = System.IO.Path.Combine(workingDirectory, "templates.upd");

            // A missing templates.upd makes the command do nothing rather than raise an error.
            if (File.Exists(fileName))
               RefreshParameters.InvokeAndWait(context.CommandContext, polydataReference, fileName);


        }



        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {

           // Hidden by default; each early return below leaves the entry hidden.
           guiInformation.Visible = false;

           var polydataReference = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
           if (polydataReference == null) return;

           PolydataRc polydataObject = (PolydataRc)Utilities.GetPolydataRcObject(polydataReference, guiInformation.QueryContext);
           if (polydataObject == null) return;

           // Get the working directory
           //
           string workingDirectory = polydataObject.GetWorkingDirectory(guiInformation.QueryContext);
           if (String.IsNullOrEmpty(workingDirectory)) return;

           // Check if a formula file exists
           //
           String fileName = System.IO.Path.Combine(workingDirectory, "templates.upd");
           if (!File.Exists(fileName)) return;

           //  Check if parameter set is coherent
           //
           if (Utilities.IsParameterSetCoherent(polydataReference, guiInformation.QueryContext))
              return;

           // is beta key selected ?
           //
           if (IsBetaKeySelected(guiInformation.QueryContext))
              guiInformation.Visible = true;

      }


       /// <summary>
       /// Reads the ShowBetaOptions preference synchronously and unboxes it to bool, so a null or
       /// non-bool value throws instead of yielding false.
       /// </summary>
       private bool IsBetaKeySelected(IQueryContext context)
       {
           string Key = "ShowBetaOptions";
           return (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, Key);
       }
    }


}
