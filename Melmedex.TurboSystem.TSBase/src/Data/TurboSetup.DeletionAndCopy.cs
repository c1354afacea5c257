/*
 * Removes a turbo setup cleanly and makes empty copies of it. Before deletion, the "TurboSetup"
 * attribute is removed from every turbo fluid flow system that the query returns for the setup's
 * container. Then each of the setup's four parameters is deleted unless another existing parameter
 * lists it as a dependency. A copy keeps what the base copy produces but clears all parameters,
 * operating points and results, leaving an empty grid of the addin's fixed size.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.TSBase.Queries;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;


using System.Collections.Generic;



namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class TurboSetup : VistaToolsDataObject
    {

        #region Internal
        internal override void PrepareForDeletion(IFullContext context)
        {
            base.PrepareForDeletion(context);

            // Remove access to turbo setup from other turbo fluid flow systems.
            var controlledTurbos = GetTurboFluidFlowSystemsForTurboSetupQuery.InvokeAndWait(context, GetDataReference().Container);
            foreach (var controlledTurbo in controlledTurbos)
            {
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                // The attributes are read under a read lock and written back under a write lock on
                // the system's container, and the key is removed in between; Remove simply returns
                // false if the key is absent.
                using (context.ContainerReadLock(controlledTurbo.Container))
                {
                    attributes = (Dictionary<string, string>)context.Project.GetProperty(controlledTurbo, "Attributes");
                }
                attributes.Remove("TurboSetup");
                using (context.ContainerWriteLock(controlledTurbo.Container))
                {
                    context.Project.SetProperty(controlledTurbo, "Attributes", attributes);
                }
            }

            //Remove remaining parameters on deletion
            var prmlist = new List<DataReference>
            {
                _maxIterParam,
                _baseSpeedParam,
                _massParam,
                _speedParam


            };
            var paramslist1 = new List<DataReference>();
            // This list of every parameter is the set used both to confirm that a candidate still
            // exists and to look for parameters that depend on it.
            paramslist1.AddRange(GetAllParametersQuery.InvokeAndWait(context));
            foreach (DataReference param in prmlist)
            {
                if (paramslist1.Contains(param))
                {
                    bool hasDependency = true;
                    // As soon as any parameter's dependencies include the candidate, the flag is
                    // cleared and the candidate is kept.
                    foreach (var parameters in paramslist1)
                    {
                        if (GetParameterDependenciesQuery.InvokeAndWait(context, parameters).Contains(param))
                        {
                            hasDependency = false;
                            break;
                        }

                    }
                    if (hasDependency)
                    {
                        DeleteParameterCommand.InvokeAndWait(context, param);
                        // Dropping a deleted parameter from the list stops its dependencies from
                        // protecting later candidates. For example, if only the mass parameter
                        // depends on the speed parameter, mass is deleted first, so speed is then
                        // deleted too.
                        paramslist1.Remove(param);
                    }
                }
            }
        }
        #endregion

        #region Public

        bool UnshroudedWithTipClearance => UseTipClearance && (TipConfig == ImpellerType.Unshrouded);
        #endregion
        public override void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            base.CopyInternals(context, source, upstreamContainerMap, systemID);
            // Create a empty setup.
            _speedParam = null;
            _massParam = null;
            _maxIterParam = null;
            _baseSpeedParam = null;
            _baseDutyPoint = null;

            // Builds TurboSetupMaxSpeedlines rows of TurboSetupMaxFlowrates null entries each, so
            // 3 and 5 would give 3 lists of 5 empty operating points.
            _operatingPts = new List<List<DataReference>>();
            for (int i = 0; i < TSBaseAddin.TurboSetupMaxSpeedlines; i++)
            {
                var innerList = new List<DataReference>();
                for (int j = 0; j < TSBaseAddin.TurboSetupMaxFlowrates; j++)
                {
                    innerList.Add(null);
                }
                _operatingPts.Add(innerList);
            }

            _results = new Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>();
        }
    }
}
