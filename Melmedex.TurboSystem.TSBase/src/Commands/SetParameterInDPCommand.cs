using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Commands

{
    /// <summary>
    /// <para>
    /// This command class updates the parameter manager with the design point defined by the Performance Map.
    /// </para>
    /// <example>
    /// <para>
    /// The following code uses SetParameterInDP to set the parameter values for mass flow rate (P1) and percentage speed (P2) in design point 1: 
    /// <code>
    /// designPoint1 = Parameters.GetDesignPoint(Name="1") 
    /// paramMassFlowRate = Parameters.GetParameter(Name="P1")
    /// Turbo.SetParameterInDP(
    /// DesignPoint=designPoint1,
    /// Parameter=paramMassFlowRate,
    /// Expression="2 [kg s^-1]")
    /// paramPercentSpeed = Parameters.GetParameter(Name="P2")
    /// Turbo.SetParameterInDP(
    /// DesignPoint=designPoint1,
    /// Parameter=paramPercentSpeed,
    /// Expression="90")
    /// </code>
    /// </para>
    /// </example>
    /// </summary>
    [Command("SetParameterInDP", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class SetParameterInDPCommand
    {
        /// <summary>
        /// The design point data reference.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference DesignPoint;

        /// <summary>
        /// The input parameter data reference.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Parameter;

        /// <summary>
        /// The string with the expression for the parameter.
        /// </summary>
        [Parameter]
        public string Expression;

        public void Execute(IFullContext context)
        {
            if (Melmedex.UI.UIManager.IsRunningInteractively)
            {

                try
                {

                    // In interactive sessions the update runs as a UI operation; a
                    // FrameworkBusyException is caught below and swallowed, so nothing is set in
                    // that case.
                    Melmedex.UI.UIManager.Instance.InvokeOperation("SetParamInDP", delegate()
                    {
                        SetParamInDP(context);
                    }, false);
                }
                catch (FrameworkBusyException)
                {
                    //Do nothing; we've already opened up a dialog box notifying the user of the problem.
                }
            }
            else
            {
                // Without an interactive UI the update runs directly on the calling thread.
                SetParamInDP(context);
            }
        }

        /// <summary>
        /// Order matters: the chosen design point is set first, then the base point is re-read and
        /// rewritten.
        /// </summary>
        private void SetParamInDP(IFullContext context)
        {
            //Set the dp
            Melmedex.ParameterManager.Commands.SetParameterInDesignPointCommand.InvokeAndWait(
                context,
                DesignPoint,
                Parameter,
                Expression);

            // After setting the chosen design point, the base point's current value for the same
            // parameter is read back and written again.
            var basedp = Melmedex.ParameterManager.Queries.GetBaseDesignPointQuery.InvokeAndWait(context);
            var facevalue = Melmedex.ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(
                context,
                basedp,
                Parameter).ToString();

            // This rewrites the base point with its own current value as a string, so the base
            // point's expression becomes that value as shown.
            Melmedex.ParameterManager.Commands.SetParameterInDesignPointCommand.InvokeAndWait(
                context,
                basedp,
                Parameter,
                facevalue);
        }
    }
}
