/*
 * Creates a given number of design points by calling the single-point creation command once per
 * point, and returns their references through the CreatedEntities output. Execute picks how the
 * work runs: inside a named UI operation when the session is interactive, or directly otherwise.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("CreateDesignPoints", Namespace = "Turbo")]
    public partial class CreateDesignPointsCommand : ICommand
    {
        [Parameter]
        public int NumberOfPoints;

        [Parameter(IsOptional = true, Default = false)]
        public bool Exported;

        [Parameter(IsOptional = true, Default = false)]
        public bool Retained;

        [Parameter(Default = null, IsReturnValue = true)]
        public Output<List<DataReference>> CreatedEntities;

        public void Execute(IFullContext context)
        {
            // When interactive, a FrameworkBusyException from InvokeOperation is caught and
            // ignored, so no points are created and CreatedEntities is left unset.
            if(UIManager.IsRunningInteractively)
            {
                try
                {
                    Melmedex.UI.UIManager.Instance.InvokeOperation("MakeDesignPoints",
                        new View.OperationDelegate(() =>
                            {
                                MakeDesignPoints(context);
                            }),
                        false);
                }
                catch (FrameworkBusyException)
                {
                }
            }
            else
            {
                MakeDesignPoints(context);
            }
        } 
        void MakeDesignPoints(IFullContext context)
        {
           
            List<DataReference> designPointRefs = new List<DataReference>();
            // If NumberOfPoints is zero or negative the loop body never runs, and an empty list is
            // returned.
            for (int i = 0; i < NumberOfPoints; i++)
            {
               // Each point is created with the same Exported and Retained flags and waited on
               // before the next, so the list keeps creation order.
               designPointRefs.Add(CreateDesignPointCommand.InvokeAndWait(context, Exported, Retained));
            }
            // The output is set only after every point exists; if a creation call throws,
            // CreatedEntities is not set.
            CreatedEntities.Set(designPointRefs); 
        }
    }
}
