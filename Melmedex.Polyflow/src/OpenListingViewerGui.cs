/*
 * Provides the Listing Viewer context-menu entry on a Polyflow solution container. GuiItemCallBack
 * requires a PolyflowRc object and a PolyflowSolution object whose listing file name is non-empty
 * and exists on disk. Invoke fetches the listing file name again and hands it, with the container,
 * to StartListingViewer asynchronously.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Toolkit;

using System.IO;
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    [GuiOperation("Listing Viewer...", ImageName = "Polyflow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 2.0f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class OpenListingViewerGui : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;
            // The listing file name is taken from the solution object at the moment of invocation
            // rather than reused from GuiItemCallBack.
            PolyflowSolution myResObject = (PolyflowSolution)Utilities.GetPolyflowResObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myResObject) return;
            string lstFilename = myResObject.getLstFileName(CurrentContext.AsQueryContext);

            Console.WriteLine("Starting listing viewer ..");
            // Started with InvokeAsync, so Invoke returns without waiting for the viewer.
            StartListingViewer.InvokeAsync(context.CommandContext, myDataContainerRef, lstFilename);
         }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;

            PolyflowRc myRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(myDataContainerRef, CurrentContext.AsQueryContext);
            // The PolyflowRc object only has to exist; nothing in it is used here.
            if (null == myRcObject) return;

            PolyflowSolution myResObject = (PolyflowSolution)Utilities.GetPolyflowResObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myResObject) return;

            bool foundPrm = false;
            string lstFilename = myResObject.getLstFileName(CurrentContext.AsQueryContext);
            // The && stops at the null-or-empty test, so an empty name leaves foundPrm false and
            // the entry hidden without a file-system lookup.
            if (!string.IsNullOrEmpty(lstFilename) && File.Exists(lstFilename))
            {
                foundPrm = true;
            }

            if (! foundPrm)
            {
                Console.WriteLine("No listing file found");
                return;
            }

            guiInformation.Visible = true;
        }
        #endregion
    }
}
