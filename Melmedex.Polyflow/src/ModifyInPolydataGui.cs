/*
 * Provides the Edit context-menu entry for a selected Polyflow setup container; Invoke runs the
 * Edit command synchronously. GuiItemCallBack shows the entry only when mesh, setup and PolydataRc
 * objects exist and the setup is not running. It also requires a mesh to be available, either as a
 * file name or through a mesh provider. The console lines trace this decision.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;



using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Polyflow
{
    [GuiOperation("Edit...", ImageName = "Polyflow", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 0.0f, IsDefault = true)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class ModifyInPolydataGui : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            Console.WriteLine(" In Edit .. ");
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;
            // InvokeAndWait blocks until the Edit command returns.
            Edit.InvokeAndWait(context.CommandContext, myDataContainerRef);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;

            // This result is checked for null, like the other lookups here.
            PolyflowMesh myMshObject = (PolyflowMesh)Utilities.GetPolyflowMshObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myMshObject) return;
            // The mesh file name is read before the running and PolydataRc checks so that it can
            // be logged, but it only decides visibility at the end.
            string mshFileName = myMshObject.getMshFileName(CurrentContext.AsQueryContext);

            bool meshProviderExist = myMshObject.doesMeshProviderExist(CurrentContext.AsQueryContext);
            // When an upstream mesh is flagged but OldMeshFileKey still holds "<undefined>", the
            // provider is treated as absent. A provider found in that state therefore leaves only
            // a non-empty file name able to make the entry visible.
            if (myMshObject.upstream_mesh_available)
            {
              if (myMshObject.OldMeshFileKey == "<undefined>") meshProviderExist = false;
            }

            Console.WriteLine(" in GuiItemCallBack, for setup/Edit ");
            Console.WriteLine(" mshFileName = " + mshFileName);
            Console.WriteLine(" mesh provider found ? " + meshProviderExist.ToString());

            PolyflowSetup myDatObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myDatObject) return;

            if (myDatObject.isRunning()) return;

            PolydataRc myPolydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myPolydataRcObject) return;

            Console.WriteLine(" check if mesh filename is empty");
            // The entry appears if either the mesh file name is non-empty or a mesh provider
            // counts as present. For example, an empty name with a provider still shows it, while
            // an empty name without one leaves it hidden.
            if (!string.IsNullOrEmpty(mshFileName) | meshProviderExist)
            {
               guiInformation.Visible = true;
            }
            else
            {
               Console.WriteLine(" ==> mesh filename is empty, no mesh provider found !");
            }
        }
        #endregion            
    }
}
